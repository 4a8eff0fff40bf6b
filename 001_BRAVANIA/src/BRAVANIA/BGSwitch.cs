/*
 * Cycles a loading screen through three background objects, cross-fading from one to the next and
 * holding each one before the next fade. StartSwitch hides the logo and runs DoTransition, which
 * calls SetAlpha every frame and advances the index pair through MoveToNext after each fade.
 * StopSwitch halts the loop and snaps any half-done fade to its end. The static Instance points at
 * the last awakened object. When no child named bg0 exists, the public methods do nothing.
 */
using UnityEngine;
using System.Collections;

namespace BRAVANIA
{
    public class BGSwitch : MonoBehaviour
    {
        public static int MaxCount = 3;

        public static float TransDuration = 0.6f;
        public static float HoldDuration = 15f;

        /// <summary>
        /// Starts at -1 so the first fade has no outgoing background and only bg0 fades in; after
        /// that the pair runs (0,1), (1,2), (2,0), (0,1) and so on.
        /// </summary>
        private int m_curIndex = -1;
        private int m_nextIndex = 0;
        private bool m_isInTransition = false;
        private float m_curTransTime = 0;

        private GameObject[] m_loadingBg;
        private GameObject m_logoBg;

        public static BGSwitch Instance;

        private void Awake()
        {
            Instance = this;
            m_logoBg = base.transform.Find("Logo").gameObject;

            // 目前loading背景界面使用的时候，很多panel使用了含“BGSwitch”的名称，干扰了本脚本的查找
            if (base.transform.Find("bg0") != null)
            {
                m_loadingBg = new GameObject[MaxCount];
                m_loadingBg[0] = base.transform.Find("bg0").gameObject;
                m_loadingBg[1] = base.transform.Find("bg1").gameObject;
                m_loadingBg[2] = base.transform.Find("bg2").gameObject;
            }
            else
            {
                m_loadingBg = null;
            }
        }

        private void OnDestroy()
        {
            // Whichever instance is destroyed clears the shared reference.
            Instance = null;
        }

        public void StartSwitch()
        {
            if (m_loadingBg == null)
            {
                return;
            }
            m_logoBg.SetActive(false);
            // Stopping first keeps only one DoTransition loop alive, so a second StartSwitch
            // restarts the fade from the current index pair.
            StopAllCoroutines();
            StartCoroutine(DoTransition());
        }

        public void StopSwitch()
        {
            if (m_loadingBg == null)
            {
                return;
            }
            StopAllCoroutines();

            if (m_isInTransition)
            {
                // Snapping the alpha and advancing the indices leaves the pair as if the fade had
                // finished, so the next StartSwitch fades on to the following background.
                CompleteCurrentTransition();
                m_isInTransition = false;
                MoveToNext();
            }
        }

        public void CompleteCurrentTransition()
        {
            if (m_loadingBg == null)
            {
                return;
            }
            if (m_isInTransition)
            {
                // Setting the time to TransDuration also ends the inner loop of a running
                // DoTransition on its next resume, which then advances the indices itself.
                m_curTransTime = TransDuration;
                SetAlpha(1f);
            }
        }

        private void MoveToNext()
        {
            m_curIndex++;
            if (m_curIndex >= MaxCount)
            {
                m_curIndex = 0;
            }

            m_nextIndex++;
            if (m_nextIndex >= MaxCount)
            {
                m_nextIndex = 0;
            }
        }

        private void SetAlpha(float percent)
        {
            // Only the current index can be negative, at -1 before the first fade.
            if (m_curIndex >= 0)
            {
                Client.UIProxy.SetWidgetAlpha(m_loadingBg[m_curIndex], 1 - percent);
            }

            if (m_nextIndex >= 0)
            {
                Client.UIProxy.SetWidgetAlpha(m_loadingBg[m_nextIndex], percent);
            }
        }

        private IEnumerator DoTransition()
        {
            // Loops for as long as TransDuration is positive; with zero or less the coroutine ends
            // at once and nothing fades.
            while (TransDuration > 0)
            {
                m_isInTransition = true;
                m_curTransTime = 0;
                while (m_curTransTime < TransDuration)
                {
                    m_curTransTime += Time.deltaTime;
                    // With TransDuration 0.6, time 0.3 gives 0.5; the last frame usually
                    // overshoots 0.6, and the clamp holds the value at 1.
                    float percent = Mathf.Clamp((float)m_curTransTime / TransDuration, 0f, 1f);
                    SetAlpha(percent);
                    yield return null;
                }
                m_isInTransition = false;

                MoveToNext();
                yield return new WaitForSeconds(HoldDuration);
            }
        }
    }
}
