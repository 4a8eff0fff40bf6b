/*
 * Serves as the single bridge between the native game core and the client: the core calls this
 * object's interface methods, and it forwards them elsewhere. Login, session and account-list
 * events go to Lua functions stored by the two Register methods. Scene, event and value-change
 * notifications go to public C# delegate fields that other code assigns. File requests are
 * resolved through ResMgr table paths and read from disk. Payment and wait-dialog side effects are
 * applied along the way.
 */
using UnityEngine;
using System.IO;
using GameCore;
using System.Collections.Generic;
using OBBENOR;
using LuaInterface;

namespace BRAVANIA
{
    public class CoreCallBack : IFileReader, ICoreCallBack, ILuaCallBack
    {
        public delegate void EnterScene(ushort mapID);
        public delegate void LeaveScene();
        //most of the time AfterEnterScene is better then EnterScene
        public delegate void AfterEnterScene(ushort mapID);
        public delegate void HandleEventDelegate(CEvent poEvent);
        public delegate void StartScene(ulong qwSceneID, ushort wMapID);

        /// <summary>
        /// Each Lua handler stays null until registered, and every forwarding method checks for
        /// null, so events that arrive before registration are dropped silently.
        /// </summary>
        private LuaFunction m_onSessionConnect = null;
        private LuaFunction m_onSessionClose = null;
        private LuaFunction m_onConnect = null;
        private LuaFunction m_onClose = null;

        private LuaFunction m_onLogin = null;
        private LuaFunction m_onLogout = null;

        private LuaFunction m_onReplyAccountInfo = null;
        private LuaFunction m_onReplyAccountInfoTimeout = null;

        /// <summary>
        /// Plain delegate fields assigned by other code; assigning with = replaces any earlier
        /// subscriber rather than adding to it.
        /// </summary>
        public EnterScene OnEnterSceneDelegate = null;
        public AfterEnterScene OnAfterEnterSceneDelegate = null;
        public StartScene OnStartSceneDelegate = null;
        public LeaveScene OnLeaveSceneDelegate = null;
        public HandleEventDelegate OnHandleEvent = null;

        public delegate void ValuesChanged(EAccountValuesType eValuesType, ulong qwCurValue );
        public ValuesChanged OnValuesChanged = null;



        /// <summary>
        /// Created eagerly once; the private constructor below keeps this the only instance.
        /// </summary>
        public static readonly CoreCallBack Instance = new CoreCallBack();

        private CoreCallBack()
        {
        }

        /// <summary>
        /// Overwrites all six login-related handlers in one call, so passing null for any argument
        /// disables that event.
        /// </summary>
        public void RegisterLoginCallback(
            LuaFunction onSessionConnect,
            LuaFunction onSessionClose,
            LuaFunction onConnect,
            LuaFunction onClose,
            LuaFunction onLogin,
            LuaFunction onLogout
            )
        {
            m_onSessionConnect = onSessionConnect;
            m_onSessionClose = onSessionClose;
            m_onConnect = onConnect;
            m_onClose = onClose;

            m_onLogin = onLogin;
            m_onLogout = onLogout;
        }

        /// <summary>
        /// Handlers for the account brief-info reply and its timeout; replaced together on each
        /// call.
        /// </summary>
        public void RegisterAccountCallback(LuaFunction onReplyAccountInfo, LuaFunction onReplyAccountInfoTimeout)
        {
            m_onReplyAccountInfo = onReplyAccountInfo;

            m_onReplyAccountInfoTimeout = onReplyAccountInfoTimeout;

        }

        public void OnConnect(uint dwTcpLinkID, ulong qwSessionID)
        {
            if (m_onConnect != null)
            {
                m_onConnect.Call(dwTcpLinkID, qwSessionID);
            }
        }

        public void OnClose(uint dwTcpLinkID, ulong qwSessionID)
        {
            if (m_onClose != null)
            {
                m_onClose.Call(dwTcpLinkID, qwSessionID);
            }
        }

        public void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID)
        {
            if (m_onSessionConnect != null)
            {
                m_onSessionConnect.Call(dwTcpLinkID, qwSessionID);
            }
        }

        public void OnSessionClose(uint dwTcpLinkID, ulong qwSessionID)
        {
            if (m_onSessionClose != null)
            {
                m_onSessionClose.Call(dwTcpLinkID, qwSessionID);
            }
        }

        /// <summary>
        /// The Lua handler sees the result first; afterwards the payment plugin is told of a
        /// successful login, or asked to log in again on any other return code.
        /// </summary>
        public void OnLoginAccount(ECliRetCode nRetCode, AccountInfo oAccountInfo, uint dwStartServerTime)
        {
            if (m_onLogin != null)
            {
                m_onLogin.Call(nRetCode, oAccountInfo, dwStartServerTime);
            }

            if (ECliRetCode.ECRC_SUCCESS == nRetCode)
            {
                PaymentPlugin.OnLoginAccount();
            }
            else
            {
                PaymentPlugin.Login();
            }
        }


