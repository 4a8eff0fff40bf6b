using UnityEngine;
using LuaInterface;

namespace BRAVANIA
{
    /// <summary>
    /// 新手引导. The guide steps run in Lua; this keeps whether guiding is on and which guides are
    /// done (both in PlayerPrefs), the frames a guided click waits, and the last server event a step
    /// waits for.
    /// </summary>
    public class TutorialManager : MonoBehaviour
    {
        public static TutorialManager Instance;

        public int clickDelayFrame = 0;
        public string ReceivedServerMessageType = string.Empty;

        private bool m_enable = true;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void Init()
        {
            m_enable = PlayerPrefs.GetInt("TutorialEnable", 1) == 1;
            ReceivedServerMessageType = string.Empty;
        }

        /// <summary>
        /// save keeps the choice for the next start.
        /// </summary>
        public void Enable(bool enable, bool save)
        {
            m_enable = enable;
            if (save)
            {
                PlayerPrefs.SetInt("TutorialEnable", enable ? 1 : 0);
            }
        }

        public void SetGuideStatus(string guideName, bool finished)
        {
            PlayerPrefs.SetInt("Guide_" + guideName, finished ? 1 : 0);
        }

        /// <summary>
        /// Reads the settings again; with a file, runs that guide script and then its entry function.
        /// </summary>
        public void Reload(string fileName, string funcName)
        {
            Init();
            if (string.IsNullOrEmpty(fileName) || LuaScriptMgr.Instance == null)
            {
                return;
            }
            LuaScriptMgr.Instance.DoFile(fileName);
            if (!string.IsNullOrEmpty(funcName))
            {
                LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction(funcName);
                if (func != null)
                {
                    func.Call();
                }
            }
        }
    }
}
