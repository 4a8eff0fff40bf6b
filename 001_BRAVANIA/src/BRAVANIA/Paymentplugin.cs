/*
 * Connects the game to Android payment and account functions by calling methods by name on Unity's
 * current activity. RequestCharge stores the amount, charge type and level in static fields and
 * calls GetChargeSn on the game core. Charge reads those same fields, so RequestCharge must run
 * first for them to describe the current purchase. Charge then builds a combined product code and
 * a description and passes them, with the serial, to PaymentSDKPay. Login registers OnRoleLvChange
 * for protocol 121 and Logout removes it. Awake reads the channel, MAC address and operating
 * system from a dot-separated platform argument.
 */
using UnityEngine;
using System;


/// <summary>
/// Android平台下的API调用
/// </summary>
namespace BRAVANIA
{
    public class PaymentPlugin : MonoBehaviour
    {
        // 在OnLogin成功后调用
        public static bool Login()
        {
            CallAndroidFunction("OnLogin");

            // From here on, each protocol 121 message reports the role's details to the SDK
            // through OnRoleLvChange.
            GameCore.CSingletonCore.Instance().Core.AddProtocolHandlerDelegate(121u, new OBBENOR.ProtocolHandlerDelegate(PaymentPlugin.OnRoleLvChange));

            return true;
        }

        // 在Logout时调用
        public void Logout()
        {
            GameCore.CSingletonCore.Instance().Core.RemoveProtocolHandlerDelegate(121u, new OBBENOR.ProtocolHandlerDelegate(PaymentPlugin.OnRoleLvChange)); 
            CallAndroidFunction("OnLogout");
        }