        /// <summary>
        /// Make a global variable in Lua
        /// </summary>
        /// <param name="strVariableName">name of the variable</param>
        /// <param name="val">value</param>
        public bool SetLuaGlobalVariable(string strVariableName, object val)
        {
            // Indexer assignment on the Lua state creates or overwrites the global; the method
            // returns true whatever happens.
            LuaScriptMgr.Instance.lua[strVariableName] = val;

            return true;
        }

        public bool DoLuaFile(string strLuaFile)
        {
            // Returns true regardless of what the script does.
            LuaScriptMgr.Instance.DoFile(strLuaFile);

            return true;
        }

        public object[] DoLuaString(string strLua)
        {
            return LuaScriptMgr.Instance.DoString(strLua);
        }

        public object[] CallLuaFunction(string strFuncName, params object[] oArgs)
        {
            return LuaScriptMgr.Instance.CallLuaFunction(strFuncName, oArgs );
        }


        public object[] CallLuaFunctionByHandle(object oFunc, params object[] oArgs)
        {
            // The handle must be a LuaFunction, such as one passed from Lua; any other object
            // makes this cast throw InvalidCastException.
            LuaInterface.LuaFunction oLuaFunction = (LuaInterface.LuaFunction)oFunc;

            return oLuaFunction.Call(oArgs);
        }

        public bool IsLuaFunctionExists(string name)
        {
            return LuaScriptMgr.Instance.IsFuncExists(name);
        }

        public void OnLogout(LogoutInfo oLogoutInfo)
        {
            if (m_onLogout != null)
            {
                m_onLogout.Call(oLogoutInfo);
            }
        }

        public void OnEnterScene(ulong qwSceneID, ushort wMapID)
        {
            // The wait dialog is hidden before subscribers react to the new map.
            Client.Instance.HideWaitDlg();
            OnEnterSceneDelegate(wMapID);
        }

        public void OnAfterEnterScene(ulong qwSceneID, ushort wMapID)
        {
            OnAfterEnterSceneDelegate(wMapID);

            // For map 0 or 1 only, the core is also told that scene loading reached 100 once the
            // after-enter subscriber has run.
            if (0 == wMapID || 1 == wMapID)
            {
                GameCore.CSingletonCore.Instance().Core.NotifySceneLoadRate(100);
            }
        }

        public void OnStartScene(ulong qwSceneID, ushort wMapID)
        {
            if (null != OnStartSceneDelegate)
            {
                OnStartSceneDelegate(qwSceneID, wMapID);
            }
        }

        public void OnLeaveScene(ulong qwSceneID, ushort wMapID, ulong qwAccountID)
        {
            // Like OnEnterScene, this hides the wait dialog first.
            Client.Instance.HideWaitDlg();
            // In either branch the leave delegate fires once and is then cleared, so a subscriber
            // must reassign it before the next scene change to be called again.
            if (1 == wMapID)
            {
                if (null != OnLeaveSceneDelegate)
                {
                    OnLeaveSceneDelegate();
                    OnLeaveSceneDelegate = null;
                }

            }
            else
            {
                if(null != OnLeaveSceneDelegate)
                {
                    OnLeaveSceneDelegate();
                    OnLeaveSceneDelegate = null;
                }
            }
        }

        // The core's GM answers show on the GM console, which is there in debug mode.
        public void OnGMCmdAck(EGMMessageType eGMMessageType, string strMessage, bool bResult, string strReason)
        {
            // Message and reason are joined as "message: reason", e.g. "ok: done", and routed to
            // the debug display.
            OnPrintDebugMessage(strMessage + ": " + strReason);
        }

        //
        //////////////////////IFileReader接口 文件读写接口/////////////////////////////////
        //
        public FileStream OpenFile(string strFilePath)
        {
            string strDescFile = strFilePath;
            // The requested path is mapped to a table path before the existence check; a missing
            // file yields null, which ReadFile and CloseFile accept.
            strDescFile = ResMgr.Instance.GetTablePath(strFilePath, null);
            if (!File.Exists(strDescFile))
                return null;

            FileStream fsFile = File.OpenRead(strDescFile);
            return fsFile;            
        }
        public int ReadFile(FileStream oFile, int nOffset, byte[] aBuf, int nFrom, int nLen)
        {
            // A null stream or zero length returns 0 without touching the stream.
            if (oFile == null || nLen == 0)
                return 0;
            // Seeking to an absolute offset from the start on every call makes reads
            // position-independent; the returned count may be below nLen near the end of the file.
            oFile.Seek(nOffset, SeekOrigin.Begin);
            int nRead = oFile.Read(aBuf, nFrom, nLen);
            return nRead;            
        }
        public void CloseFile(FileStream oFile)
        {
            // Tolerates null so the result of a failed OpenFile can be passed straight back.
            if (oFile == null)
                return;
            oFile.Close();

        }

