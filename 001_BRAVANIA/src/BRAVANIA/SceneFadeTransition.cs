/*
 * Drives a loading screen that fades in and out. Awake fills the shared static lists of background
 * images and tips from the string table the first time any instance wakes. Start picks a
 * background pair and a tip, makes the panel fully transparent and hands off to BaseStart. Each
 * frame, Process sets m_progress and Update copies it into the panel alpha. While the state is
 * Hold, the optional progress bar follows GetLoadingProgress.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BRAVANIA;
using BRAVANIA.Data;

namespace BRAVANIA
{
    public class SceneFadeTransition : SceneTransition
    {
        private float m_progress;
        public float FadeInDuration = 1;
        public float FadeOutDuration = 1;
        GameObject m_progressBar;
        
        /// <summary>
        /// Static, so entries persist across instances; Awake only fills them while they are empty.
        /// </summary>
        public static List<string> BgImages = new List<string>();
        public static List<string> BgTips = new List<string>();
        public static int Counter = 0;

        void Awake()
        {
            if (BgImages.Count == 0)
            {
                string bglist = StringTable.Instance.GetString("LoadingBG");
                string[] bgs = bglist.Split('|');
                // Fewer than two '|'-separated names counts as a bad config, and a fixed set of
                // seven backgrounds is used instead.
                if (bgs.Length < 2)
                {
                    Logger.LogError("LoadingBG config is error.");
                    BgImages.Add("Loading/UI_Loading_SXXK01");
                    BgImages.Add("Loading/UI_Loading_DZX01");
                    BgImages.Add("Loading/UI_Loading_HQG01");
                    BgImages.Add("Loading/UI_Loading_HYS01");
                    BgImages.Add("Loading/UI_Loading_OYF01");
                    BgImages.Add("Loading/UI_Loading_WCY01");
                    BgImages.Add("Loading/UI_Loading_PVP01");
                }
                else
                {
                    for (int i = 0; i < bgs.Length; i++)
                    {
                        string bg = string.Format("Loading/UI_Loading_{0}", bgs[i]);
                        BgImages.Add(bg);
                    }
                }
            }
            if (BgTips.Count == 0)
            {
                string tipslist = StringTable.Instance.GetString("LoadingTip1");
                string[] tips = tipslist.Split('|');
                BgTips.AddRange(tips);
            }
        }

        void Start()
        {
            if (BgImages.Count > 0)
            {
                Counter++;
                GameObject bg1 = transform.Find("Loading_bg/bg01").gameObject;
                GameObject bg2 = transform.Find("Loading_bg/bg02").gameObject;
                int idx = 0;
                // m_bgIndex is 1-based; 0 or anything beyond the list picks a random background.
                if (m_bgIndex < 1 || m_bgIndex > BgImages.Count)
                {
                    // random 
                    long tick = DateTime.Now.Ticks;
                    // Seeds Unity's generator by OR-ing the low 32 bits of the current tick count
                    // with the bits above them; this seed also drives the tip choice below.
                    UnityEngine.Random.seed = (int)(((tick & 0xffffffffL) | (tick >> 32))) ;
                    idx = UnityEngine.Random.Range(0, BgImages.Count);
                }
                else
                {
                    idx = m_bgIndex - 1;                    
                }
                string img1 = BgImages[idx];
                // The second layer uses the same path with every '1' turned into '2', so
                // "Loading/UI_Loading_SXXK01" becomes "Loading/UI_Loading_SXXK02".
                string img2 = img1.Replace('1', '2');
                Client.UIProxy.SetTexture(bg1, img1);
                Client.UIProxy.SetTexture(bg2, img2);
            }
            if (BgTips.Count > 0)
            {
                GameObject go = transform.Find("Tips").gameObject;
                int idx = UnityEngine.Random.Range(0, BgTips.Count);
                string tip = BgTips[idx];
                Client.UIProxy.SetLabelText(go, tip);
            }
            Client.UIProxy.SetPanelAlpha(transform.gameObject, 0);
            Transform tfProgressBar = transform.Find("Background/ProgressBar");
            if (tfProgressBar != null)
            {
                m_progressBar = tfProgressBar.gameObject;
            }
            BaseStart();
        }

        void Update()
        {
            Client.UIProxy.SetPanelAlpha(transform.gameObject, m_progress);
            if (m_progressBar != null && m_state == TransitionState.Hold)
            {
                Client.UIProxy.SetProgressValue(m_progressBar, GetLoadingProgress());
            }
        }

        /// <summary>
        /// During In, elapsed counts down from FadeInDuration, so progress eases from 1 to 0; in
        /// other states it eases from 0 to 1 over FadeOutDuration. SmoothStep on the clamped
        /// fraction gives about 0.156 at a quarter and 0.5 at half. Returns true until elapsedTime
        /// reaches the chosen duration.
        /// </summary>
        override protected bool Process(float elapsedTime)
        {
            float fadeDuration = FadeOutDuration;
            float elapsed = elapsedTime;
            if (m_state == TransitionState.In)
            {
                fadeDuration = FadeInDuration;
                elapsed = fadeDuration - elapsed;
            }
            m_progress = Mathf.SmoothStep(0, 1, Mathf.Clamp(elapsed, 0, fadeDuration) / fadeDuration);
            return elapsedTime < fadeDuration;
        }
    }
}
