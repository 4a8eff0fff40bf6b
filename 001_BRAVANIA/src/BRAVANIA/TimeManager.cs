/*
 * Controls Unity's global time scale from a single component reached through the static Instance.
 * TimeScale applies a temporary factor for a span measured in real seconds, and Update restores
 * normal speed once that span has passed. Pause stops time and forces asset unloading and garbage
 * collection, while Resume sets normal speed again. Every change goes through Scale, which keeps
 * the fixed physics step tied to the scale.
 */
using UnityEngine;

namespace BRAVANIA
{
    public class TimeManager : MonoBehaviour
    {
        #region fields
        public static TimeManager Instance;

        private bool m_enableScaleTime;
        private float m_scaleTimeStart;
        private float m_scaleTimeDuration;
        #endregion fields
    
        #region interfaces

        private void Awake()
        {
            // A later instance replaces this reference; OnDestroy clears it.
            Instance = this;
        }

        private void Update()
        {
            UpdateTimeScale();
        }

        private void OnDestroy()
        {
            Instance = null;
            RecoverTimeScale();
        }
        #endregion interfaces
    
        #region helpers

        public void Reset()
        {
            m_enableScaleTime = false;
            m_scaleTimeStart = 0f;
            m_scaleTimeDuration = 0f;
            Scale(1f);
        }

        public void Pause()
        {
            // Clearing an active temporary scale first stops Update from restoring speed 1 when
            // that span ends, which would otherwise undo the pause.
            RecoverTimeScale();
            Scale(0);
            //强制GC，开销大
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        public void Resume()
        {
            Scale(1);
        }




        public void TimeScale(float factor,float duration)
        {
            // Requests are ignored while paused or while another temporary scale is running, so
            // they neither stack nor extend the current one.
            if (Time.timeScale == 0)
            {
                return;
            }

            if (m_enableScaleTime)
            {
                return;
            }

            m_enableScaleTime = true;
            // Real time is used because timeScale does not affect it: TimeScale(0.2f, 1f) at real
            // time 10 ends at the first Update at or after real time 11.
            m_scaleTimeStart = Time.realtimeSinceStartup;
            m_scaleTimeDuration = duration;
            Scale(factor);
        }

        private void Scale(float factor)
        {
            Time.timeScale = factor;
            // Scaling the 0.02 step with timeScale keeps physics at the same number of steps per
            // real second: factor 0.5 gives 0.01 game seconds per step, still 50 steps per real
            // second.
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
        }

        private void UpdateTimeScale()
        {
            if (m_enableScaleTime && Time.realtimeSinceStartup - m_scaleTimeStart >= m_scaleTimeDuration)
            {
                RecoverTimeScale();
            }
        }

        private void RecoverTimeScale()
        {
            if (m_enableScaleTime)
            {
                m_enableScaleTime = false;
                m_scaleTimeStart = 0f;
                m_scaleTimeDuration = 0f;
                Scale(1f);
            }
        }
        #endregion helpers
    }
}