        public string ReadFile(string strFilePath)
        {
            if (strFilePath.Length == 0)
                return string.Empty;

            // Any path containing "serverlist.xml", e.g. "cfg/serverlist.xml", first tries the
            // copy in persistentDataPath; that copy wins only if it exists and is non-empty,
            // otherwise the table path is used.
            if (strFilePath.IndexOf("serverlist.xml") >= 0) 
            {
                string descFile = string.Format("{0}/{1}", Application.persistentDataPath, "serverlist.xml");
                if (File.Exists(descFile)) 
                {

                    string sText = File.ReadAllText(descFile);
                    if (sText.Length > 0) 
                    {
                        return sText;
                    }
                }
            }

            string strC = ResMgr.Instance.GetTablePath(strFilePath, null);
            // A missing file gives an empty string, the same as an empty path, not null.
            if (!File.Exists(strC))
                return string.Empty;

            return File.ReadAllText(strC);   
        }

        public bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream)
        {
            if (strFilePath.Length == 0)
                return false;

            string strDescFile = ResMgr.Instance.GetTablePath(strFilePath, null);
            if (!File.Exists(strDescFile))
                return false;

            byte[] aFileText = null;

            aFileText = File.ReadAllBytes(strDescFile);
            // The whole file is read into memory and appended to the caller's stream in one
            // PushBack.
            roOctetsStream.PushBack(aFileText, (uint)aFileText.Length);
            return true;
        }

        public  void HandleEvent(CEvent poEvent)
		{
            // Events are forwarded only when a subscriber is set.
            if (OnHandleEvent!=null)
            {
                OnHandleEvent(poEvent);
            }
            return;
        }

        public void OnUpdateHeros(List<HeroInfo> oHeroInfoList)
        {
             
        }

        public void OnValuesChange(EAccountValuesType eValuesType, ulong qwCurValue, int nValueDelta )
        {
            if (OnValuesChanged != null) 
            {
                // The subscriber gets the new current value but not the delta.
                OnValuesChanged(eValuesType, qwCurValue);
            }
            // The payment plugin receives the delta on every value change, whether or not a
            // subscriber is set.
            PaymentPlugin.OnYuanbaoChange(nValueDelta);

        }

		public void OnPrintDebugMessage(string strMessage)
		{
			// Debug text is dropped when no StatisticManager instance exists.
			if (StatisticManager.Instance != null)
			{
				StatisticManager.Instance.ShowMessage(strMessage);
			}
		}

        public void OnReplyAccountBriefInfoList(List<AccountBriefInfo> oVecAccountBriefInfo)
        {
            if (m_onReplyAccountInfo != null)
            {
                m_onReplyAccountInfo.Call(oVecAccountBriefInfo);
            }
        }
        public void OnReqAccountBriefInfoListTimerout()
        {
            if (m_onReplyAccountInfoTimeout != null)
            {
                m_onReplyAccountInfoTimeout.Call();
            }
        }

        public void OnGetChargeSn(string strChargeSn)
        {
            // The serial is split on '_' and its first part must equal the current account ID as a
            // decimal string; e.g. "12345_abc" with account ID 12345 starts a charge with the full
            // serial, and other serials are ignored.
            string[] aChargeInfo = strChargeSn.Split('_');

            if (aChargeInfo[0].Equals(string.Empty + CoreProxy.GetGameCore().GetAccount().GetAccountID()))
            {
                PaymentPlugin.Charge(strChargeSn);
            }
        }
        public void OnWaitReplyTimeout()
        {
            // While the core reports cross processing, a timeout neither shows the dialog nor sets
            // the flag.
            if (CoreProxy.GetGameCore().IsCrossProcessing())
                return;

            // The dialog and IsTimeout set here stay until OnRecvPtc clears both.
            Client.Instance.ShowWaitDlg(Client.WaitDlgMsg1);
            Client.Instance.IsTimeout = true;
        }
        public void OnLongWaitReplyTimeout()
        {
        }
        public void OnRecvPtc()
        {
            // Any received protocol clears the wait state set by OnWaitReplyTimeout.
            Client.Instance.HideWaitDlg();
            Client.Instance.IsTimeout = false;
        }

        public void ShowTip(string tipFormat, float time, params object[] args)
        {

            // The format text is localized and filled with args by MultiLang before being shown
            // for the given time.
            Client.UIProxy.ShowTip(MultiLang.GetTextF(tipFormat, args), time);
        }

        /// <summary>
        /// Sampling hooks do nothing here, so calls from the core cost only the call itself.
        /// </summary>
        public void BeginSample(string name)
        {
        }

        public void EndSample()
        {
        }
    }
}