        // call android function
        public static void CallAndroidFunction(string methodName, params object[] args)
        {
            // Each call looks up currentActivity again and disposes of both Java references
            // afterwards; the activity must expose a method with this name and a matching
            // signature.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call(methodName, args);
                }
            }
        }

        // call android function
        public static T CallAndroidFunctionInt<T>(string methodName, params object[] args)
        {
            // Same lookup as CallAndroidFunction but returns the Java method's result as T; the
            // string and int getters below use it.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    return jo.Call<T>(methodName, args);
                }
            }
        }

        // 在点击充值按钮时调用
        public static void Charge(string strChargeSn)
        {
            GameCore.CCore coreBase = GameCore.CSingletonCore.Instance().Core;
            ChargeState = 0; 

            // The code packs the charge type into the millions and the amount or level below that.
            // For example, a type whose integer value is 5 with 600 fen gives 5000600, and
            // level-based types add m_level instead of the fen amount.
            int nCharType = 0;
            if (m_eRMBChargeType == ERMBChargeType.ECT_LEVEL_GOODS)
            {
                nCharType = (int)m_eRMBChargeType * 1000000 + (int)m_level; // 成长礼包类型+玩家level
            }
            else if (m_eRMBChargeType == ERMBChargeType.ECT_SHEN_LEVEL_GOODS)
            {
                nCharType = (int)m_eRMBChargeType * 1000000 + (int)m_level; // 神羽礼包类型+level
            }
            else
            {
                nCharType = (int)m_eRMBChargeType * 1000000 + m_RMBFen; //直购
            }

            string strDesc = string.Empty;
            // Each package is listed both as a bare fen amount and with the type prefix of 5, so
            // 600 and 5000600 get the same description; any code not listed becomes the generic
            // item text.
            switch (nCharType)
            {
                case 600: // 6元钻石包
                case 5000600:
                    strDesc = "6元钻石包";
                    break;
                case 3000: // 30元钻石包
                case 5003000:
                    strDesc = "30元钻石包";
                    break;
                case 9800: // 98元钻石包
                case 5009800:
                    strDesc = "98元钻石包";
                    break;
                case 19800: // 198元钻石包
                case 5019800:
                    strDesc = "198元钻石包";
                    break;
                case 32800: // 328元钻石包
                case 5032800:
                    strDesc = "328元钻石包";
                    break;
                case 64800: // 648元钻石包
                case 5064800:
                    strDesc = "648元钻石包";
                    break;
                case 1002800: // 月卡
                    strDesc = "月卡";
                    break;
                case 2006800: // 终身卡
                    strDesc = "终身卡";
                    break;
                case 3000100: // 桃花酒
                    strDesc = "桃花酒";
                    break;
                default:
                    strDesc = "道具";
                    break;
            }
            // These ranges override the switch result, so codes in 4000000–4999999 and
            // 7000000–7999999 are described by level, and the other two ranges get fixed texts.
            if (nCharType >= 4000000 && nCharType < 5000000)
            {
                strDesc = string.Empty + m_level + "级礼包";
            }
            else if (nCharType >= 7000000 && nCharType < 8000000)
            {
                strDesc = string.Empty + m_level + "级神雕礼包";
            }
            else if (nCharType >= 6000000 && nCharType < 7000000)
            {
                strDesc = "体力";
            }
            else if (nCharType >= 8000000 && nCharType < 9000000)
            {
                strDesc = "礼包";
            }

            // The notes are the account ID plus "." plus the player name, or the literal
            // ".roleName" when the name is null or empty.
            string strNotes = string.Empty + CoreProxy.GetGameCore().GetAccount().GetAccountID();
            if (coreBase.Account.GetPlayerName() != null && coreBase.Account.GetPlayerName() != string.Empty)
            {
                strNotes = strNotes + "." + coreBase.Account.GetPlayerName();
            }
            else
            {
                strNotes += ".roleName";
            }

            // All values after the method name are passed positionally, so their order must match
            // the Java PaymentSDKPay parameters.
            CallAndroidFunction(
                "PaymentSDKPay", //支付接口的方法名 
                m_RMBFen, //支付金额
                strChargeSn, //外部订单号，由游戏生成，禁止重复提交
                strDesc, //商品描述，乱码问题已修改，已解决，中英文均可输入
                "1", //商品数量
                string.Empty + UserIdentity, //用户身份标识，已使用User.id进行填充！
                strNotes, //备注信息，将记录在账户中心-帐单记录中的备注字段
                string.Empty + nCharType, //支付回掉扩展信息
                string.Empty + m_RMBFen, //废弃，任意
                "1"); //需要告诉后端对接人，废弃，任意
        }


        // 在屏幕左侧显示的浮动Toolbar上添加隐藏按钮
        public static void PaymentSDKToolBarHide()
        {
            CallAndroidFunction("ToolBarHide");
        }

        // 在屏幕左侧显示的浮动Toolbar上添加显示按钮
        public static void PaymentSDKToolBarShow()
        {
            CallAndroidFunction("ToolBarShow");
        }



        void Update()
        {

        }

        // 在角色升级时调用
        public static void OnRoleLvChange(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            GameCore.CCore coreBase = GameCore.CSingletonCore.Instance().Core;
            if (coreBase == null)
                return;
            string strAccountId = coreBase.Account.AccountInfo.m_qwAccountID.ToString();
            string strRoldName = coreBase.Account.GetPlayerName();
            string strLv = coreBase.Account.GetLevel().ToString();
            string strZoneId = coreBase.ZoneID.ToString();
            string strServerName = coreBase.ServerCfgMgr.GetServerCfg(coreBase.ZoneID).m_strName;
            string strVipLv = coreBase.Account.GetVipLevel().ToString();
            // The total charged is converted from fen by dividing by 100 before it is sent.
            string strAccountTotalMoney = (coreBase.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen / 100).ToString();
            string strCreateTime = string.Empty + coreBase.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwCreateTime;
            CallAndroidFunction("SubmitUserInfoOnRoleLvChange", strAccountId, strRoldName, strLv, strZoneId, strServerName, strCreateTime, strAccountTotalMoney, strVipLv);
        }

        // 在角色登录时调用
        public static void OnLoginAccount()
        {
            GameCore.CCore coreBase = GameCore.CSingletonCore.Instance().Core;
            if (coreBase == null)
                return;
            string strAccountId = coreBase.Account.AccountInfo.m_qwAccountID.ToString();
            string strRoldName = coreBase.Account.GetPlayerName();
            string strLv = coreBase.Account.GetLevel().ToString();
            string strZoneId = coreBase.ZoneID.ToString();
            string strServerName = coreBase.ServerCfgMgr.GetServerCfg(coreBase.ZoneID).m_strName;
            string strVipLv = coreBase.Account.GetVipLevel().ToString();
            string strAccountTotalMoney = (coreBase.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen / 100).ToString();
            string strCreateTime = string.Empty + coreBase.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwCreateTime;

            // A flag value of 1 sends only the login report; any other value first reports role
            // creation and then login.
            if (coreBase.Account.AccountInfo.m_oAccountMainData.m_btFirstLogin == 1)
                CallAndroidFunction("SubmitUserInfoOnLoginGame", strAccountId, strRoldName, strLv, strZoneId, strServerName, strCreateTime, strAccountTotalMoney, strVipLv);
            else
            {
                CallAndroidFunction("SubmitUserInfoOnCreatRole", strAccountId, strRoldName, strLv, strZoneId, strServerName, strCreateTime, strAccountTotalMoney, strVipLv);
                CallAndroidFunction("SubmitUserInfoOnLoginGame", strAccountId, strRoldName, strLv, strZoneId, strServerName, strCreateTime, strAccountTotalMoney, strVipLv);
            }
        }


        // 在角色元宝数量发生变化时调用
        public static void OnYuanbaoChange(int nValueDelta)
        {
            CallAndroidFunction("SubmitUserInfoOnYuanbaoChange", nValueDelta.ToString());
        }


        // 弹出确认框
        public delegate void OnAlertCallback(int index);
        private static OnAlertCallback mOnAlertCallbackDelegate;
        public static void ShowAlert(string title, string desc, OnAlertCallback d)
        {
            // Only one callback is kept, so a second ShowAlert before the first is answered
            // replaces it.
            mOnAlertCallbackDelegate = d;

            // The last argument names the method on this component that CallBack_AlertClick uses
            // to receive the pressed button index.
            CallAndroidFunction("ShowAlert", title, desc, "CallBack_AlertClick");
        }

        // 获取网络状态
        public static int GetNetworkStatus()
        {
            // Returns whatever integer the Java GetNetworkStatus method returns.
            return CallAndroidFunctionInt<int>("GetNetworkStatus");
        }

        //支付代码缺少此项功能
        public static void PlaySystemVibrate()
        {

        }

        // 发送事件到友盟统计已经在umeng中配置好的事件
        public static void SendEvent(string eventName)
        {
            CallAndroidFunction("SendEvent", eventName);
        }

        // 充值
        public static void RequestCharge(ERMBChargeType eRMBChargeType, int RMBFen, uint subID)
        {
            // These fields stay set until the next RequestCharge and are what Charge uses to build
            // its product code.
            m_RMBFen = RMBFen;
            m_eRMBChargeType = eRMBChargeType;
            m_level = subID;
            CoreProxy.GetGameCore().GetChargeSn(eRMBChargeType, subID);

        }
        // 注销成功
        void CallBack_LogoutSucceeded()
        {
            // On the login screen this only reports a closed session; elsewhere it restores normal
            // time scale, re-enables the core and closes the session.
            if (Player.Instance.gameState == EGameState.Login)
            {
                CoreCallBack.Instance.OnSessionClose(0, 0);
            }
            else
            {
                Time.timeScale = 1;
                Client.Instance.DisableCore = false;
                GameCore.CSingletonCore.Instance().Core.CloseSession();
            }
        }

        // 充值成功
        void CallBack_PaySucceeded(string strOrderSerial)
        {
            // Moves state 1 to 2, then every path ends with ChargeState set to 0.
            if (ChargeState == 1)
            {
                ChargeState = 2;
            }
            //部分渠道的特殊处理
            if (ChannelID.Equals("ewanh") || ChannelID.Equals("ewanv") || ChannelID.Equals("37"))
            {
                ChargeState = 0;
            }
            ChargeState = 0;
        }

        // 确认框被点击
        void CallBack_AlertClick(string btnIndex)
        {
            // Expects a numeric string and a prior ShowAlert; int.Parse throws on anything else.
            mOnAlertCallbackDelegate(int.Parse(btnIndex));
        }


        #region 获取账号信息 登出

        public static string ChannelID = string.Empty;
        public static string MacAddress = "000000000000";
        public static ushort OperatingSystem = 1; //1,Android,2,IOS
        /// <summary>
        /// Reset to 0 at the start of each Charge.
        /// </summary>
        public static int ChargeState = 0;                    //0:无效/完成购买 1:发送购买命令/本地发货 2:服务器接受购买/购买完成

        private static string m_userIdentity = string.Empty;
        public static string UserIdentity
        {
            get 
            {
                // Every read makes a fresh Java call; the stored field only keeps the latest
                // value.
                m_userIdentity = CallAndroidFunctionInt<string>("GetUserIdentity");
                return m_userIdentity; 
            }
        }

        private static string m_accountToken = string.Empty;
        public static string AccountToken
        {
            get
            {
                // Fetched from Java on each read, like UserIdentity.
                m_accountToken = CallAndroidFunctionInt<string>("GetAccountToken");
                return m_accountToken;
            }
        }
        private static int m_RMBFen = 0;
        private static ERMBChargeType m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
        private static uint m_level = 0;

        private PaymentPlugin()
        {

        }

        #endregion

        void Awake()
        {
            string strPA = string.Empty;
            strPA = CallAndroidFunctionInt<string>("GetPlatformArg");
            // A value such as "abc.001122334455.1" yields channel "abc", MAC "001122334455" and
            // operating system 1. With fewer than three parts, the defaults stay, and parts beyond
            // the third are ignored.
            string[] br = strPA.Split(new char[] { '.' });
            if (br.Length >= 3)
            {
                ChannelID = br[0];
                MacAddress = br[1];
                // Convert.ToInt16 throws if the third part is not a number.
                OperatingSystem = (ushort)System.Convert.ToInt16(br[2]);
            }
        }
    }
}
