/*
 * Shows a combo counter under the "Combo" child of a battle UI transform. PopupCombo shows the
 * count and restarts a three-second timer when the count is above one, and hides the counter
 * otherwise. UpdateComboUI, called repeatedly, counts that timer down and hides the counter once
 * it has passed zero. Initialize must run first, because UpdateComboUI uses the attached root
 * without checking it.
 */
using GameCore;
using UnityEngine;

namespace BRAVANIA
{
    // 连击Combo
    public class ComboUI
    {
        private const float ShowTime = 3.0f;

        public ComboUI()
        {

        }

        public void Initialize(Transform transform)
        {
            GameObject findComboRoot = transform.Find("Combo").gameObject;
            if (findComboRoot != null)
            {
                m_rootUI = Client.UIProxy.AttachtUI("UI/Battle/UI_Combo", findComboRoot);
                m_numberUI = m_rootUI.transform.Find("Combo_N").gameObject;
                m_numberAnimation = m_numberUI.GetComponent<Animation>();

                m_rootUI.SetActive(false);
            }
        }

        /// <summary>
        /// Hiding happens one call after the timer goes negative. For example, 0.01 left minus a
        /// 0.02 frame gives -0.01, and the next call sets it to 0 and hides. At exactly 0, neither
        /// branch runs.
        /// </summary>
        public void UpdateComboUI()
        {
            if (m_showTime < 0.0f)
            {
                m_showTime = 0.0f;
                m_rootUI.SetActive(false);
            }

            if (m_showTime > 0.0f)
            {
                m_showTime -= Time.deltaTime;
            }
        }

        public void PopupCombo(uint iCombo)
        {
            // 此函数在连击结束的时候会被调用，导致不在战斗场景中的时候调用报错
            if (null == m_rootUI)
            {
                return;
            }

            if (iCombo <= 1)
            {
                m_showTime = 0.0f;
                m_rootUI.SetActive(false);
            }
            else
            {
                m_showTime = ShowTime;
                m_rootUI.SetActive(true);

                Client.UIProxy.SetLabelText(m_numberUI, iCombo.ToString());

                if (!m_numberAnimation.isPlaying)
                {
                    m_numberAnimation.Play();
                }
            }
        }

        private GameObject m_rootUI = null;
        private GameObject m_numberUI = null;
        private Animation m_numberAnimation = null;

        private float m_showTime = ShowTime;
    }
}
