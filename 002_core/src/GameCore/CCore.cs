/*
 * Acts as the client core that owns the link to a game server, numbers and queues outgoing
 * protocols and RPCs so they can be resent after a reconnect, and drives login, cross-server
 * hand-over and scene enter and leave notices out to an ICoreCallBack. Init is an enumerator that
 * must be stepped to the end before any connect; it builds the timer manager and network processor
 * and, outside the small client, the Lua, AI, gameplay managers and tables. ProcessMsg must then
 * be called every frame: it pumps network callbacks, which land in OnConnect, OnSessionClose,
 * CanRecvPtc and the ack handlers, and then fires timers. Outgoing traffic goes through
 * SendProtocol, CallRpc and their variants, which run registered before and after handlers, arm
 * the reply timers and put sequenced copies in m_oVecWaitProtocol until the server acknowledges
 * them. Lua handler tables and reflection helpers let script code hook protocols and reach
 * non-public members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Linq;
using System.Reflection;
using core.message;
using OBBENOR;
using core.utility;
using core.friend;
using core.chat;
using core.guild;
using core.common.skill;
using core.skill;
using core.friendship;
using core.unit.develop;
using core.ativity;
using core.process;
using core.buff;

namespace GameCore
{
    /// <summary>
    /// Implements both callback interfaces; Init hands this object to the network processor and to
    /// the AI controller, so those components call back into the methods below.
    /// </summary>
    public class CCore: INetworkCallBack, IAiCallBack
    {
        /// <summary>
        /// Fired once, m_dwAddressFilterTimerInterval (15000) after _Connect armed it. It empties
        /// the map of addresses already tried so every configured address can be picked again, and
        /// clears the field so the next _Connect arms a fresh one-shot timer.
        /// </summary>
        public void OnAddressFilterTimer()
        {
            m_oMapAddressFilter.Clear();
            m_oAddressFilterTimer = null;
        }
        /// <summary>
        /// The body is empty, so raw byte streams delivered through this callback are dropped here.
        /// </summary>
        public void OnRecvStream(uint dwTcpLinkID, byte[] strStream)
        {

        }
        /// <summary>
        /// Environment.TickCount counts milliseconds since system start as a signed int and wraps
        /// to negative after about 24.9 days.
        /// </summary>
        public int GetTickCount()
        {
            return Environment.TickCount;
        }
        /// <summary>
        /// Fills a test protocol with the values 0 through dwSize - 1, so dwSize 3 sends [0, 1, 2]
        /// and dwSize 0 or less sends an empty list. It goes through SendProtocol, so it is
        /// sequenced and queued like game traffic.
        /// </summary>
        public void SendTest(int dwSize)
        {
            PtcC2RReq_Test oPtc = new PtcC2RReq_Test();
            int i = 0;
            for (i = 0; i < dwSize; i++)
            {
                oPtc.m_oData.Add((uint)i);
            }
            SendProtocol(oPtc);
        }
        /// <summary>
        /// Any incoming protocol counts as a reply: both wait-reply timers are killed so neither
        /// timeout fires. The next send re-arms them, because the send methods only check HasWait.
        /// </summary>
        public void OnRecvPtc()
        {

            TimerMgr.KillTimer(m_pPtcWaitReplyTimer);
            TimerMgr.KillTimer(m_pLongPtcWaitReplyTimer);
            m_oClientCallBack.OnRecvPtc();
        }
        /// <summary>
        /// Short reply timeout; armed by the send methods with the processor's GetPtcWaitReplyTime.
        /// </summary>
        public void OnWaitReplyTimer()
        {
            m_oClientCallBack.OnWaitReplyTimeout();
        }
        /// <summary>
        /// Long reply timeout (m_dwLongPtcWaitReplyTimerInterval, 12000); the Lua function of the
        /// same name is called before the client callback.
        /// </summary>
        public void OnLongWaitReplyTimer()
        {
            CallLuaFunction("OnLongWaitReplyTimer");
            m_oClientCallBack.OnLongWaitReplyTimeout();

        }
        /// <summary>
        /// Gives in-order, exactly-once delivery of sequenced protocols on the current link. A
        /// foreign link is refused; sequence 0 is unsequenced and accepted without touching the
        /// counter. Only max + 1 is accepted and becomes the new max. With max = 5: 6 is accepted
        /// and max becomes 6; 8 is refused as a gap with bHasRecv false; 4 is refused with bHasRecv
        /// true as a duplicate.
        /// </summary>
        public bool CanRecvPtc(uint dwTcpLinkID, uint dwPtcSeq, out bool bHasRecv)
        {
            bHasRecv = false;
            if (m_dwTcpLinkID != dwTcpLinkID)
            {
                return false;
            }
            if (dwPtcSeq == 0)
            {
                return true;
            }
            // A gap: something between is missing, so this one is not accepted and not marked as
            // received.
            if (m_dwHasRecvMaxProtocolSeq + 1 < dwPtcSeq)
            {
                return false;
            }
            else if (m_dwHasRecvMaxProtocolSeq + 1 > dwPtcSeq)
            {
                bHasRecv = true;
                return false;
            }
            // Advancing only here keeps m_dwHasRecvMaxProtocolSeq equal to the highest contiguous
            // sequence, which GetPtcRecvSeq and OnProcessPtcReqRecvSeq report back.
            m_dwHasRecvMaxProtocolSeq = dwPtcSeq;

            return true;
        }


        /// <summary>
        /// Runs from the repeating ack timer and is also called directly by the send methods and
        /// after a reconnect resend. Below m_dwOnTimerSendReqPtcRecvCount (150) queued entries it
        /// does nothing; otherwise it sends the receive-sequence request so the server's
        /// acknowledgement can trim the queue in OnProcessPtcAckRecvSeq.
        /// </summary>
        public void OnAckSendDataTimer()
        {
            if (m_oVecWaitProtocol.Count < m_dwOnTimerSendReqPtcRecvCount)
            {
                return;
            }
            
            // The send template for ID 9 comes back as CData and is cast through object; the same
            // template object is sent on each call.
            CPtcReqRecvSeq oPtc = (CPtcReqRecvSeq)(object)GetSendProtocolTemplate(9);
            // Sent with sequence 0 and the last flag false, unlike game traffic, and it is not
            // added to the wait queue.
            m_pNetServerProcessor.Send(m_dwTcpLinkID, oPtc,0,false);
        }
        /// <summary>
        /// Fires on each tick of the net-test timer and sends m_nSize values 0..m_nSize - 1, the
        /// same payload SendTest builds.
        /// </summary>
        public void OnNetTestTimer()
        {
            PtcC2GReq_SendTest oPtc = new PtcC2GReq_SendTest();
            int i = 0;
            for (i = 0; i < m_oNetTestTimer.m_nSize; i++)
            {
                oPtc.m_otest.Add((uint)i);
            }
            SendProtocol(oPtc);
        }
        /// <summary>
        /// StopNetTest runs first so the timer is never registered twice; the repeat count
        /// uint.MaxValue keeps it firing until StopNetTest.
        /// </summary>
        public void StartNetTest(uint dwIntervalTime, int nSize)
        {
            StopNetTest();
            m_oNetTestTimer.m_pCore = this;
            m_oNetTestTimer.m_nSize = nSize;
            TimerMgr.SetTimer(m_oNetTestTimer, "m_oNetTestTimer", dwIntervalTime, uint.MaxValue);
        }
        public void StopNetTest()
        {
            TimerMgr.KillTimer(m_oNetTestTimer);
        }
        /// <summary>
        /// Answers the server's question of how far this client has received, using the template
        /// for ID 10 filled with the highest contiguous sequence accepted by CanRecvPtc. The reply
        /// goes to the current link whatever dwTcpLinkID says.
        /// </summary>
        public void OnProcessPtcReqRecvSeq(uint dwTcpLinkID)
        {
            CPtcAckRecvSeq oPtc = (CPtcAckRecvSeq)(object)GetSendProtocolTemplate(10);
            oPtc.m_dwPtcSeq = m_dwHasRecvMaxProtocolSeq;
            m_pNetServerProcessor.Send(m_dwTcpLinkID, oPtc,0,false);
        }
        /// <summary>
        /// The queue is in ascending sequence order because every sender assigns
        /// m_dwNextSendProtocolSeq++ and appends with AddLast, so acknowledged entries are all at
        /// the head. With queued 3, 4, 5, 6 and an ack of 4, entries 3 and 4 are removed and 5, 6
        /// stay for resending. An ack of 0 removes nothing, since sequences start at 1.
        /// </summary>
        public void OnProcessPtcAckRecvSeq(uint dwTcpLinkID, uint dwPtcSeq)
        {
            while (m_oVecWaitProtocol.Count > 0)
            {
                if (m_oVecWaitProtocol.First.Value.m_dwPtcSeq > dwPtcSeq)
                {
                    break;
                }
                m_oVecWaitProtocol.RemoveFirst();
            }
        }

        public void Test()
        {
            Console.WriteLine("I am Core");
        }
        private class ClassTest
        {
            public int a = 0;
            int b = 0;
            List<int> oList = new List<int>();
            SortedDictionary<int, int> oMap = new SortedDictionary<int, int>();
        }
        /// <summary>
        /// Static access to the core held by CSingletonCore.Instance().
        /// </summary>
        public static CCore Core
        {
            get
            {
                return CSingletonCore.Instance().Core;    
            }
        }
        
        /// <summary>
        /// Only the unit factory is built here; everything else waits for Init. Zone
        /// ushort.MaxValue marks "no link", which the send methods treat as closed. The counters
        /// start so that the first sequenced send carries 1 and CanRecvPtc expects 1 first.
        /// </summary>
        public CCore()
        {
            m_oUnitFactory= new CUnitFactory(this);
            m_oClientCallBack = null;
            m_oAccount = null;
            m_wZoneID = ushort.MaxValue;
            m_dwHasRecvMaxProtocolSeq = 0;
            m_dwNextSendProtocolSeq = 1;
            // A static key, reassigned by every construction; _Connect passes its UTF-8 bytes to
            // SessionConnect when the string is non-empty.
            sm_strEncryptKey = "ENCRYPT_KEY_PLACEHOLDER";
        }
        public bool IsDebug() { return m_bIsDebug; }
        /// <summary>
        /// Each firing of the connect timer counts one failed attempt. When the count reaches
        /// m_dwUdpConnectServerCount (1 by default, so the first timeout does it), CTcpProcessor is
        /// switched to TCP mode and the address filter is cleared so earlier addresses can be tried
        /// again. The retry passes false so queued protocols survive and are resent once connected.
        /// </summary>
        public void OnConnectTimer(ushort wZoneID)
        {
            m_dwCurUdpConnectServerFailCount++;
            if (m_dwCurUdpConnectServerFailCount >= m_dwUdpConnectServerCount)
            {
                CTcpProcessor.m_bUseTcpMode = true;
                m_oMapAddressFilter.Clear();
            }
            _Connect(wZoneID, false);
        }
        /// <summary>
        /// The account-list request timed out: the link is torn down, connect retries stop and the
        /// client is told.
        /// </summary>
        public void OnReqAccountBriefInfoListTimerout()
        {
            _ClearNetState();
            m_pTimerMgr.KillTimer(m_pConnectTimer);
            m_oClientCallBack.OnReqAccountBriefInfoListTimerout();
        }




        /// <summary>
        /// Cross when the current zone differs from the account's source zone; m_oAccount must be
        /// set. While disconnected the zone is ushort.MaxValue, which also counts as different
        /// unless the source zone is that value.
        /// </summary>
        public bool IsCross()
        {
            return m_wZoneID != m_oAccount.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wSrcZoneID;
        }
        /// <summary>
        /// Fired by the one-shot cross-processing timer (m_dwCrossProcessingTimerInterval, 10000).
        /// During a cross entry it falls back to ReturnLocalServer and closes the session only if
        /// that fails; if a return home is already under way it closes the session at once.
        /// </summary>
        public void OnCrossProcessingTimeout()
        {
            if (!m_bReturnLocalServerProcessing)
            {
                if (!ReturnLocalServer())
                {
                    m_oClientCallBack.OnSessionClose(0, 0);
                }
            }
            else
            {
                m_oClientCallBack.OnSessionClose(0, 0);
            }

        }
        /// <summary>
        /// Opens a link to a randomly chosen address of the zone, returning false while another
        /// connect is under way. Failures that leave no route, no address or no processor, stop the
        /// connect timer; the client's session close is skipped during cross processing because the
        /// cross timeout handles that. A live link to the same zone is kept as is.
        /// </summary>
        private bool _Connect(ushort wZoneID, bool bNeedClearPtc)
        {
            if (m_bConnecting)
            {
                return false;
            }
            string strIP = "";
            ushort wPort = 0;
            // The filter map of addresses this method already attempted is passed in; each attempt
            // is added to it below.
            if (!m_oServerCfgMgr.RandSelectConnectAddress(wZoneID, out strIP, out wPort, m_oMapAddressFilter))
            {
                m_pTimerMgr.KillTimer(m_pConnectTimer);
                if (null == m_pCrossProcessingTimer)
                {
                    m_oClientCallBack.OnSessionClose(0, 0);
                }
                return false;
            }
            if (null == m_pNetServerProcessor)
            {
                m_pTimerMgr.KillTimer(m_pConnectTimer);
                if (null == m_pCrossProcessingTimer)
                {
                    m_oClientCallBack.OnSessionClose(0, 0);
                }
                return false;
            }
            // Already linked to this zone: nothing is closed and sequences and the queue are left
            // alone.
            if (m_dwTcpLinkID != 0 && m_wZoneID == wZoneID)
            {
                return true;
            }
            // Set before the first path that can return early; each later return path clears it
            // again.
            m_bConnecting = true;
            IPAddress dwIP;
            try
            {
                // IPAddress.Parse throws FormatException for a host name, which the catch below
                // turns into a DNS lookup.
                dwIP = IPAddress.Parse(strIP);
            }
            catch (Exception ex)
            {
                IPAddress[] strIpAddress = null;
                try
                {
                    strIpAddress = Dns.GetHostAddresses(strIP);
                }
                catch (Exception)
                {
                    strIpAddress = null;
                }
                // DNS failed or gave nothing: the flag is cleared and false returned without a
                // session-close callback, so an armed connect timer drives the next try.
                if (strIpAddress == null || strIpAddress.Length == 0)
                {
                    m_bConnecting = false;
                    return false;
                }
                // The first address DNS returns is used, whichever family it is.
                dwIP = strIpAddress[0];
            }
            // Closes whatever link is current and resets zone and link ID before the new link is
            // opened.
            _ClearNetState();
            // True for a fresh login from _SessionConnectServer, false for retries from
            // OnConnectTimer, so queued protocols survive retries and are resent by
            // _OnConnectForSendProtocol.
            if (bNeedClearPtc)
            {
                m_oVecWaitProtocol.Clear();
            }
            // Both counters restart for the new link; entries kept in the wait queue keep the
            // sequence numbers they were given.
            m_dwHasRecvMaxProtocolSeq = 0;
            m_dwNextSendProtocolSeq = 1;
            // The timeout comes from m_dwTcpTimeOutSecond (8000) in TCP mode and
            // m_dwUdpTimeOutSecond (3000) otherwise.
            uint dwConnectTimeOutSecond = 0;
            if (CTcpProcessor.m_bUseTcpMode)
            {
                dwConnectTimeOutSecond = m_dwTcpTimeOutSecond;
            }
            else
            {
                dwConnectTimeOutSecond = m_dwUdpTimeOutSecond;
            }
            // With a non-empty key its UTF-8 bytes go to SessionConnect in a COctets together with
            // an extra true flag; otherwise the shorter overload is used.
            if (sm_strEncryptKey.Length > 0)
            {
                COctets pOctets = new COctets();
                byte[] bStr = Encoding.UTF8.GetBytes(sm_strEncryptKey);
                pOctets.PushBack(bStr);
                m_dwTcpLinkID = m_pNetServerProcessor.SessionConnect(0, dwIP, wPort, dwConnectTimeOutSecond, true, true, pOctets);
            }
            else
            {
                m_dwTcpLinkID = m_pNetServerProcessor.SessionConnect(0, dwIP, wPort, dwConnectTimeOutSecond, true,false);
            }
            // Remembered so OnSessionReConnect can match a re-established link to this address.
            m_dwIP = dwIP;
            m_wPort = wPort;
            // The attempted IP is recorded with its port; _OnConnectIpAddressInfo removes it once
            // that link connects, and OnAddressFilterTimer clears the whole map later.
            m_oMapAddressFilter[strIP]= wPort;
            // Armed only when none is pending, with repeat count 1; OnAddressFilterTimer nulls the
            // field, so at most one is outstanding.
            if (null==m_oAddressFilterTimer)
            {
                m_oAddressFilterTimer = new CAddressFilterTimer();
                m_oAddressFilterTimer.m_pCore = this;
                TimerMgr.SetTimer(m_oAddressFilterTimer, "m_oAddressFilterTimer", m_dwAddressFilterTimerInterval, 1);
            }
            // Created with its core pointer but not armed here; OnSessionConnect kills and drops
            // it once the session is up.
            if (null==m_oChangeNetModeTimer)
            {
                m_oChangeNetModeTimer = new CChangeNetModeTimer();
                m_oChangeNetModeTimer.m_pCore = this;
            }
            // A link ID of 0 means SessionConnect failed. On success the zone is adopted and the
            // link is mapped to its address for the connect and close bookkeeping below.
            if (m_dwTcpLinkID > 0)
            {
                m_wZoneID = wZoneID;
                m_oMapAddressInfo[m_dwTcpLinkID] = new CAddressInfo(strIP, wPort);
                m_bConnecting = false;
                return true;
            }
            else
            {
                // The client hears of the failure only when no connect retry is pending and no
                // cross processing is under way; otherwise those timers handle it.
                if (!m_pTimerMgr.HasWait(m_pConnectTimer) && null == m_pCrossProcessingTimer)
                {
                    m_oClientCallBack.OnSessionClose(0, 0);
                }
                m_bConnecting = false;
                return false;
            }
        }
        /// <summary>
        /// 取得经过时间 距离现在。
        /// </summary>
        /// <param name="dwServerTime"></param>
        /// <returns></returns>
        public uint GetRemainTimeByServerTime(uint dwServerTime)
        {
            CSecTime currentSecTime = CSecTime.GetCurTime();
            // Seconds left until dwServerTime, 0 once it has passed so the uint subtraction cannot
            // wrap. Target 1000 at now 940 gives 60; at now 1010 it gives 0.
            if (dwServerTime <= currentSecTime.GetTimeSec())
                return 0;

            uint restTime = dwServerTime - currentSecTime.GetTimeSec();
            return restTime;
        }
        public uint GetRoughCurrentServerTime()
        {
            // The time comes from CSecTime, which OnLoginAccount synchronises with the server's
            // login time and UTC offset.
            CSecTime currTime = CSecTime.GetCurTime();//精度差
            return currTime.GetTimeSec();
        }
        public uint GetRemainTimeToFixedTimeEveryDay(uint hour, uint minute, uint second)
        {
            // Seconds to the next occurrence of hour:minute:second on the rough server clock. At
            // 22:00:00 with a target of 06:00:00, today's 06:00 is earlier, so tomorrow's is used:
            // 8 hours, 28800. A target equal to now gives 0. An hour above 23 makes the DateTime
            // constructor throw ArgumentOutOfRangeException.
            DateTime currentTime = GetRoughCurrentServerDateTime();
            DateTime aimDataTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, (int)hour, (int)minute, (int)second);
            if (aimDataTime < currentTime)
                aimDataTime = aimDataTime.AddDays(1);

            return (uint)(aimDataTime - currentTime).TotalSeconds;
        }

        /// <summary>
        /// 不要用此函数判断过时间，非常不准确。
        /// </summary>
        /// <returns></returns>
        public CSecTime GetRoughCurrentServerSecTime()
        {
            // Wraps the rough seconds value in a new CSecTime.
            CSecTime currTime = new CSecTime();
            uint dwTime = GetRoughCurrentServerTime();
            currTime.SetTime(dwTime);
            return currTime;
        }
        public DateTime GetRoughCurrentServerDateTime()
        {
            uint dwTime = GetRoughCurrentServerTime();
            return CSecTime.ToDateTime(dwTime);
        }
        public DateTime GetDateTime(uint dwTime)
        {
            return CSecTime.ToDateTime(dwTime);
        }
        
        
        /// <summary>
        /// Called once per frame. A tick lower than the previous frame's start is ignored, so
        /// nothing is pumped for that call. Otherwise the frame time is set first so network
        /// callbacks see it, messages are processed, timers run on the new time, and processes get
        /// the elapsed delta: previous 1000 and now 1033 give 33.
        /// </summary>
        public void ProcessMsg(uint dwGameTickCount,bool bOnlyNetMessage)
        {
            uint dwOldFrameBeginTime = FrameBeginTime;
            if (dwGameTickCount < dwOldFrameBeginTime)
            {
                return;
            }
            SetFrameBeginTime(dwGameTickCount);
            m_pNetServerProcessor.ProcessMessage();
            // Timers run after network messages, so a reply handled this frame has already killed
            // the wait-reply timers before timers are checked.
            m_pTimerMgr.Update((ulong)FrameBeginTime);
           
            // ProcessManager is only created by the full-client Init, so it is null on the small
            // client.
            if (ProcessManager != null)
            {
                ProcessManager.Update(FrameBeginTime - dwOldFrameBeginTime);
            }
            // The event processor and dispatcher exist only on the full client, and
            // bOnlyNetMessage skips them for a network-only pump.
            if (!bOnlyNetMessage&&!m_bSmallClient)
            {
                EventHandler.Update();
                MessageDispatcher.Update();
            }
            
        }
        //lua callback function start
        public bool LoadLuaFile(string strFile)
        {
            // The Lua entry points are all forwarded to the client callback, so they need Init to
            // have stored it.
            return m_oClientCallBack.DoLuaFile(strFile);
        }
        public object[] DoLuaString(string strLua)
        {
            return m_oClientCallBack.DoLuaString(strLua);
        }
        public object[] CallLuaFunction(string strFuncName, params object[] oArgs)
        {
            return m_oClientCallBack.CallLuaFunction(strFuncName, oArgs);
        }
        //lua callback function end
        public bool IsLuaFunctionExists(string name)
        {
            return m_oClientCallBack.IsLuaFunctionExists(name);
        }
        /// <summary>
        /// LOG_INF, LOG_DBG and LOG_WRN have empty bodies and drop their text; only LOG_CRI reaches
        /// CLogProcessor.
        /// </summary>
        public void LOG_INF(string strLog)
        {
        }
        public void LOG_DBG(string strLog)
        {
        }
        public void LOG_CRI(string strLog)
        {
            CLogProcessor.Instance().LOG_CRI("{0}", strLog);
        }
        public void LOG_WRN(string strLog)
        {
        }
       
        /// <summary>
        /// Second init phase for chapter, role, item and map tables, in that order. Once it
        /// succeeds m_bIsInit2 makes later calls return true at once; after a failure the flag
        /// stays false and the next call rebuilds from the chapter manager.
        /// </summary>
        private bool Init2()
        {
            if (m_bIsInit2)
            {
                return true;
            }
            m_oChapterMgr = new CChapterMgr(this);
            if (m_oChapterMgr == null || !m_oChapterMgr.Init())
            {
                LOG_CRI("CCore::Init, m_oChapterMgr Init Fail!");
                return false;
            }
            m_poRoleTableMgr = new RoleTable(this);
            if (!m_poRoleTableMgr.Init())
            {
                LOG_CRI("CCore::Init, RoleTable Init Fail!");
                return false;
            }
            // m_oItemTable is built by its field initializer, so only its Init runs here.
            if (m_oItemTable == null || !m_oItemTable.Init(this))
            {
                LOG_CRI("CCore::Init, m_oItemTable Init Fail!");
                return false;
            }
            m_poMapTableMgr = new MapCfgTable(this);
            if (m_poMapTableMgr == null || !m_poMapTableMgr.Init())
            {
                LOG_CRI("CCore::Init, m_poMapTableMgr Init Fail!");
                return false;
            }
            m_bIsInit2 = true;
            return true;
        }
        /// <summary>
        /// An enumerator so the caller can spread loading across steps at each yield return null. A
        /// failure logs through LOG_CRI and ends the enumerator with yield break, which the caller
        /// sees as an ordinary end. The small client only gets the timer manager, network
        /// processor, server config and ack-timer setup; everything inside the !bSmallClient block
        /// is skipped.
        /// </summary>
        public IEnumerator Init(CTableMgr oTableMgr,string strResourceDirPath, ICoreCallBack oClientCallBack, uint dwGameTickCount,bool bSmallClient = false, bool bIsTabFile = true, bool bIsBuildMode = false)
        {
            m_oTableMgr = oTableMgr;
            // With no callback nothing else is created; only the table manager has been stored.
            if (oClientCallBack==null)
            {
                LOG_CRI("CCore::Init, null == oClientCallBack!");
                yield break;
            }
            // Calls the static LearnedSkill.SetFirstInit before any manager is built.
            _SetFirstInit();
            m_pShenDiaoProcessor = new ShenDiaoProcessor(this);
            m_pPtcWaitReplyTimer = new CCorePtcWaitReplyTimer(this);
            m_pLongPtcWaitReplyTimer = new CCoreLongPtcWaitReplyTimer(this);
            m_bSmallClient = bSmallClient;
            m_pTimerMgr = new CTimerMgr();
            // The timer manager starts from the current game tick, which ProcessMsg later feeds to
            // Update.
            m_pTimerMgr.Init((ulong)dwGameTickCount);
            m_pNetServerProcessor = NetServer.CreateNetServerProcessor();
            // The timer manager must exist first because the processor is given it, along with
            // this object as callback, a protocol config, a fresh octets stream and a string
            // builder.
            m_pNetServerProcessor.Init(this, new CProtocolCfgMgr(), m_pTimerMgr, new COctetsStream(), new CStringBuilder(), bSmallClient);
            // IPAddress.None until the first _Connect records a real address.
            m_dwIP = IPAddress.None;
            m_wPort = 0;
            m_strResourceDirPath = strResourceDirPath;
            m_oClientCallBack = oClientCallBack;
            m_dwTcpLinkID = 0;
            // The path is plain string concatenation, so the resource directory must end with a
            // separator: "res/" gives "res/Tables/serverlist.xml".
            if (!m_oServerCfgMgr.Init(this, strResourceDirPath + "Tables/serverlist.xml"))
            {
                LOG_CRI("CCore::Init, m_oServerCfgMgr Fail!");
                yield break;
            }
            // The ack timer gets its core pointer in every mode, so direct OnTimer calls from the
            // send methods work even on the small client where it is never armed.
            m_oAckSendDataTimer.m_pCore = this;
            if (!bSmallClient)
            {
                m_oLuaMgr = new LuaMgr();
                // Build mode constructs LuaMgr but skips its Init.
                if (!bIsBuildMode && !m_oLuaMgr.Init(this, oTableMgr.m_strTableFileNameSuffix, bIsTabFile))
                {
                    LOG_CRI("Core::Init, m_oLuaMgr Init Fail!");
                    yield break;
                }
                // Repeating ack check every m_dwAckSendDataTimerInterval (150000) with repeat
                // count uint.MaxValue.
                m_pTimerMgr.SetTimer(m_oAckSendDataTimer, "m_oAckSendDataTimer", m_dwAckSendDataTimerInterval, uint.MaxValue);
                m_oRelationProcessor.Init(this, null);
                // The client callback doubles as the AI file reader; all AI types are registered
                // before the controller loads Tables/ai/ailist.txt.
                m_pAiController = AI.CreateAiController();
                m_pAiController.SetFileReader(oClientCallBack);
                if (!CAiRegisterMgr.RegisterAllAi(m_pAiController))
                {
                    LOG_CRI("CCore::Init, AiController _Register All Ai Fail!");
                    yield break;
                }

                if (!m_pAiController.Init(strResourceDirPath + "Tables/ai/ailist.txt", m_pTimerMgr, oClientCallBack,this))
                {
                    LOG_CRI("CCore::Init, AiController Init Fail!");
                    yield break;
                }
                // Each yield return null ends one step of loading.
                yield return null;

                m_oGmProcessor = new CGmProcessor();
                if (!m_oGmProcessor.Init())
                {
                    LOG_CRI("CCore::Init, GmProcessor Init Fail!");
                    yield break;
                }

                m_oEventProcessor = new CEventProcessor(this);
                m_oPathMgr = new CPathmgr();
                // No scene until OnEnterScene builds one.
                m_poScene = null;
                if (!m_oRewardStarConditionMgr.Init(this))
                {
                    LOG_CRI("CCore::Init, RewardStarConditionMgr Init Fail!");
                    yield break;
                }
                m_oRelationMgr = new CRelationMgr(this);
                if (!m_oRelationMgr.Init())
                {
                    LOG_CRI("CCore::Init, m_oRelationMgr Init Fail!");
                    yield break;
                }

                CoolDownManager = new CoolDownManager();
                if (!CoolDownManager.Init())
                {
                    LOG_CRI("CCore::Init, CoolDownManager Init Fail!");
                    yield break;
                }
                yield return null;

                m_poAttributeGrowMgr = new AttributeGrowMgr(this);
                if (!m_poAttributeGrowMgr.Init())
                {
                    LOG_CRI("CCore::Init, m_poAttributeGrowMgr Init Fail!");
                    yield break;
                }

                processManager = new ProcessManager();
                m_pAiConditionMgr = new CAiConditionMgr(this);
                if (!m_pAiConditionMgr.Init())
                {
                    LOG_CRI("CCore::Init, m_pAiConditionMgr Init Fail!");
                    yield break;
                }
                m_pAiEffectMgr = new CAiEffectMgr(this);
                if (!m_pAiEffectMgr.Init())
                {
                    LOG_CRI("CCore::Init, m_pAiEffectMgr Init Fail!");
                    yield break;
                }
                m_pAiCfgMgr = new CAiCfgMgr(this);
                yield return null;
                m_oKungfuMgr = new KungfuMgr(this);

                MessageDispatcher = new Dispatcher();
                // Paired with CUnit.EndRemoveHandle in UnInit.
                CUnit.StartAddHandler();

                m_pChatProcessor = new ChatProcessor(this);
                if (!m_pChatProcessor.Init())
                {
                    LOG_CRI("CCore::Init, m_pChatProcessor Init Fail!");
                    yield break;
                }

                m_pFriendProcessor = new FriendProcessor(this);
                if (!m_pFriendProcessor.Init())
                {
                    LOG_CRI("CCore::Init, m_pFriendProcessor Init Fail!");
                    yield break;
                }
                yield return null;

                m_pFriendshipProcessor = new FriendshipProcessor(this);
                if (!m_pFriendshipProcessor.Init())
                {
                    LOG_CRI("CCore::Init, m_pFriendshipProcessor Init Fail!");
                    yield break;
                }
                yield return null;

                m_pGuildProcessor = new GuildProcessor(this);
                if (!m_pGuildProcessor.Init())
                {
                    LOG_CRI("CCore::Init, m_pGuildProcessor Init Fail!");
                    yield break;
                }
                yield return null;

                m_pGuardProcessor = new GuardProcessor(this);
                if (!m_pGuardProcessor.Init())
                {
                    LOG_CRI("CCore::Init, m_pGuardProcessor Init Fail!");
                    yield break;
                }
                yield return null;

                // SkillManager and BuffManager take the Tables directory; most tables below take a
                // full file path.
                m_oSkillManager = new SkillManager(this);
                if (m_oSkillManager == null || !m_oSkillManager.Init(strResourceDirPath + "Tables/"))
                {
                    LOG_CRI("CCore::Init, m_oSkillManager Init Fail!");
                    yield break;
                }
                yield return null;

                BuffManager = new BuffManager(this);
                if (BuffManager == null || !BuffManager.Init(strResourceDirPath + "Tables/"))
                {
                    LOG_CRI("CCore::Init, BuffManager Init Fail!");
                    yield break;
                }
                FightingGradeMgr = new FightingGradeMgr(this);
                if (FightingGradeMgr == null || !FightingGradeMgr.Init(strResourceDirPath + "Tables/FightingGradeScript.txt"))
                {
                    LOG_CRI("CCore::Init, FightingGradeMgr Init Fail!");
                    yield break;
                }
                m_pDianJinProcessor = new DianJinProcessor(this);
                // Its UnInit is called from UnInit, which checks for null because the small client
                // never creates it.
                m_pPlayerAiTimer = new CPlayerAiTimer(this);
                m_pPlayerAiTimer.Init();
                m_pTianTiProcessor = new CTianTiProcessor(this);
                m_pPK3V3Processor = new CPK3V3Processor(this);
                m_pPK2V2Processor = new CPK2V2Processor(this);
                online1v1Processor.InitOnlineProcessor();
                m_pCampaignWarProcessor = new CampaignWarProcessor(this);
                newMeridianTable = new NewMeridianTable(this);
                if (newMeridianTable == null || !newMeridianTable.Init())
                {
                    LOG_CRI("CCore::Init, NewMeridianTable Init Fail!");
                    yield break;
                }
                newCollateralsTable = new NewCollateralsTable(this);
                if (newCollateralsTable == null || !newCollateralsTable.Init())
                {
                    LOG_CRI("CCore::Init, NewCollateralsTable Init Fail!");
                    yield break;
                }
                newEnchantTable = new NewEnchantTable(this);
                if (newEnchantTable == null || !newEnchantTable.Init())
                {
                    LOG_CRI("CCore::Init, NewEnchantTable Init Fail!");
                    yield break;
                }
                qingyuanBeRestrictedTable = new QingyuanBeRestrictedTable(this);
                if (qingyuanBeRestrictedTable == null || !qingyuanBeRestrictedTable.Init())
                {
                    LOG_CRI("CCore::Init, QingyuanBeRestrictedTable Init Fail!");
                    yield break;
                }
                AttributePackage = new AttributePackage();
                if (AttributePackage == null || !AttributePackage.Init(strResourceDirPath + "Tables/item/AttributePackage.txt"))
                {
                    LOG_CRI("CCore::Init, AttributePackage Init Fail!");
                    yield break;
                }
                WeaponAttrTable = new WeaponAttrTable();
                if (WeaponAttrTable == null || !WeaponAttrTable.Init(strResourceDirPath + "Tables/item/WeaponAttr.txt"))
                {
                    LOG_CRI("CCore::Init, WeaponAttrTable Init Fail!");
                    yield break;
                }
                // The weapon and fashion compound tables use EContinuousStar.Yes, the weapon
                // break-through table EContinuousStar.No; all three share the StarCompoundTable
                // type.
                WeaponCompoundTable = new StarCompoundTable(StarCompoundTable.EContinuousStar.Yes);
                if (WeaponCompoundTable == null || !WeaponCompoundTable.Init(strResourceDirPath + "Tables/item/WeaponCompound.txt"))
                {
                    LOG_CRI("CCore::Init, WeaponCompoundTable Init Fail!");
                    yield break;
                }
                WeaponBreakThroughTable = new StarCompoundTable(StarCompoundTable.EContinuousStar.No);
                if (WeaponBreakThroughTable == null || !WeaponBreakThroughTable.Init(strResourceDirPath + "Tables/item/WeaponBreakThrough.txt"))
                {
                    LOG_CRI("CCore::Init, WeaponBreakThroughTable Init Fail!");
                    yield break;
                }
                FashionCompoundTable = new StarCompoundTable(StarCompoundTable.EContinuousStar.Yes);
                if (FashionCompoundTable == null || !FashionCompoundTable.Init(strResourceDirPath + "Tables/item/FashionCompound.txt"))
                {
                    LOG_CRI("CCore::Init, FashionCompoundTable Init Fail!");
                    yield break;
                }
                VipGrowthTable = new VipGrowthTable();
                if (VipGrowthTable == null || !VipGrowthTable.Init(strResourceDirPath + "Tables/vipgrowth.txt"))
                {
                    LOG_CRI("CCore::Init, VipGrowthTable Init Fail!");
                    yield break;
                }
                VipShenGrowthTable = new VipGrowthTable();
                if (VipShenGrowthTable == null || !VipShenGrowthTable.Init(strResourceDirPath + "Tables/vipshengrowth.txt"))
                {
                    LOG_CRI("CCore::Init, VipShenGrowthTable Init Fail!");
                    yield break;
                }
                FriendshipEffectTable = new CFriendshipEffectTable();
                if (FriendshipEffectTable == null || !FriendshipEffectTable.Init(strResourceDirPath + "Tables/FriendshipEffect.txt"))
                {
                    LOG_CRI("CCore::Init, FriendshipEffectTable Init Fail!");
                    yield break;
                }
                this.AcupointLevelTable = new AcupointLevelTable();
                if (AcupointLevelTable == null || !AcupointLevelTable.Init(strResourceDirPath + "Tables/AcupointLevel.txt"))
                {
                    LOG_CRI("CCore::Init, AcupointLevelTable Init Fail!");
                    yield break;
                }
                this.GemstoneAttrLevelTable = new GemstoneAttrLevelTable();
                if (GemstoneAttrLevelTable == null || !GemstoneAttrLevelTable.Init(strResourceDirPath + "Tables/item/GemstoneAttrLevel.txt"))
                {
                    LOG_CRI("CCore::Init, GemstoneAttrLevelTable Init Fail!");
                    yield break;
                }
                GemstoneSuitTable = new GemstoneSuitTable();
                if (GemstoneSuitTable == null || !GemstoneSuitTable.Init(strResourceDirPath + "Tables/item/GemstoneSuit.txt"))
                {
                    LOG_CRI("CCore::Init, GemstoneSuitTable Init Fail!");
                    yield break;
                }

                // Chapter, role, item and map tables load last, after every manager above.
                Init2();
            }
            // Reached by both the small and the full client.
            yield return null;
        }
        void _SetFirstInit()
        {
            LearnedSkill.SetFirstInit();
        }
        /// <summary>
        /// Closes the session and the link for the current ID, then marks zone ushort.MaxValue and
        /// link 0 so the send methods report a closed session until the next connect.
        /// </summary>
        private void _ClearNetState()
        {
            m_pNetServerProcessor.SessionCloseByTcpLinkID(m_dwTcpLinkID);
            m_pNetServerProcessor.Close(m_dwTcpLinkID);
            m_wZoneID = ushort.MaxValue;
            m_dwTcpLinkID = 0;
        }
        /// <summary>
        /// Transport-level close. The reply timers stop first. Session ID 0 means no session was
        /// set up, so nothing else happens and no reconnect is asked for. Otherwise the link's
        /// address mapping is dropped; only the current link asks the processor to reconnect,
        /// clears the link ID and notifies the client.
        /// </summary>
        public void OnClose(uint dwTcpLinkID, ulong qwSessionID, out bool bNeedReConnect)
        {
            TimerMgr.KillTimer(m_pPtcWaitReplyTimer);
            TimerMgr.KillTimer(m_pLongPtcWaitReplyTimer);
            bNeedReConnect = false;
            if (0 == qwSessionID)
            {
                return;
            }
            _OnCloseIpAddressInfo(dwTcpLinkID);
            if (m_dwTcpLinkID == dwTcpLinkID)
            {
                bNeedReConnect = true;
                m_dwTcpLinkID = 0;
                m_oClientCallBack.OnClose(dwTcpLinkID, qwSessionID);
            }
        }
        /// <summary>
        /// Highest contiguous sequence received on the current link; any other link gets 0.
        /// </summary>
        public uint GetPtcRecvSeq(uint dwTcpLinkID)
        {
            if (m_dwTcpLinkID == dwTcpLinkID)
            {
                return m_dwHasRecvMaxProtocolSeq;
            }
            return 0;
        }

        /// <summary>
        /// Transport reconnect with the server's received sequence. For the current link the queue
        /// is trimmed up to dwPtcSeq before the rest is resent, so acknowledged entries are not
        /// sent twice; then connect retries stop and the client is told.
        /// </summary>
        public void OnConnect(uint dwTcpLinkID, ulong qwSessionID, uint dwPtcSeq)
        {
            _OnConnectIpAddressInfo(dwTcpLinkID);
            if (m_dwTcpLinkID == dwTcpLinkID)
            {
                OnProcessPtcAckRecvSeq(dwTcpLinkID, dwPtcSeq);
                _OnConnectForSendProtocol();
                TimerMgr.KillTimer(m_pConnectTimer);
                m_oClientCallBack.OnConnect(dwTcpLinkID, qwSessionID);
            }
        }
        /// <summary>
        /// Session close. Reply timers stop and the address mapping is dropped; the rest only runs
        /// for the current link, which includes the (0, 0) calls from the send methods while the
        /// link ID is 0. The scene is left locally with a callback. With no connect retry pending,
        /// a cross session falls back to ReturnLocalServer and any other closes for good.
        /// </summary>
        public void OnSessionClose(uint dwTcpLinkID, ulong qwSessionID)
        {
            TimerMgr.KillTimer(m_pLongPtcWaitReplyTimer);
            TimerMgr.KillTimer(m_pPtcWaitReplyTimer);
            _OnCloseIpAddressInfo(dwTcpLinkID);
            if (m_dwTcpLinkID == dwTcpLinkID)
            {
                m_dwTcpLinkID = 0;
                TimerMgr.KillTimer(m_oCloseSessionTimer);
                if (Scene != null && m_oAccount != null)
                {
                    OnLeaveScene(Scene.SceneID, Scene.MapID, m_oAccount.GetAccountID(),false, true);
                }
                // No connect retries left: the close is final for this zone.
                if (!TimerMgr.HasWait(m_pConnectTimer))
                {
                    _ClearNetState();
                    if (m_bIsCross)
                    {
                        ReturnLocalServer();
                    }
                    else
                    {
                        _CancelCrossProcessing();
                        m_oClientCallBack.OnSessionClose(dwTcpLinkID, qwSessionID);
                    }

                }
                else
                {
                    // Retries remain and no connect is running: the connect timer's handler runs
                    // now instead of waiting, then the timer is re-armed with one fewer repeat (5
                    // remaining becomes 4) or killed when one or none is left.
                    if (!m_bConnecting)
                    {
                        m_pConnectTimer.OnTimer();
                        if (TimerMgr.HasWait(m_pConnectTimer) && m_pConnectTimer.GetRemainCount() > 1)
                        {
                            TimerMgr.SetTimer(m_pConnectTimer, "ConnectTimer", m_dwConnectTimeOutSecond, m_pConnectTimer.GetRemainCount() - 1);
                        }
                        else
                        {
                            TimerMgr.KillTimer(m_pConnectTimer);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Session-level connect on the current link. The change-net-mode timer is stopped and
        /// dropped, the queue is resent and connect retries stop. The client only hears of it
        /// outside cross processing and a return home; those transitions end in OnEnterScene.
        /// </summary>
        public void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID)
        {
            _OnConnectIpAddressInfo(dwTcpLinkID);
            if (m_dwTcpLinkID == dwTcpLinkID)
            {
                if (m_oChangeNetModeTimer!=null)
                {
                    TimerMgr.KillTimer(m_oChangeNetModeTimer);
                    m_oChangeNetModeTimer = null;
                }
                _OnConnectForSendProtocol();
                TimerMgr.KillTimer(m_pConnectTimer);
                if (!IsCrossProcessing() && !m_bReturnLocalServerProcessing)
                {
                    m_oClientCallBack.OnSessionConnect(dwTcpLinkID, qwSessionID);
                }
            }
        }
        /// <summary>
        /// Adopts the new link ID only when it reaches the same IP and port as the last _Connect.
        /// </summary>
        public void OnSessionReConnect(uint dwTcpLinkID, IPAddress dwIP, ushort wPort)
        {
            if (m_dwIP == dwIP && m_wPort == wPort)
            {
                m_dwTcpLinkID = dwTcpLinkID;
            }
        }
        /// <summary>
        /// Once a link connects, its address leaves the filter, but only if the filter still holds
        /// the same port for that IP, so a working address can be picked again. The link-to-address
        /// mapping itself stays until the link closes.
        /// </summary>
        void _OnConnectIpAddressInfo(uint dwTcpLinkID)
        {
            if (m_oMapAddressInfo.ContainsKey(dwTcpLinkID))
            {
                CAddressInfo oAddressInfo = m_oMapAddressInfo[dwTcpLinkID];
                if (m_oMapAddressFilter.ContainsKey(oAddressInfo.m_strIP) && m_oMapAddressFilter[oAddressInfo.m_strIP] == oAddressInfo.m_wPort)
                {
                    m_oMapAddressFilter.Remove(oAddressInfo.m_strIP);
                }
            }
        }
        /// <summary>
        /// Removing a link ID that is not in the map does nothing.
        /// </summary>
        void _OnCloseIpAddressInfo(uint dwTcpLinkID) 
        {
            m_oMapAddressInfo.Remove(dwTcpLinkID);
        }



        /// <summary>
        /// The link was opened only to fetch the account list, so it is closed after the timeout is
        /// stopped and the list is kept.
        /// </summary>
        public void OnReplyAccountBriefInfoList(List<AccountBriefInfo> oVecAccountBriefInfo)
        {
            m_pTimerMgr.KillTimer(m_pReqAccountBriefInfoListTimer);
            m_oVecAccountBriefInfo = oVecAccountBriefInfo;
            _ClearNetState();
            m_oClientCallBack.OnReplyAccountBriefInfoList(oVecAccountBriefInfo);
        }
        /// <summary>
        /// Opens a fresh link with the queue cleared and sends a login with the get-all-accounts
        /// flag. The one-shot timeout (m_dwReqAccountBriefInfoListTimerInterval, 10000) is armed
        /// only after a successful send; on failure false returns with no timeout armed.
        /// </summary>
        public bool ReqAccountBriefInfoList(ushort wZoneID, string strUserIdentity, string strToken, string strPlatform, string strMac, ushort wOs)
        {
            if (!_SessionConnectServer(wZoneID))
            {
                return false;
            }
            PtcC2RReq_Login oPtc = new PtcC2RReq_Login();
            oPtc.m_oLoginArg.m_strUserIdentity = strUserIdentity;
            oPtc.m_oLoginArg.m_strToken = strToken;
            oPtc.m_oLoginArg.m_bIsLoginForGetAllAccount = true;
            oPtc.m_oLoginArg.m_strMac = strMac;
            oPtc.m_oLoginArg.m_strPlatform = strPlatform;
            oPtc.m_oLoginArg.m_wOs = wOs;
            if (!SendProtocol(oPtc))
            {
                return false;
            }
            m_pReqAccountBriefInfoListTimer.m_pCore = this;
            m_pTimerMgr.SetTimer(m_pReqAccountBriefInfoListTimer, "m_pReqAccountBriefInfoListTimer", m_dwReqAccountBriefInfoListTimerInterval, 1);
            return true;
        }

        /// <summary>
        /// CoolDownManager and m_pPlayerAiTimer are checked for null because the small client
        /// never creates them.
        /// </summary>
        public void UnInit()
        {
            if (CoolDownManager != null)
            {
                CoolDownManager.UnInit();
            }
            if (m_pPlayerAiTimer != null)
            {
                m_pPlayerAiTimer.UnInit();
            }
            // Undoes CUnit.StartAddHandler from Init.
            CUnit.EndRemoveHandle();
            if (null != m_pNetServerProcessor)
            {
                // The processor is shut down and dropped, then the timer manager, callback and
                // close-session timer are released.
                m_pNetServerProcessor.UnInit();
                m_pNetServerProcessor = null;
            }
            if (m_pTimerMgr != null)
            {
                m_pTimerMgr = null;
            }
            m_oClientCallBack = null;
            m_oCloseSessionTimer = null;
        }

        /// <summary>
        /// Synchronous HTTP GET through WebRequest that blocks the caller and returns the whole
        /// response body; request and read exceptions pass to the caller.
        /// </summary>
        public string GetConnetAddress(string httpAddress)
        {
            using (Stream stream = WebRequest.Create(httpAddress).GetResponse().GetResponseStream())
            {
                using (TextReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }


        /// <summary>
        /// Start of a fresh connect. Zone 0 skips the server-config check; any other zone must be
        /// configured. The connect timer (m_dwConnectTimeOutSecond 10000, m_dwReConnectServerCount
        /// 10 repeats) is armed before _Connect, so a failed first attempt leaves the close
        /// decision to the retries. The failure count, default transport mode and filter are reset,
        /// and the queue is cleared.
        /// </summary>
        private bool _SessionConnectServer(ushort wZoneID)
        {
            TimerMgr.KillTimer(m_pConnectTimer); 
            if (wZoneID != 0 && m_oServerCfgMgr.GetServerCfg(wZoneID)==null)
            {
                return false;
            }
            m_pConnectTimer.m_pCore = this;
            m_pConnectTimer.m_wZoneID = wZoneID;
            TimerMgr.SetTimer(m_pConnectTimer, "ConnectTimer", m_dwConnectTimeOutSecond, m_dwReConnectServerCount);
            m_dwCurUdpConnectServerFailCount = 0;
            CTcpProcessor.m_bUseTcpMode = m_bDefaultUseTcpMode;
            m_oMapAddressFilter.Clear();
            if (!_Connect(wZoneID, true))
            {
                return false;
            }
            return true;
        }
       
        public TxtTabFile CreateTxtTabFile(bool bColTitle = false)
        {
            return new TxtTabFile(bColTitle);
        }

        /// <summary>
        /// Writes the stream's Size() bytes, replacing any existing file (FileMode.Create). It
        /// returns true whenever it returns; stream exceptions pass to the caller.
        /// </summary>
        public bool WriteFileStream(COctetsStream os, string strFileName)
        {
            FileStream outStream = new FileStream(strFileName, FileMode.Create, FileAccess.Write);
            outStream.Write(os.Data(), 0, (int)os.Size());
            outStream.Flush();
            outStream.Close();
            return true;
        }

        /// <summary>
        /// Transport-level close of the current link; false when there is no processor or link.
        /// </summary>
        public bool Close()
        {
            if (null == m_pNetServerProcessor)
            {
                return false;
            }
            if (0 == m_dwTcpLinkID)
            {
                return false;
            }
            return m_pNetServerProcessor.Close(m_dwTcpLinkID);
        }
        /// <summary>
        /// Graceful close. Online time is synced first, the link is recorded in the close-session
        /// timer and the processor is asked to close the session. Only when that succeeds is the
        /// one-shot timer (m_dwCloseSessionTimerInterval, 3000) armed; OnSessionClose kills it when
        /// the close arrives for this link.
        /// </summary>
        public bool CloseSession()
        {
            if (null == m_pNetServerProcessor)
            {
                return false;
            }
            if (0 == m_dwTcpLinkID)
            {
                return false;
            }
            if (Account != null && Account.OnlineRewards != null)
            {
                Account.OnlineRewards.SyncOnlineTime();
            }
            m_oCloseSessionTimer.m_dwTcpLinkID = m_dwTcpLinkID;
            m_oCloseSessionTimer.m_pCore = this;
            if (!m_pNetServerProcessor.SessionCloseByTcpLinkID(m_dwTcpLinkID))
            {
                return false;
            }
            TimerMgr.SetTimer(m_oCloseSessionTimer, "m_oCloseSessionTimer", m_dwCloseSessionTimerInterval, 1);
            return true;
        }


        /// <summary>
        /// Resends every queued entry in queue order with its stored sequence and, for RPCs, its
        /// stored handle. Each entry picks one of four calls: protocol object, raw protocol stream,
        /// RPC object or Lua RPC stream. The ack timer handler then runs, which asks for the
        /// server's receive sequence once 150 or more entries are waiting. Nothing is sent while
        /// the link ID is 0.
        /// </summary>
        void _OnConnectForSendProtocol()
        {
            if (0 == m_dwTcpLinkID)
            {
                return;
            }
            foreach (CWaitProtocol oWaitPtcData in m_oVecWaitProtocol)
            {

                if (oWaitPtcData.m_bPtc)
                {
                    if (null != oWaitPtcData.m_pData)
                    {
                        m_pNetServerProcessor.Send(m_dwTcpLinkID, (CProtocol)oWaitPtcData.m_pData, oWaitPtcData.m_dwPtcSeq, true);
                    }
                    else
                    {
                        m_pNetServerProcessor.Send(m_dwTcpLinkID, oWaitPtcData.m_dwProtocolID, oWaitPtcData.m_oOctetsStream, oWaitPtcData.m_dwPtcSeq, true);
                    }
                }
                else
                {
                    if (null != oWaitPtcData.m_pData)
                    {
                        m_pNetServerProcessor.CallRpc(m_dwTcpLinkID, oWaitPtcData.m_dwProtocolID, oWaitPtcData.m_pData, oWaitPtcData.m_dwPtcSeq, oWaitPtcData.m_dwRpcHandle, true);
                    }
                    else
                    {
                        m_pNetServerProcessor.CallLuaRpc(m_dwTcpLinkID, oWaitPtcData.m_dwProtocolID, oWaitPtcData.m_dwRpcTimeOut,oWaitPtcData.m_strRpcName , oWaitPtcData.m_oOctetsStream, oWaitPtcData.m_dwPtcSeq, oWaitPtcData.m_dwRpcHandle, true);
                    }
                }
            }
            m_oAckSendDataTimer.OnTimer();
        }
        /// <summary>
        /// Same checks, handlers and reply timers as SendProtocol, but the protocol goes out with
        /// sequence 0 and is not added to the wait queue, so a reconnect does not resend it.
        /// </summary>
        public bool SendProtocolNotWait(CProtocol pProtocol)
        {
            if (null == m_pNetServerProcessor)
            {
                // A missing processor or a zone of ushort.MaxValue, the state set by the
                // constructor and by _ClearNetState, is reported through OnSessionClose(0, 0).
                OnSessionClose(0, 0);
                return false;
            }
            if (ushort.MaxValue == m_wZoneID)
            {
                OnSessionClose(0, 0);
                return false;
            }
            if (null == pProtocol)
            {
                return false;
            }
            // send before handler
            List<SendProtocolHandlerDelegate> m_arrayBeforeHandler = GetBeforeSendProtocolHandlerDelegate(pProtocol.GetProtocolID());
            if (m_arrayBeforeHandler != null)
            {
                int i;
                for (i = 0; i < m_arrayBeforeHandler.Count; i++)
                {
                    m_arrayBeforeHandler[i](pProtocol.GetProtocolID(),pProtocol);
                }
            }

            // Each reply timer is armed only when it is not already waiting, so both measure from
            // the oldest unanswered send; OnRecvPtc kills them.
            if (!m_pLongPtcWaitReplyTimer.HasWait())
            {
                TimerMgr.SetTimer(m_pLongPtcWaitReplyTimer, "m_pLongCorePtcWaitReplyTimer", m_dwLongPtcWaitReplyTimerInterval, 1);
            }
            if (!m_pPtcWaitReplyTimer.HasWait())
            {
                TimerMgr.SetTimer(m_pPtcWaitReplyTimer, "m_pPtcWaitReplyTimer", m_pNetServerProcessor.GetPtcWaitReplyTime(), 1);
            }
            uint dwPtcSeq = 0;
            m_pNetServerProcessor.Send(m_dwTcpLinkID, pProtocol, dwPtcSeq, true);
            // This reads the size of the queue the sequenced senders maintain; the ack request
            // fires when that size is a non-zero multiple of m_dwSendReqPtcRecvCount.
            if (m_oVecWaitProtocol.Count % m_dwSendReqPtcRecvCount == 0 && m_oVecWaitProtocol.Count > 0)
            {
                m_oAckSendDataTimer.OnTimer();
            }

            // send after handler
            m_arrayBeforeHandler = GetAfterSendProtocolHandlerDelegate(pProtocol.GetProtocolID());
            if (m_arrayBeforeHandler != null)
            {
                int i;
                for (i = 0; i < m_arrayBeforeHandler.Count; i++)
                {
                    m_arrayBeforeHandler[i](pProtocol.GetProtocolID(), pProtocol);
                }
            }
            return true;
        }

        /// <summary>
        /// Main send path: check, run before handlers, arm reply timers, sequence and queue a copy,
        /// send, maybe ask for an ack, run after handlers. True only means the processor was handed
        /// the protocol, not that the server received it.
        /// </summary>
        public bool SendProtocol(CProtocol pProtocol,bool bNoWait = false)
        {
            if (null == m_pNetServerProcessor)
            {
                OnSessionClose(0, 0);
                return false;
            }
            if (ushort.MaxValue == m_wZoneID)
            {
                OnSessionClose(0, 0);
                return false;
            }
            if (null == pProtocol)
            {
                return false;
            }

            // send before handler
            List<SendProtocolHandlerDelegate> m_arrayBeforeHandler = GetBeforeSendProtocolHandlerDelegate(pProtocol.GetProtocolID());
            if (m_arrayBeforeHandler != null)
            {
                int i;
                for (i = 0; i < m_arrayBeforeHandler.Count; i++)
                {
                    m_arrayBeforeHandler[i](pProtocol.GetProtocolID(),pProtocol);
                }
            }

            if (!m_pLongPtcWaitReplyTimer.HasWait())
            {
                TimerMgr.SetTimer(m_pLongPtcWaitReplyTimer, "m_pLongCorePtcWaitReplyTimer", m_dwLongPtcWaitReplyTimerInterval, 1);
            }
            if (!m_pPtcWaitReplyTimer.HasWait())
            {
                TimerMgr.SetTimer(m_pPtcWaitReplyTimer, "m_pPtcWaitReplyTimer", m_pNetServerProcessor.GetPtcWaitReplyTime(), 1);
            }
            uint dwPtcSeq = 0;
            // Non-system protocols are queued for resend. bNoWait true also queues a system
            // protocol; other system protocols go out with sequence 0 and are not queued.
            if (!m_pNetServerProcessor.GetProtocolInfoMgr().IsSystemProtocol(pProtocol.GetProtocolID()) || bNoWait)
            {
                CWaitProtocol oWaitProtocol = new CWaitProtocol();
                oWaitProtocol.m_dwPtcSeq = m_dwNextSendProtocolSeq;
                dwPtcSeq = m_dwNextSendProtocolSeq;
                m_dwNextSendProtocolSeq++;
                oWaitProtocol.m_dwProtocolID = pProtocol.GetProtocolID();
                // The queue keeps pProtocol.Clone() rather than the caller's object.
                oWaitProtocol.m_pData = pProtocol.Clone();
                oWaitProtocol.m_bPtc = true;
                m_oVecWaitProtocol.AddLast(oWaitProtocol);
            }
            m_pNetServerProcessor.Send(m_dwTcpLinkID, pProtocol, dwPtcSeq, true);
            // When the queue holds 150, 300, 450... entries the ack request goes out; 151 does not
            // trigger it, and an empty queue never does.
            if (m_oVecWaitProtocol.Count % m_dwSendReqPtcRecvCount == 0 && m_oVecWaitProtocol.Count > 0)
            {
                m_oAckSendDataTimer.OnTimer();
            }

            // send after handler
            m_arrayBeforeHandler = GetAfterSendProtocolHandlerDelegate(pProtocol.GetProtocolID());
            if (m_arrayBeforeHandler != null)
            {
                int i;
                for (i = 0; i < m_arrayBeforeHandler.Count; i++)
                {
                    m_arrayBeforeHandler[i](pProtocol.GetProtocolID(), pProtocol);
                }
            }
            return true;
        }
        /// <summary>
        /// Sends an already serialised body. No before or after handlers run here. A queued entry
        /// gets its own new COctetsStream filled by Assign from the caller's data and size, with
        /// m_pData null so a resend takes the stream path.
        /// </summary>
        public bool SendProtocolByStream(uint dwPtcID, COctetsStream roOctetsStream,bool bNoWait = false)
        {
            if (null == m_pNetServerProcessor)
            {
                OnSessionClose(0, 0);
                return false;
            }
            if (ushort.MaxValue == m_wZoneID)
            {
                OnSessionClose(0, 0);
                return false;
            }
            if (null == roOctetsStream)
            {
                return false;
            }
            if (!m_pLongPtcWaitReplyTimer.HasWait())
            {
                TimerMgr.SetTimer(m_pLongPtcWaitReplyTimer, "m_pLongCorePtcWaitReplyTimer", m_dwLongPtcWaitReplyTimerInterval, 1);
            }
            if (!m_pPtcWaitReplyTimer.HasWait())
            {
                TimerMgr.SetTimer(m_pPtcWaitReplyTimer, "m_pPtcWaitReplyTimer", m_pNetServerProcessor.GetPtcWaitReplyTime(), 1);
            }
            uint dwPtcSeq = 0;
            if (!m_pNetServerProcessor.GetProtocolInfoMgr().IsSystemProtocol(dwPtcID) || bNoWait)
            {
                CWaitProtocol oWaitProtocol = new CWaitProtocol();

                oWaitProtocol.m_dwPtcSeq = m_dwNextSendProtocolSeq;
                dwPtcSeq = m_dwNextSendProtocolSeq;
                m_dwNextSendProtocolSeq++;
                oWaitProtocol.m_dwProtocolID = dwPtcID;
                oWaitProtocol.m_pData = null;
                oWaitProtocol.m_oOctetsStream = new COctetsStream();
                oWaitProtocol.m_oOctetsStream.Assign(roOctetsStream.Data(), roOctetsStream.Size());
                oWaitProtocol.m_bPtc = true;
                m_oVecWaitProtocol.AddLast(oWaitProtocol);
            }
            m_pNetServerProcessor.Send(m_dwTcpLinkID, dwPtcID, roOctetsStream, dwPtcSeq, true);
            if (m_oVecWaitProtocol.Count % m_dwSendReqPtcRecvCount == 0 && m_oVecWaitProtocol.Count > 0)
            {
                m_oAckSendDataTimer.OnTimer();
            }
            return true;
        }

        /// <summary>
        /// RPC version of SendProtocol. The queued entry holds pArg.Clone() with m_bPtc false. The
        /// first call passes handle 0; the handle the processor returns is stored afterwards, so a
        /// reconnect resend reuses it. Handlers receive the argument object instead of a protocol.
        /// </summary>
        public bool CallRpc(uint dwRpcType, CData pArg , bool bNoWait = false)
        {
            if (null == m_pNetServerProcessor)
            {
                OnSessionClose(0, 0);
                return false;
            }
            if (ushort.MaxValue == m_wZoneID)
            {
                OnSessionClose(0, 0);
                return false;
            }
            if (null == pArg)
            {
                return false;
            }

            // send before handler
            List<SendProtocolHandlerDelegate> m_arrayBeforeHandler = GetBeforeSendProtocolHandlerDelegate(dwRpcType);
            if (m_arrayBeforeHandler != null)
            {
                int i;
                for (i = 0; i < m_arrayBeforeHandler.Count; i++)
                {
                    m_arrayBeforeHandler[i](dwRpcType, pArg);
                }
            }



            if (!m_pLongPtcWaitReplyTimer.HasWait())
            {
                TimerMgr.SetTimer(m_pLongPtcWaitReplyTimer, "m_pLongCorePtcWaitReplyTimer", m_dwLongPtcWaitReplyTimerInterval, 1);
            }
            if (!m_pPtcWaitReplyTimer.HasWait())
            {
                TimerMgr.SetTimer(m_pPtcWaitReplyTimer, "m_pPtcWaitReplyTimer", m_pNetServerProcessor.GetPtcWaitReplyTime(), 1);
            }
            uint dwPtcSeq = 0;
            CWaitProtocol oWaitProtocol = null;
            if (!m_pNetServerProcessor.GetProtocolInfoMgr().IsSystemProtocol(dwRpcType) || bNoWait)
            {
                oWaitProtocol = new CWaitProtocol();

                oWaitProtocol.m_dwPtcSeq = m_dwNextSendProtocolSeq;
                dwPtcSeq = m_dwNextSendProtocolSeq;
                m_dwNextSendProtocolSeq++;
                oWaitProtocol.m_dwProtocolID = dwRpcType;
                oWaitProtocol.m_pData = pArg.Clone();
                oWaitProtocol.m_bPtc = false;
                m_oVecWaitProtocol.AddLast(oWaitProtocol);
            }
            uint dwRpcHandle = m_pNetServerProcessor.CallRpc(m_dwTcpLinkID, dwRpcType, pArg, dwPtcSeq, 0, true);
            if (null != oWaitProtocol)
            {
                oWaitProtocol.m_dwRpcHandle = dwRpcHandle;
            }
            if (m_oVecWaitProtocol.Count % m_dwSendReqPtcRecvCount == 0 && m_oVecWaitProtocol.Count > 0)
            {
                m_oAckSendDataTimer.OnTimer();
            }

            // send after handler
            m_arrayBeforeHandler = GetAfterSendProtocolHandlerDelegate(dwRpcType);
            if (m_arrayBeforeHandler != null)
            {
                int i;
                for (i = 0; i < m_arrayBeforeHandler.Count; i++)
                {
                    m_arrayBeforeHandler[i](dwRpcType, pArg);
                }
            }
            return true;
        }


        /// <summary>
        /// Lua RPC send. Unlike the others, a missing processor or zone only returns false without
        /// OnSessionClose, and no send handlers run. The queued entry keeps timeout and name so
        /// _OnConnectForSendProtocol can repeat the call through CallLuaRpc.
        /// </summary>
        public bool CallLuaRpc(uint dwRpcID, uint dwRpcTimeOut, string strRpcName, COctetsStream pArg, bool bNoWait = false)
        {
            if (null == m_pNetServerProcessor)
            {
                return false;
            }
            if (ushort.MaxValue == m_wZoneID)
            {
                return false;
            }
            if (null == pArg)
            {
                return false;
            }
            if (!m_pLongPtcWaitReplyTimer.HasWait())
            {
                TimerMgr.SetTimer(m_pLongPtcWaitReplyTimer, "m_pLongCorePtcWaitReplyTimer", m_dwLongPtcWaitReplyTimerInterval, 1);
            }
            if (!m_pPtcWaitReplyTimer.HasWait())
            {
                TimerMgr.SetTimer(m_pPtcWaitReplyTimer, "m_pPtcWaitReplyTimer", m_pNetServerProcessor.GetPtcWaitReplyTime(), 1);
            }

            CWaitProtocol oWaitProtocol = null;
            uint dwPtcSeq = 0;
            if (!m_pNetServerProcessor.GetProtocolInfoMgr().IsSystemProtocol(dwRpcID) || bNoWait)
            {
                oWaitProtocol = new CWaitProtocol();

                oWaitProtocol.m_dwPtcSeq = m_dwNextSendProtocolSeq;
                dwPtcSeq = m_dwNextSendProtocolSeq;
                m_dwNextSendProtocolSeq++;
                oWaitProtocol.m_dwProtocolID = dwRpcID;
                oWaitProtocol.m_pData = null;
                oWaitProtocol.m_oOctetsStream = new COctetsStream();
                oWaitProtocol.m_oOctetsStream.Assign(pArg.Data(), pArg.Size());
                oWaitProtocol.m_bPtc = false;
                oWaitProtocol.m_dwRpcTimeOut = dwRpcTimeOut;
                oWaitProtocol.m_strRpcName = strRpcName;
                m_oVecWaitProtocol.AddLast(oWaitProtocol);
            }

            uint dwRpcHandle = m_pNetServerProcessor.CallLuaRpc(m_dwTcpLinkID, dwRpcID, dwRpcTimeOut, strRpcName, pArg, dwPtcSeq, 0, true);
            if (null != oWaitProtocol)
            {
                oWaitProtocol.m_dwRpcHandle = dwRpcHandle;
            }
            if (m_oVecWaitProtocol.Count % m_dwSendReqPtcRecvCount == 0 && m_oVecWaitProtocol.Count > 0)
            {
                m_oAckSendDataTimer.OnTimer();
            }
            return true;
        }

        public CAccount GetAccount()
        {
            return m_oAccount;
        }
        /// <summary>
        /// Only sends the request; OnGetChargeSn passes the server's answer to the client.
        /// </summary>
        public void GetChargeSn(ERMBChargeType eRMBChargeType, uint dwSubID)
        {
            GetChargeSnArg oArg = new GetChargeSnArg();
            oArg.m_eRMBChargeType = eRMBChargeType;
            oArg.m_dwSubID = dwSubID;
            CallRpc((uint)ERpcType.ERT_GetChargeSn, oArg);
        }
        public void OnGetChargeSn(string strChargeSn)
        {
            m_oClientCallBack.OnGetChargeSn(strChargeSn);
        }

        public bool LoginAccount(ushort wZoneID, string strUserIdentity, string strToken, string strActivateCode, string strPlatform, string strMac, ushort wOs)
        {
            return _LoginAccount(wZoneID,strUserIdentity, strToken,false,strActivateCode, strPlatform, strMac, wOs, false);
        }

        /// <summary>
        /// The account ID becomes the identity string in decimal, with an empty token and the
        /// by-account-ID flag set.
        /// </summary>
        public bool LoginAccountByAccountID(ushort wZoneID, ulong qwAccountID)
        {
            return _LoginAccount(wZoneID, qwAccountID.ToString(), "", false, "", "", "", 0, true);
        }

        public void ReInit()
        {
        }

        /// <summary>
        /// Opens a fresh link with the queue cleared and sends the login. The server name is the
        /// zone ID in decimal, so zone 12 gives "12". Platform, MAC and OS are kept for later
        /// cross-server logins. A new CAccount replaces the old one only after the send succeeds,
        /// and any pending account-list timeout is cancelled.
        /// </summary>
        private bool _LoginAccount(ushort wZoneID,string strUserIdentity,string strToken,bool bSessionLogin,string strActivateCode, string strPlatform, string strMac, ushort wOs,bool bByAccountID)
        {
            if (!_SessionConnectServer(wZoneID))
            {
                return false;
            }
            CServerCfg pServerCfg = ServerCfgMgr.GetServerCfg(wZoneID);
            PtcC2RReq_Login oPtc = new PtcC2RReq_Login();
            oPtc.m_oLoginArg.m_strActivateCode = strActivateCode;
            oPtc.m_oLoginArg.m_strServerName = pServerCfg.m_wZoneID.ToString();
            oPtc.m_oLoginArg.m_strUserIdentity = strUserIdentity;
            oPtc.m_oLoginArg.m_strToken = strToken;
            oPtc.m_oLoginArg.m_bIsSessionLogin = bSessionLogin;
            oPtc.m_oLoginArg.m_strPlatform = strPlatform;
            oPtc.m_oLoginArg.m_strMac = strMac;
            oPtc.m_oLoginArg.m_wOs = wOs;
            oPtc.m_oLoginArg.m_bByAccountID = bByAccountID;
            
            m_strPlatform = strPlatform;
            m_strMac = strMac;
            m_wOs = wOs;
            if (!SendProtocol(oPtc))
            {
                return false;
            }
            m_oAccount = new CAccount(this, m_oClientCallBack);
            m_pTimerMgr.KillTimer(m_pReqAccountBriefInfoListTimer);
            return true;
        }

        /// <summary>
        /// Needs an account; the item list arrives later and reaches UpdateItemBag.
        /// </summary>
        public bool RequestItemBag(EItemType m_eItemType)
        {
            if (m_oAccount == null)
            {
                return false;
            }
            ItemReqArg oArg = new ItemReqArg();
            oArg.m_eItemType = m_eItemType;
            if (!CallRpc((uint)ERpcType.ERT_API_GetItemList, oArg))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The server start time is stored whatever the result. On success the clock is synced to
        /// the server's login time and UTC offset, the per-account processors are rebuilt and a new
        /// NoticeProcessor is made. bCallBack false lets the cross-server paths replay a login
        /// locally without telling the client.
        /// </summary>
        public void OnLoginAccount(ECliRetCode nRetCode, AccountInfo oAccountInfo, uint dwStartServerTime,uint dwLoginServerTime,int nUtcOffsetSecond, bool bCallBack = true)
        {
            CSecTime oTime = new CSecTime();
            oTime.SetTime(dwStartServerTime);
            m_oStartServerTime = oTime;
            if (ECliRetCode.ECRC_SUCCESS == nRetCode)
            {
                CSecTime.Init(dwLoginServerTime,nUtcOffsetSecond);
                OnAccountInfo(oAccountInfo);
                m_pNoticeProcessor = new NoticeProcessor(this);
                m_pNoticeProcessor.Init();
            }
            if (bCallBack)
            {
                m_oClientCallBack.OnLoginAccount(nRetCode, oAccountInfo, dwStartServerTime);
            }
            
        }
        /// <summary>
        /// Same as OnAccountInfo, including the friend login; OnSyncAccountInfo rebuilds processors
        /// without it.
        /// </summary>
        public void OnFirstAccountInfo(AccountInfo oAccountInfo)
        {
            OnAccountInfo(oAccountInfo);
        }

        public void OnSyncAccountInfo(AccountInfo oAccountInfo)
        {
            _OnAccountInfo(oAccountInfo);
        }

        /// <summary>
        /// Rebuilds every per-account processor from the supplied data on each call, replacing the
        /// previous ones; it needs m_oAccount, which _LoginAccount creates.
        /// </summary>
        public void _OnAccountInfo(AccountInfo oAccountInfo)
        {
            m_poCampaign = new CampaignProcessor(this, oAccountInfo.m_oAccountMainData.m_oCampaignMissionInfo);
            m_poWuShuang = new WuShuangProcessor(this, oAccountInfo.m_oAccountMainData.m_oWuShuangInfo);
            m_poEnChou = new EnChouProcessor(this, oAccountInfo.m_oAccountMainData.m_oEnChouInfo);
            m_pTaoHua = new TaoHuaProcessor(this, oAccountInfo.m_oAccountMainData.m_oTaoHuaData);
            m_poArena = new ArenaProcessor(this);
            m_poZhengBa = new ZhengBaProcessor(this, oAccountInfo.m_oAccountSummary.m_oZhengBaData);
            //先初始化完相关对象再调用OnAccountInfo，解决初始化顺序依赖问题
            m_oAccount.Init(oAccountInfo);
            m_poYaBiao = new YaBiaoProcessor(this, oAccountInfo.m_oAccountSummary.m_oYaBiaoData);
            m_poHundredsTowers = new HundredsTowersProcessor(this, oAccountInfo.m_oAccountMainData.m_oHundredsTowersInfo);
            m_pHeroChainProcessor = new HeroChainProcessor(this);
            m_pReBuyMgr = new CReBuyMgr(this);
            m_pCrazyOpenBoxProccessor = new CrazyOpenBoxProcessor(this, oAccountInfo.m_oAccountSummary.m_oCrazyOpenBoxInfo);
            m_pDailyPayRewardProcessor = new DailyPayRewardProcessor(this, oAccountInfo.m_oAccountMainData.m_oDaiyPayRewardInfo);
            
        }
        public void OnAccountInfo(AccountInfo oAccountInfo)
        {
            _OnAccountInfo(oAccountInfo);
            FriendProcessor.OnLogin();
        }

        /// <summary>
        /// Server-side logout. A scene is left locally with a callback and dropped; the client's
        /// logout notice is suppressed during any cross entry, cross stay or return home.
        /// </summary>
        public void OnLogout(LogoutInfo oLogoutInfo)
        {
            if (null == m_oClientCallBack)
            {
                return;
            }
            if (Scene != null && m_oAccount != null)
            {
                OnLeaveScene(Scene.SceneID, Scene.MapID, m_oAccount.GetAccountID(), false, true);
                m_poScene = null;
            }
            if (!IsCrossProcessing() && !m_bIsCross && !m_bReturnLocalServerProcessing)
            {
                m_oClientCallBack.OnLogout(oLogoutInfo);
            }
        }
        /// <summary>
        /// Only sends the request; local clean-up happens in OnLeaveScene.
        /// </summary>
        public bool LeaveScene()
        {
            if (m_oAccount == null)
            {
                return false;
            }
            PtcC2MReq_LeaveScene oPtc = new PtcC2MReq_LeaveScene();
            if (!SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Online time is synced before the logout request goes out, so the sync is sent first.
        /// </summary>
        public bool Logout()
        {
            if (Account != null && Account.OnlineRewards != null)
            {
                Account.OnlineRewards.SyncOnlineTime();
            }
            PtcC2RReq_Logout oPtc = new PtcC2RReq_Logout();
            if (!SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Cross processing lasts exactly as long as the timer object exists;
        /// _CancelCrossProcessing clears it.
        /// </summary>
        public bool IsCrossProcessing()
        {
            return null != m_pCrossProcessingTimer;
        }
        void _CancelCrossProcessing()
        {
            TimerMgr.KillTimer(m_pCrossProcessingTimer);
            m_pCrossProcessingTimer = null;
        }
        /// <summary>
        /// Arms the one-shot cross timeout, then logs into the target zone with the account ID and
        /// the cross session key as token and the session-login flag. The account info is read
        /// first because _LoginAccount replaces m_oAccount with a new CAccount. On success the
        /// saved info is replayed through OnLoginAccount without a client callback; on failure the
        /// timeout is cancelled.
        /// </summary>
        public bool StartCrossServer(ushort wZoneID)
        {
            m_bIsCross = true;
            m_pCrossProcessingTimer = new CCrossProcessingTimer();
            m_pCrossProcessingTimer.m_pCore = this;
            TimerMgr.SetTimer(m_pCrossProcessingTimer, "m_pCrossProcessingTimer", m_dwCrossProcessingTimerInterval, 1);
            AccountInfo oAccountInfo = m_oAccount.AccountInfo;
            if (!_LoginAccount(wZoneID, m_oAccount.GetAccountID().ToString(), m_strCrossSessionKey,true,"", m_strPlatform, m_strMac, m_wOs, false))
            {
                _CancelCrossProcessing();
                return false;
            }
            OnLoginAccount(ECliRetCode.ECRC_SUCCESS, oAccountInfo,m_oStartServerTime.GetTimeSec(), CSecTime.GetCurTime().GetTimeSec(), CSecTime.m_nUtcOffsetSecond,false);
            return true;
        }
        /// <summary>
        /// Like StartCrossServer but targets the account's source zone and marks a return in
        /// progress. With no account it cancels and closes at once. A failed login returns false
        /// with the timer still running, so OnCrossProcessingTimeout later sees the return flag and
        /// closes the session.
        /// </summary>
        public bool ReturnLocalServer()
        {
            m_bReturnLocalServerProcessing = true;
            m_bIsCross = false;
            m_pCrossProcessingTimer = new CCrossProcessingTimer();
            m_pCrossProcessingTimer.m_pCore = this;
            TimerMgr.SetTimer(m_pCrossProcessingTimer, "m_pCrossProcessingTimer", m_dwCrossProcessingTimerInterval, 1);
            if (m_oAccount == null)
            {
                _CancelCrossProcessing();
                m_oClientCallBack.OnSessionClose(0, 0);
                return false;
            }
            AccountInfo oAccountInfo = m_oAccount.AccountInfo;
            if (!_LoginAccount(oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wSrcZoneID, m_oAccount.GetAccountID().ToString(), m_strCrossSessionKey,true,"", m_strPlatform, m_strMac, m_wOs, false))
            {
                return false;
            }
            OnLoginAccount(ECliRetCode.ECRC_SUCCESS, oAccountInfo, m_oStartServerTime.GetTimeSec(), CSecTime.GetCurTime().GetTimeSec(), CSecTime.m_nUtcOffsetSecond,false);
            return true;
        }
        /// <summary>
        /// Needs an account and entry info; the server's answer arrives in OnEnterScene.
        /// </summary>
        public bool EnterScene(ushort wMapID,EnterSceneInfo oEnterSceneInfo)
        {
            if (m_oAccount == null)
            {
                return false;
            }
            if (null == oEnterSceneInfo)
            {
                return false;
            }
            
            PtcC2GReq_EnterScene oPtc = new PtcC2GReq_EnterScene();
            oPtc.m_wMapID = wMapID;
            oPtc.m_oEnterSceneInfo = oEnterSceneInfo;
            if (!SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Entering a scene ends any cross transition, so the return flag and the cross timeout are
        /// cleared. Normally units are cleared and a new scene is built from the map and queue-team
        /// info. The client is not told when the home map is entered again straight after the home
        /// map: last map home and new map home skips the callback, last map 5 and new map home does
        /// not.
        /// </summary>
        public void OnEnterScene(ulong qwSceneID,ushort wMapID,NtfEnterSceneInfo oNtfEnterSceneInfo)
        {
            if (m_oAccount == null)
            {
                return;
            }
            m_bReturnLocalServerProcessing = false;
            _CancelCrossProcessing();
            if (!oNtfEnterSceneInfo.m_bIsGameServerClose)
            {
                m_oUnitFactory.Clear();
                m_poScene = null;
                m_poScene = new CScene(qwSceneID);
                m_poScene.m_oVecQueueTeamInfo = oNtfEnterSceneInfo.m_oVecQueueTeamInfo;
                m_poScene.Init(wMapID);
                m_oAccount.OnBeforeEnterScene(oNtfEnterSceneInfo);

                if (wMapID != (ushort)ECommonDefine.ECD_HOME_MAP_ID || m_wLastMapID != wMapID)
                {
                    m_oClientCallBack.OnEnterScene(qwSceneID, wMapID);
                }
            }
            else
            {
                
                // For a game-server-close notice the scene is only rebuilt when the map changed or
                // the current scene is an online scene.
                if (m_wLastMapID != wMapID||m_poScene.IsOnlineScene)
                {

                    m_oUnitFactory.Clear();
                    m_poScene = null;
                    m_poScene = new CScene(qwSceneID);
                    m_poScene.Init(wMapID);
                    m_oAccount.OnBeforeEnterScene(oNtfEnterSceneInfo);
                    m_oClientCallBack.OnEnterScene(qwSceneID, wMapID);
                }
            }
            
        }
        /// <summary>
        /// Reads the scene ID, map and notice stored by OnAfterEnterScene, so it must run after
        /// that call; it follows the same home-map and server-close rules.
        /// </summary>
        public void OnStartScene()
        {
            Scene.OnStart();
            if (!m_oNtfEnterSceneInfo.m_bIsGameServerClose)
            {
                m_oAccount.OnStartScene(m_oNtfEnterSceneInfo);
                if (m_wMapID != (ushort)ECommonDefine.ECD_HOME_MAP_ID || m_wLastMapID != m_wMapID)
                {
                    m_oClientCallBack.OnStartScene(m_qwSceneID, m_wMapID);
                }
            }
            else
            {
                if (m_wLastMapID != m_wMapID || m_poScene.IsOnlineScene)
                {
                    m_oAccount.OnStartScene(m_oNtfEnterSceneInfo);
                    m_oClientCallBack.OnStartScene(m_qwSceneID, m_wMapID);
                }
            }
        }
        /// <summary>
        /// Stores scene ID, map and notice for OnStartScene, then runs the account hook and client
        /// callback under the same home-map and server-close rules. Only when the scene actually
        /// changed are the table streams released and a full collection forced.
        /// </summary>
        public void OnAfterEnterScene(ulong qwSceneID, ushort wMapID, NtfEnterSceneInfo oNtfEnterSceneInfo)
        {
            
            m_qwSceneID = qwSceneID;
            m_wMapID = wMapID;
            m_oNtfEnterSceneInfo = oNtfEnterSceneInfo;

            if (!oNtfEnterSceneInfo.m_bIsGameServerClose)
            {
                m_oAccount.OnAfterEnterScene(oNtfEnterSceneInfo);
                if (wMapID != (ushort)ECommonDefine.ECD_HOME_MAP_ID || m_wLastMapID != wMapID)
                {
                    m_oClientCallBack.OnAfterEnterScene(qwSceneID, wMapID);
                    OnBeforeGcCollect();
                    GC.Collect();
                }
            }
            else
            {
                if (m_wLastMapID != wMapID || m_poScene.IsOnlineScene)
                {
                    m_oAccount.OnAfterEnterScene(oNtfEnterSceneInfo);
                    m_oClientCallBack.OnAfterEnterScene(qwSceneID, wMapID);
                    OnBeforeGcCollect();
                    GC.Collect();
                }
            }
        }
        public void NotifySceneLoadRate(uint dwRate)
        {
            PtcC2GNtf_NotifySceneLoadRate oPtc = new PtcC2GNtf_NotifySceneLoadRate();
            oPtc.m_dwLoadRate = dwRate;
            SendProtocol(oPtc);
        }
        /// <summary>
        /// Runs right before GC.Collect and asks the table manager to release its octets streams.
        /// </summary>
        void OnBeforeGcCollect()
        {
            TableMgr.ReleaseOctetsStream();
        }
        /// <summary>
        /// The last map is recorded first so the home-map checks in the enter methods can compare
        /// against it. A server-close with no callback wanted does nothing more. Otherwise units,
        /// the scene, queued messages and unit events are cleared between the account's before and
        /// after hooks; the client callback is skipped for the home map.
        /// </summary>
        public void OnLeaveScene(ulong qwSceneID, ushort wMapID, ulong qwAccountID, bool bIsGameServerClose, bool bNeedCallBack)
        {
            m_wLastMapID = wMapID;
            if (bIsGameServerClose && !bNeedCallBack)
            {

            }
            else
            {
                m_oUnitFactory.Clear();
                m_oAccount.OnBeforeLeaveScene();
                if (m_poScene != null)
                {
                    m_poScene.UnInit();
                    this.m_poScene = null;
                }
                MessageDispatcher.ClearMessage();
                m_oEventProcessor.ClearUnitEvent();
                if (wMapID != (ushort)ECommonDefine.ECD_HOME_MAP_ID)
                {
                    if (bNeedCallBack)
                    {
                        m_oClientCallBack.OnLeaveScene(qwSceneID, wMapID, qwAccountID);
                    }
                }
                m_oAccount.OnAfterLeaveScene(wMapID);
            }
        }
        public void FindGMInfo(string strFind)
        {
            FindGMInfoArg oArg = new FindGMInfoArg();
            oArg.m_strFind = strFind;
            CallRpc((uint)ERpcType.ERT_FindGMInfo, oArg);
        }
        /// <summary>
        /// UploadDump and UploadBugInfo send the same protocol type, filling the dump field or the
        /// bug field.
        /// </summary>
        public void UploadDump(string strDumpInfo)
        {
            PtcC2MNtf_UploadDump oPtcC2MNtf = new PtcC2MNtf_UploadDump();
            oPtcC2MNtf.m_strDumpInfo = strDumpInfo;
            SendProtocol(oPtcC2MNtf);
        }
        
        public void UploadBugInfo(string strBugInfo)
        {
            PtcC2MNtf_UploadDump oPtc = new PtcC2MNtf_UploadDump();
            oPtc.m_strBugInfo = strBugInfo;
            SendProtocol(oPtc);
        }

        public void SendGMCmd(string strMessage)
        {
            strMessage = strMessage.Trim();
            if (strMessage.Length == 0)
            {
                return;
            }
            if (CommandManager.Execute(strMessage))
            {
                return;
            }
            uint dwLocation = 0;
            if (strMessage[0] == '!')
            {
                strMessage = strMessage.Substring(1);
                dwLocation = 1;
            }
            else if (strMessage[0] == '@')
            {
                strMessage = strMessage.Substring(1);
                dwLocation = 2;
            }

            string[] oParam = strMessage.Split(' ');
            if (oParam.Length == 0)
            {
                return;
            }
            
            if (dwLocation == 0)
            {
                // Only the first space-separated word is looked up; the whole message goes to
                // Execute.
                CGMFunc oDelegate = m_oGmProcessor.GmMgr.GetGMFunc(oParam[0]);
                if (oDelegate != null)
                {
                    string strRes;
                    m_oGmProcessor.Execute(this,strMessage, out strRes);
                    if (strRes != "")
                        ClientCallBack.OnPrintDebugMessage(strRes);
                }
                else
                {
                    PtcC2MReq_GMMessage oPtc = new PtcC2MReq_GMMessage();
                    oPtc.m_eGMMessageType = EGMMessageType.EGMMT_SERVER_DEBUG;
                    oPtc.m_strMessage = strMessage;
                    SendProtocol(oPtc);
                }
            }
            else if (dwLocation == 1)
            {
                PtcC2MReq_GMMessage oPtc = new PtcC2MReq_GMMessage();
                oPtc.m_eGMMessageType = EGMMessageType.EGMMT_SERVER_DEBUG;
                oPtc.m_strMessage = strMessage;
                SendProtocol(oPtc);
            }
            else
            {
                string strRes;
                m_oGmProcessor.Execute(this,strMessage, out strRes);
                if (strRes != "")
                    ClientCallBack.OnPrintDebugMessage(strRes);
                PtcC2MReq_GMMessage oPtc = new PtcC2MReq_GMMessage();
                oPtc.m_eGMMessageType = EGMMessageType.EGMMT_SERVER_DEBUG;
                oPtc.m_strMessage = strMessage;
                SendProtocol(oPtc);
            }
        }
        public void PrintClientNet()
        {
            m_pNetServerProcessor.Print();
        }
        /// <summary>
        /// Dropped once UnInit has cleared the callback.
        /// </summary>
        public void OnGMCmdAck(EGMMessageType eGMMessageType, string strMessage, bool bResult, string strReason)
        {
            if (null == m_oClientCallBack)
            {
                return;
            }
            m_oClientCallBack.OnGMCmdAck(eGMMessageType, strMessage, bResult, strReason);
        }
        public string ReadFile(string strFilePath)
        {
            return m_oClientCallBack.ReadFile(strFilePath);
        }
        public bool ReadOctetsFile(string strFilePath, COctetsStream roOctetsStream)
        {
            return m_oClientCallBack.ReadOctetsFile(strFilePath, roOctetsStream);
        }
       
        public void HandleEvent(CEvent poEvent)
        {
            m_oClientCallBack.HandleEvent(poEvent);
        }
        public CPathmgr PathMgr 
        {
            get {
                return m_oPathMgr;
            }
        }
        public CEventProcessor EventHandler 
        {
            get {
                return m_oEventProcessor;
            }
        }
        public uint FrameBeginTime 
        {
            get {
                return m_dwFrameBeginTime;
            }
        }
        /// <summary>
        /// ProcessMsg sets this at the start of each accepted frame; FrameBeginTime reads it.
        /// </summary>
        public void SetFrameBeginTime(uint dwGameTickCount)
        {
            m_dwFrameBeginTime = dwGameTickCount;
        }

        public string ResourceDirPath 
        {
            get {
                return m_strResourceDirPath;
            }
        }
        public MapCfgTable MapTableMgr 
        {
            get { return m_poMapTableMgr; }
        }
        public RoleTable RoleTableMgr 
        {
            get { return m_poRoleTableMgr; } 
        }
        public ItemTable ItemTableMgr 
        {
            get { return m_oItemTable; }
        }
        public ShopTable ShopTableMgr 
        {
            get { return m_oShopTable; }
        }
        public ShopGoodsTable ShopGoodsTableMgr 
        {
            get { return m_oShopGoodsTable; }
        }
        public core.common.skill.SkillManager SkillManager
        {
            get { return m_oSkillManager; }
        }
        public KungfuMgr KungfuMgr
        {
            get { return m_oKungfuMgr; }
        }
        /**
         * @brief 获得指定ID的地图配置项。
         * @param id [in] 地图ID。
         * @return 获得的配置项。
         * @li 获取失败返回null。
         */
        public MapCfg GetMapItem(ushort id)
        {
            return MapTableMgr.GetMap(id);
        }
        /**
         * @brief 获得指定ID的战斗人物配置项。
         * @param uID [in] 战斗人物ID。
         * @return 获得的配置项。
         * @li 获取失败返回null。     
         */
        public RoleItem GetRoleItem(uint ID)
        {
            return RoleTableMgr.GetRole(ID);
        }

        public Random rd = new Random();

        /// <summary>
        /// Item bag updates and changes are ignored while there is no account.
        /// </summary>
        public void UpdateItemBag(EItemType m_eItemType, ItemReqRes stItemBagRes)
        {
            if (null != m_oAccount)
            {
                m_oAccount.ItemBag.UpdateItemBag(m_eItemType, stItemBagRes);
            }
        }
        public void OnItemBagChange(PtcG2CNtf_ItemChange stItemChangeNtf)
        {
            if (null != m_oAccount)
            {
                m_oAccount.ItemBag.OnItemBagChange(stItemChangeNtf);
            }
        }
        public void UpdateBattleDropBag(ushort wMapID, BattleDropInfo stBattleDropInfo)
        {
            if (m_oAccount != null)
                m_oAccount.UpdateBattleDropBag(wMapID, stBattleDropInfo);
        }
        public void ProcessChat(EChatChannel channel, ulong sourceID, string sourceName, ushort sourceLevel, uint sourceIconID, string text,byte viplv,List<byte> voice, uint dwVoiceLen, uint time, bool targetOffline, ulong qwTargetID, string strTargetName, uint dwTargetIconID,uint sourceHeadFrameID, uint targetHeadFrameID)
        {
            m_pChatProcessor.RecvMessage(channel, sourceID, sourceName, sourceLevel, sourceIconID, text, viplv,voice, dwVoiceLen, time, targetOffline, qwTargetID, strTargetName, dwTargetIconID, sourceHeadFrameID, targetHeadFrameID);
        }
        public void ProcessChat(EChatChannel channel, List<ChatMessageData> chatList)
        {
            m_pChatProcessor.RecvChatList(channel,chatList);
        }
        public BattleDropInfo GetBattleDrop(ushort wMapID)
        {
            if (m_oAccount != null)
                return m_oAccount.GetBattleDropBag(wMapID);
            return null;
        }
        /// <summary>
        /// The send time travels in the argument; the reply is handled outside this class.
        /// </summary>
        public bool CallPingRpc(ulong qwSendTimeMS)
        {
            PingArg oArg = new PingArg();
            oArg.m_qwSendTimeMS = qwSendTimeMS;
            return CallRpc((uint)ERpcType.ERT_Ping, oArg);
        }
        public bool CallMsDefineRpc(ulong qwVariable1, string strVariable2)
        {
            DefineArg oArg = new DefineArg();
            oArg.m_qwVariable1 = qwVariable1;
            oArg.m_strVariable2 = strVariable2;
            return CallRpc((uint)ERpcType.ERT_MsDefine, oArg);
        }
        
        public void UpdateEquipInfo()
        {

        }
        // 停止人物的行走
        public bool StopUnitMove(CUnit pUnit,bool isUnlock = true)
        {
            if (null == pUnit)
            {
                return false;
            }
            if (null == m_oPathMgr)
            {
                return false;
            }
            m_oPathMgr.StopMove(pUnit,isUnlock);
            return true;
        }

        public bool StartUnitMove(CUnit pUnit, float pox, float poy,int state = 0)
        {
            if (null == pUnit)
            {
                return false;
            }
            if (null == m_oPathMgr)
            {
                return false;
            }
            // The int state is cast to EMoveState unchecked.
            m_oPathMgr.RequestStartMove(pUnit, pox, poy, (EMoveState)state);
            return true;
        }

        public bool CanUnitMove(CUnit pUnit)
        {
            if (null == pUnit)
            {
                return false;
            }
            return pUnit.CanMove;
        }

        // 获取副本
        public CampaignProcessor GetCampaign()
        {
            return m_poCampaign;
        }
        public WuShuangProcessor GetWuShuang()
        {
            return m_poWuShuang;
        }
        public TaoHuaProcessor GetTaoHua()
        {
            return m_pTaoHua;
        }
        public EnChouProcessor GetEnChou()
        {
            return m_poEnChou;
        }
        public YaBiaoProcessor GetYaBiao()
        {
            return m_poYaBiao;
        }
        public HeroChainProcessor GetHeroChain()
        {
            return m_pHeroChainProcessor;
        }
        public ArenaProcessor GetArena()
        {
            return m_poArena;
        }
        public ZhengBaProcessor GetZhengBa()
        {
            return m_poZhengBa;
        }
        public HundredsTowersProcessor GetHundredsTowers()
        {
            return m_poHundredsTowers;
        }

        /// <summary>
        /// Built by Init, not per account; null on the small client.
        /// </summary>
        public GuardProcessor GetGuard()
        {
            return m_pGuardProcessor;
        }
        public CrazyOpenBoxProcessor GetCrazyOpenBox()
        {
            return m_pCrazyOpenBoxProccessor;
        }
        public DailyPayRewardProcessor GetDailyPayRewardProcessor()
        {
            return m_pDailyPayRewardProcessor;
        }
        public CUnitFactory UnitFactory
        {
            get { return m_oUnitFactory; }
        }
        public CScene Scene
        {
            get { return m_poScene; }
        }
        public CAccount Account
        {
            get { return m_oAccount; }
        }
        public IAiController AiController
        {
            get { return m_pAiController; }
        }
        public core.process.ProcessManager ProcessManager
        {
            get { return processManager; }
        }
        public CAiCfgMgr AiCfgMgr
        {
            get { return m_pAiCfgMgr; }
        }
        public CAiConditionMgr AiConditionMgr
        {
            get { return m_pAiConditionMgr; }
        }
        public CAiEffectMgr AiEffectMgr
        {
            get { return m_pAiEffectMgr; }
        }
        /// <summary>
        /// 属性成长
        /// </summary>
        public AttributeGrowMgr AttributeGrowMgr
        {
            get
            {
                return m_poAttributeGrowMgr;
            }
        }
        /// <summary>
        /// 定时器管理器。
        /// </summary>
        public CTimerMgr TimerMgr
        {
            get
            {
                return m_pTimerMgr;
            }
        }
        /// <summary>
        /// 判断是否有这个英雄
        /// </summary>
        /// <param name="dwTemplateID"></param>
        /// <returns></returns>
        public bool HasHero(uint dwTemplateID)
        {
            // Hero list is keyed by template ID; needs m_oAccount.
            if(m_oAccount.AccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
            {
                return true;
            }
            return false;
        }

        #region CSharp
        /// <summary>
        /// Thin wrappers over the network processor's handler lists; they need Init to have created
        /// the processor.
        /// </summary>
        public void AddProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            m_pNetServerProcessor.AddProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        public void RemoveProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            m_pNetServerProcessor.RemoveProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        
        public List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(uint dwProtocolID)
        {
            return m_pNetServerProcessor.GetProtocolHandlerDelegate(dwProtocolID);
        }
        public void AddBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            m_pNetServerProcessor.AddBeforeSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        public void RemoveBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            m_pNetServerProcessor.RemoveBeforeSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        public List<SendProtocolHandlerDelegate> GetBeforeSendProtocolHandlerDelegate(uint dwProtocolID)
        {
            return m_pNetServerProcessor.GetBeforeSendProtocolHandlerDelegate(dwProtocolID);
        }
        public void AddAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            m_pNetServerProcessor.AddAfterSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        public void RemoveAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
        {
            m_pNetServerProcessor.RemoveAfterSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate);
        }
        public List<SendProtocolHandlerDelegate> GetAfterSendProtocolHandlerDelegate(uint dwProtocolID)
        {
            return m_pNetServerProcessor.GetAfterSendProtocolHandlerDelegate(dwProtocolID);
        }
        public void AddRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate)
        {
            m_pNetServerProcessor.AddRpcHandlerDelegate(dwRpcID, oRpcHandlerDelegate);
        }
        public void RemoveRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate)
        {
            m_pNetServerProcessor.RemoveRpcHandlerDelegate(dwRpcID, oRpcHandlerDelegate);
        }
        public List<RpcHandlerDelegate> GetRpcHandlerDelegate(uint dwRpcID)
        {
            return m_pNetServerProcessor.GetRpcHandlerDelegate(dwRpcID);
        }
        #endregion
        /// <summary>
        /// 获取全部英雄列表
        /// </summary>
        /// <returns></returns>
        public List<HeroInfo> GetAllHeros()
        {
            List<HeroInfo> heros = new List<HeroInfo>();
            if (m_oAccount != null)
            {
                foreach (var pair in m_oAccount.AccountInfo.m_oAccountSummary.m_oHeroList)
                {
                    heros.Add(pair.Value);
                }
            }
            return heros;
        }

        /// <summary>
        /// 按类型获取英雄列表
        /// </summary>
        /// <returns></returns>
        public List<HeroInfo> GetHerosByType(int nHeroType)
        {
            List<HeroInfo> heros = new List<HeroInfo>();
            if (nHeroType <= 0 || nHeroType >= 4)
                return heros;

            EHeroType eHeroType = (EHeroType)nHeroType;
            if (m_oAccount != null)
            { 
                foreach (var pair in m_oAccount.AccountInfo.m_oAccountSummary.m_oHeroList)
                {
                    UInt32 dwTemplateID = pair.Value.m_dwTemplateID;
                    RoleItem pRoleItem = RoleTableMgr.GetRole(dwTemplateID);
                    if(pRoleItem != null && pRoleItem.nHeroType == eHeroType)
                    { 
                        heros.Add(pair.Value);
                    }
                }
            }
            return heros;
        }

        /// <summary>
        /// Null without a processor; OnAckSendDataTimer uses ID 9 and OnProcessPtcReqRecvSeq ID 10.
        /// </summary>
        public CData GetSendProtocolTemplate(uint dwProtocolID)
        {
            if (null == m_pNetServerProcessor)
            {
                return null;
            }

            return m_pNetServerProcessor.GetProtocolInfoMgr().GetSendProtocolTemplate(dwProtocolID);
        }
        /// <summary>
        /// AI state is kept per map type in the account data; NOAI when there is no scene.
        /// </summary>
        public EAutoPlayState GetCurAiState()
        {
            if (Scene == null)
                return EAutoPlayState.EAPS_NOAI;
            return this.GetAiState(this.Scene.MapCfg.MapType);
        }
        /// <summary>
        /// Uses the forced path with the current hero.
        /// </summary>
        public void SetCurAiState(EAutoPlayState eaps)
        {
            if (Scene == null)
                return;
            this.SetAiState(this.Scene.MapCfg.MapType, eaps,this.Account.CurHero,true);
        }
        /// <summary>
        /// Stored as a byte and cast back; map types without an entry read as NOAI.
        /// </summary>
        public EAutoPlayState GetAiState(EMapType ems)
        {
            if (Account.AccountInfo.m_oAccountMainData.m_oMapAiState.ContainsKey(ems))
                return (EAutoPlayState)this.Account.AccountInfo.m_oAccountMainData.m_oMapAiState[ems];
            return EAutoPlayState.EAPS_NOAI;
        }
        /// <summary>
        /// force skips the ownership checks. Otherwise the call is ignored for a unit of another
        /// account, when there is no current hero, or when the unit is not the current hero. The
        /// server is told only when the map logic asks for AI-state sync, but the local state is
        /// stored either way.
        /// </summary>
        public void SetAiState(EMapType ems, EAutoPlayState eaps, CUnit pUnit ,bool force = false)
        {
            if (force)
            {
                if (Scene != null && this.Scene.MapLogic.m_bSyncAiState)
                {
                    PtcC2GReq_UpdateAiState oPtc = new PtcC2GReq_UpdateAiState();
                    oPtc.m_eMapType = ems;
                    oPtc.m_btAiState = (byte)eaps;
                    SendProtocol(oPtc);
                }
                Account.AccountInfo.m_oAccountMainData.m_oMapAiState[ems] = (byte)eaps;
            }
            else
            {
                if (pUnit != null && pUnit.AccountID != this.Account.GetAccountID())
                {
                    return;
                }
                if (this.Account.CurHero == null)
                {
                    return;
                }
                if (pUnit.UnitID != this.Account.CurHero.UnitID)
                    return;

                if (Scene != null && this.Scene.MapLogic.m_bSyncAiState)
                {
                    PtcC2GReq_UpdateAiState oPtc = new PtcC2GReq_UpdateAiState();
                    oPtc.m_eMapType = ems;
                    oPtc.m_btAiState = (byte)eaps;
                    SendProtocol(oPtc);
                }
                Account.AccountInfo.m_oAccountMainData.m_oMapAiState[ems] = (byte)eaps;
            }
        }
        /// <summary>
        /// One C# delegate per ID dispatches to the Lua handler found at call time, so
        /// re-registering an ID swaps the handler without re-adding the delegate.
        /// </summary>
        private void ProtocolLuaCallback(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            object oHandlerLua = GetLuaProtocolHandler(dwProtocolID);
            if (null != oHandlerLua)
            {
                m_oClientCallBack.CallLuaFunctionByHandle(oHandlerLua, dwProtocolID, oProtocol, oExtendProtocol);
            }
        }
        private void BeforeSendProtocolLuaCallback(uint dwProtocolID, object oProtocol)
        {
            object oHandlerLua = GetLuaBeforeSendProtocolHandler(dwProtocolID);
            if (null != oHandlerLua)
            {
                m_oClientCallBack.CallLuaFunctionByHandle(oHandlerLua, dwProtocolID, oProtocol);
            }
        }
        private void AfterSendProtocolLuaCallback(uint dwProtocolID, object oProtocol)
        {
            object oHandlerLua = GetLuaAfterSendProtocolHandler(dwProtocolID);
            if (null != oHandlerLua)
            {
                m_oClientCallBack.CallLuaFunctionByHandle(oHandlerLua, dwProtocolID, oProtocol);
            }
        }
        private void RpcLuaCallback(uint rpcID, object oArg, object oRes, object oExtendRes)
        {
            object oHandlerLua = GetLuaRpcHandler(rpcID);
            if (null != oHandlerLua)
            {
                m_oClientCallBack.CallLuaFunctionByHandle(oHandlerLua, rpcID, oArg, oRes, oExtendRes);
            }
        }

        /// <summary>
        /// ID to Lua handler object; a key being present means the matching C# delegate is
        /// registered with the network processor.
        /// </summary>
        private Dictionary<uint, Object> m_luaProtocolHandler = new Dictionary<uint, Object>();
        private Dictionary<uint, Object> m_luaBeforeSendProtocolHandler = new Dictionary<uint, Object>();
        private Dictionary<uint, Object> m_luaAfterSendProtocolHandler = new Dictionary<uint, Object>();
        private Dictionary<uint, Object> m_luaRpcHandler = new Dictionary<uint, Object>();

        /// <summary>
        /// The first registration for an ID adds a null placeholder and registers the delegate
        /// once; later calls only replace the handler.
        /// </summary>
        public void RegisterLuaBeforeSendProtocolHandler(uint id, object luaHandler)
        {
            if (!m_luaBeforeSendProtocolHandler.ContainsKey(id))
            {
                m_luaBeforeSendProtocolHandler.Add(id,null);
                AddBeforeSendProtocolHandlerDelegate(id, BeforeSendProtocolLuaCallback);
            }
            m_luaBeforeSendProtocolHandler[id] = luaHandler;
        }
        /// <summary>
        /// Removes both the entry and the delegate; unknown IDs are ignored.
        /// </summary>
        public void RemoveBeforeSendLuaProtocolHandler(uint id)
        {
            if (m_luaBeforeSendProtocolHandler.ContainsKey(id))
            {
                m_luaBeforeSendProtocolHandler.Remove(id);
                RemoveBeforeSendProtocolHandlerDelegate(id, BeforeSendProtocolLuaCallback);
            }
        }
        /// <summary>
        /// Null for an unregistered ID.
        /// </summary>
        public Object GetLuaBeforeSendProtocolHandler(uint id)
        {
            if (!m_luaBeforeSendProtocolHandler.ContainsKey(id))
                return null;
            return m_luaBeforeSendProtocolHandler[id];
        }
        /// <summary>
        /// Same scheme as the before-send registration, for after-send handlers.
        /// </summary>
        public void RegisterLuaAfterSendProtocolHandler(uint id, object luaHandler)
        {
            if (!m_luaAfterSendProtocolHandler.ContainsKey(id))
            {
                m_luaAfterSendProtocolHandler.Add(id, null);
                AddAfterSendProtocolHandlerDelegate(id, AfterSendProtocolLuaCallback);
            }
            m_luaAfterSendProtocolHandler[id] = luaHandler;
        }
        public void RemoveAfterSendLuaProtocolHandler(uint id)
        {
            if (m_luaAfterSendProtocolHandler.ContainsKey(id))
            {
                m_luaAfterSendProtocolHandler.Remove(id);
                RemoveAfterSendProtocolHandlerDelegate(id, AfterSendProtocolLuaCallback);
            }
        }
        public Object GetLuaAfterSendProtocolHandler(uint id)
        {
            if (!m_luaAfterSendProtocolHandler.ContainsKey(id))
                return null;
            return m_luaAfterSendProtocolHandler[id];
        }
        /// <summary>
        /// Same scheme for incoming protocol handlers.
        /// </summary>
        public void RegisterLuaProtocolHandler(uint id, object luaHandler)
        {
            if (!m_luaProtocolHandler.ContainsKey(id))
            {
                m_luaProtocolHandler.Add(id, null);
                AddProtocolHandlerDelegate(id, ProtocolLuaCallback);
            }
            m_luaProtocolHandler[id] = luaHandler;
        }
        public void RemoveLuaProtocolHandler(uint id)
        {
            if (m_luaProtocolHandler.ContainsKey(id))
            {
                m_luaProtocolHandler.Remove(id);
                RemoveProtocolHandlerDelegate(id, ProtocolLuaCallback);
            }
        }
        public Object GetLuaProtocolHandler(uint id)
        {
            if (!m_luaProtocolHandler.ContainsKey(id))
                return null;
            return m_luaProtocolHandler[id];
        }
        /// <summary>
        /// Same scheme for RPC reply handlers; RpcLuaCallback passes argument, result and extended
        /// result to Lua.
        /// </summary>
        public void RegisterLuaRpcHandler(uint id, object luaHandler)
        {
            if (!m_luaRpcHandler.ContainsKey(id))
            {
                m_luaRpcHandler.Add(id,null);
                AddRpcHandlerDelegate(id, RpcLuaCallback);
            }
            m_luaRpcHandler[id] = luaHandler;
        }
        public void RemoveLuaRpcHandler(uint id)
        {
            if (m_luaRpcHandler.ContainsKey(id))
            {
                m_luaRpcHandler.Remove(id);
                RemoveRpcHandlerDelegate(id, RpcLuaCallback);
            }
        }
        public Object GetLuaRpcHandler(uint id)
        {
            if (!m_luaRpcHandler.ContainsKey(id))
                return null;
            return m_luaRpcHandler[id];
        }

        public CChapterMgr ChapterMgr
        {
            get { return m_oChapterMgr; }
        }

        /// <summary>
        /// Settable from outside; every forwarding method above reads this field.
        /// </summary>
        public ICoreCallBack ClientCallBack
        {
            get { return m_oClientCallBack; }
            set { m_oClientCallBack = value; }
        }

        /// <summary>
        /// Assigned by the full-client Init; null on the small client.
        /// </summary>
        public core.message.Dispatcher MessageDispatcher { get; private set; }
        public CoolDownManager CoolDownManager { get; private set; }
        public BuffManager BuffManager { get; private set; }
        public FightingGradeMgr FightingGradeMgr { get; private set; }
        public WeaponAttrTable WeaponAttrTable { get; private set; }
        public StarCompoundTable WeaponCompoundTable { get; private set; }
        public StarCompoundTable FashionCompoundTable { get; private set; }
        public StarCompoundTable WeaponBreakThroughTable { get; private set; }
        public AttributePackage AttributePackage { get; private set; }
        public VipGrowthTable VipGrowthTable { get; private set; }
        public VipGrowthTable VipShenGrowthTable { get; private set; }
        public CFriendshipEffectTable FriendshipEffectTable { get; private set; }
        public AcupointLevelTable AcupointLevelTable { get; private set; }
        public GemstoneAttrLevelTable GemstoneAttrLevelTable { get; private set; }
        public GemstoneSuitTable GemstoneSuitTable { get; private set; }
        public CTableMgr TableMgr
        {
            get { return m_oTableMgr; }
        }
        public RewardStarConditionMgr RewardStarConditionMgr
        {
            get { return m_oRewardStarConditionMgr; }
        }
        public CGmProcessor GmProcessor
        {
            get { return m_oGmProcessor; }
        }
        public ChatProcessor ChatProcessor
        {
            get { return m_pChatProcessor; }
        }
        public CRelationMgr RelationMgr
        {
            get { return m_oRelationMgr; }
        }
        public CRelationProcessor RelationProcessor
        {
            get { return m_oRelationProcessor; }
        }
        public FriendProcessor FriendProcessor
        {
            get { return m_pFriendProcessor; }
        }
        public FriendshipProcessor FriendshipProcessor
        {
            get { return m_pFriendshipProcessor; }
        }
        public GuildProcessor GuildProcessor
        {
            get { return m_pGuildProcessor; }
        }
        public GuardProcessor GuardProcessor
        {
            get { return m_pGuardProcessor; }
        }
        public CServerCfgMgr ServerCfgMgr
        {
            get { return m_oServerCfgMgr; }
        }
        public DianJinProcessor DianJinProcessor
        {
            get { return m_pDianJinProcessor; }
        }
        public NoticeProcessor NoticeProcessor
        {
            get { return m_pNoticeProcessor; }
        }
        public CPlayerAiTimer PlayerAiTimer
        {
            get { return m_pPlayerAiTimer; }
        }
        public CSecTime StartServerTime
        {
            get { return m_oStartServerTime; }
        }
        public CTianTiProcessor TianTiProcessor
        {
            get { return m_pTianTiProcessor; }
        }
        public CPK3V3Processor PK3V3Processor
        {
            get { return m_pPK3V3Processor; }
        }
        public CPK2V2Processor PK2V2Processor
        {
            get { return m_pPK2V2Processor; }
        }
       
        public CReBuyMgr CReBuyMgr
        {
            get { return m_pReBuyMgr; }
        }
        public CampaignWarProcessor CampaignWarProcessor
        {
            get { return m_pCampaignWarProcessor; }
        }
        /// <summary>
        /// Settable from outside, replacing the manager Init built.
        /// </summary>
        public LuaMgr LuaMgr
        {
            get { return m_oLuaMgr; }
            set { m_oLuaMgr = value; }
        }
        public NewMeridianTable NewMeridianTableMgr
        {
            get { return newMeridianTable; }
        }
        public NewCollateralsTable NewCollateralsTableMgr
        {
            get { return newCollateralsTable; }
        }
        public NewEnchantTable NewEnchantTableMgr
        {
            get { return newEnchantTable; }
        }
        public QingyuanBeRestrictedTable QingyuanBeRestrictedTableMgr
        {
            get { return qingyuanBeRestrictedTable; }
        }
        /// <summary>
        /// Conditional: calls to BeginSample and EndSample, and their argument evaluation, are
        /// removed unless ENABLE_PROFILER is defined where they are called.
        /// </summary>
        [System.Diagnostics.Conditional("ENABLE_PROFILER")]
        public void BeginSample(string name)
        {
            m_oClientCallBack.BeginSample(name);
        }
        [System.Diagnostics.Conditional("ENABLE_PROFILER")]
        public void EndSample()
        {
            m_oClientCallBack.EndSample();
        }
        /// <summary>
        /// Reused by CloseSession; its one-shot firing follows m_dwCloseSessionTimerInterval.
        /// </summary>
        public CCloseSessionTimer m_oCloseSessionTimer = new CCloseSessionTimer();
        public ItemTable m_oItemTable = new ItemTable();
        public ShopTable m_oShopTable = new ShopTable();
        public ShopGoodsTable m_oShopGoodsTable = new ShopGoodsTable();
        public RewardStarConditionMgr m_oRewardStarConditionMgr = new RewardStarConditionMgr();
        public CRelationProcessor m_oRelationProcessor = new CRelationProcessor();
        public CServerCfgMgr m_oServerCfgMgr = new CServerCfgMgr();
        //服务器配置。

        public SortedDictionary<string, ushort> m_oMapAddressFilter = new SortedDictionary<string, ushort>();
        /// <summary>
        /// Link ID to address, added on a successful SessionConnect and removed on close.
        /// </summary>
        public SortedDictionary<uint, CAddressInfo> m_oMapAddressInfo = new SortedDictionary<uint, CAddressInfo>();
        /// <summary>
        /// Delays in the units the timer manager uses: close-session wait, cross-processing timeout
        /// and account-list timeout.
        /// </summary>
        public static uint m_dwCloseSessionTimerInterval = 3000;
        public static uint m_dwCrossProcessingTimerInterval = 10000;
        public static uint m_dwReqAccountBriefInfoListTimerInterval = 10000;


        /// <summary>
        /// Connect timeouts for TCP and non-TCP mode, and the connect retry interval.
        /// </summary>
        public static uint m_dwTcpTimeOutSecond = 8000;
        public static uint m_dwUdpTimeOutSecond = 3000;
        public static uint m_dwConnectTimeOutSecond = 10000;

        /// <summary>
        /// Repeat count of the connect timer in _SessionConnectServer.
        /// </summary>
        public static uint m_dwReConnectServerCount = 10;
        /// <summary>
        /// Failed attempts before OnConnectTimer switches to TCP mode.
        /// </summary>
        public static uint m_dwUdpConnectServerCount = 1;
        /// <summary>
        /// Guards _Connect against re-entry; OnSessionClose also checks it before forcing a retry.
        /// </summary>
        public bool m_bConnecting;
        public uint m_dwCurUdpConnectServerFailCount;
        /// <summary>
        /// Transport mode restored at the start of each fresh connect.
        /// </summary>
        public static bool m_bDefaultUseTcpMode = false;


        /// <summary>
        /// ushort.MaxValue means no link; the send methods check it.
        /// </summary>
        public ushort m_wZoneID;
        /// <summary>
        /// Next sequence for a queued send; reset to 1 on each new link.
        /// </summary>
        public uint m_dwNextSendProtocolSeq;
        /// <summary>
        /// Highest contiguous sequence accepted by CanRecvPtc; reset to 0 on each new link.
        /// </summary>
        public uint m_dwHasRecvMaxProtocolSeq;
        public List<AccountBriefInfo> m_oVecAccountBriefInfo;

        /// <summary>
        /// Sent but unacknowledged sequenced traffic in ascending sequence order; trimmed from the
        /// head by OnProcessPtcAckRecvSeq and resent on connect.
        /// </summary>
        public LinkedList<CWaitProtocol> m_oVecWaitProtocol = new LinkedList<CWaitProtocol>();
        /// <summary>
        /// Ack timer interval, the queue size multiple that triggers an ack request from the send
        /// methods, and the minimum queue size for the request to be sent.
        /// </summary>
        public static uint m_dwAckSendDataTimerInterval = 150000;
        public static uint m_dwSendReqPtcRecvCount = 150;
        public static uint m_dwOnTimerSendReqPtcRecvCount = 150;
        /// <summary>
        /// Interval of the long reply timer.
        /// </summary>
        public static uint m_dwLongPtcWaitReplyTimerInterval = 12000;

        /// <summary>
        /// Reused for every fresh connect; its core pointer and zone are set in
        /// _SessionConnectServer.
        /// </summary>
        public CConnectTimer m_pConnectTimer = new CConnectTimer();
        public CReqAccountBriefInfoListTimer m_pReqAccountBriefInfoListTimer = new CReqAccountBriefInfoListTimer();
        public CCorePtcWaitReplyTimer m_pPtcWaitReplyTimer;
        public CCoreLongPtcWaitReplyTimer m_pLongPtcWaitReplyTimer;
        public DianJinProcessor m_pDianJinProcessor;
        public NoticeProcessor m_pNoticeProcessor;
        public CPlayerAiTimer m_pPlayerAiTimer;
        public CTianTiProcessor m_pTianTiProcessor;
        public CPK3V3Processor m_pPK3V3Processor;
        public CPK2V2Processor m_pPK2V2Processor;
        private ShenDiaoProcessor m_pShenDiaoProcessor;
        public CReBuyMgr m_pReBuyMgr;
        public CampaignWarProcessor m_pCampaignWarProcessor;
        public int m_nLastCount;
        public uint m_dwLastLockUnitID;
        private CChangeNetModeTimer m_oChangeNetModeTimer;
        public bool m_bIsDebug;
        /// <summary>
        /// Delay before the address filter is cleared.
        /// </summary>
        public static uint m_dwAddressFilterTimerInterval = 15000;
        public static uint m_dwChangeNetModeInterval = 60000;

        public LuaMgr m_oLuaMgr;
        public CAckSendDataTimer m_oAckSendDataTimer = new CAckSendDataTimer();
        /// <summary>
        /// Reused by StartNetTest and StopNetTest.
        /// </summary>
        public CNetTestTimer m_oNetTestTimer = new CNetTestTimer();
        private ClassTest m_oTest = new ClassTest();

        public NewMeridianTable newMeridianTable;
        public NewEnchantTable newEnchantTable;
        public NewCollateralsTable newCollateralsTable;
        public QingyuanBeRestrictedTable qingyuanBeRestrictedTable;
        /// <summary>
        /// Scene state saved by OnAfterEnterScene for OnStartScene.
        /// </summary>
        private ulong m_qwSceneID;
        private ushort m_wMapID;
        private NtfEnterSceneInfo m_oNtfEnterSceneInfo;
        public static string IP_PRE = "";

        private bool m_bIsInit2;
        /// <summary>
        /// Static, so every instance shares it.
        /// </summary>
        public static string sm_strEncryptKey;
        public ICoreCallBack m_oClientCallBack;
        public CAccount m_oAccount;
        public string m_strResourceDirPath;
        public CSecTime m_oStartServerTime;
        /// <summary>
        /// Used as the login token for cross-server logins; set through CrossSessionKey.
        /// </summary>
        public string m_strCrossSessionKey;
        /// <summary>
        /// True from ReturnLocalServer until OnEnterScene; suppresses client notices meanwhile.
        /// </summary>
        private bool m_bReturnLocalServerProcessing;
        public CCrossProcessingTimer m_pCrossProcessingTimer;
        /// <summary>
        /// Set by StartCrossServer, cleared by ReturnLocalServer; OnSessionClose uses it to decide
        /// whether to return home.
        /// </summary>
        private bool m_bIsCross;
        public CTimerMgr m_pTimerMgr;
        public bool m_bSmallClient;
        public INetServerProcessor m_pNetServerProcessor;
        public uint m_dwTcpLinkID;
        public IPAddress m_dwIP;
        public ushort m_wPort;
        public string m_strPlatform;
        public string m_strMac;
        public ushort m_wOs;
        public ulong m_qwSessionID;
        public CEventProcessor m_oEventProcessor;
        public CPathmgr m_oPathMgr;
        public uint m_dwFrameBeginTime;
        public CScene m_poScene;
        /// <summary>
        /// Map left last; compared against the new map in the enter and start methods.
        /// </summary>
        public ushort m_wLastMapID;
        public MapCfgTable m_poMapTableMgr;
        public RoleTable m_poRoleTableMgr;
        public core.common.skill.SkillManager m_oSkillManager;
        public CampaignProcessor m_poCampaign;
        public WuShuangProcessor m_poWuShuang;
        public EnChouProcessor m_poEnChou;
        public TaoHuaProcessor m_pTaoHua;
        public ArenaProcessor m_poArena;
        public ZhengBaProcessor m_poZhengBa;
        public YaBiaoProcessor m_poYaBiao;
        public CChapterMgr m_oChapterMgr;
        public HundredsTowersProcessor m_poHundredsTowers;
        public HeroChainProcessor m_pHeroChainProcessor;
        public CrazyOpenBoxProcessor m_pCrazyOpenBoxProccessor;
        public DailyPayRewardProcessor m_pDailyPayRewardProcessor;
        public CUnitFactory m_oUnitFactory;
        public IAiController m_pAiController;
        public CGmProcessor m_oGmProcessor;
        public AttributeGrowMgr m_poAttributeGrowMgr;
        public core.process.ProcessManager processManager;
        public CAiCfgMgr m_pAiCfgMgr;
        public CAiEffectMgr m_pAiEffectMgr;
        public CAiConditionMgr m_pAiConditionMgr;
        public KungfuMgr m_oKungfuMgr;
        public CTableMgr m_oTableMgr;
        public ChatProcessor m_pChatProcessor;
        public CRelationMgr m_oRelationMgr;
        public FriendProcessor m_pFriendProcessor;
        public FriendshipProcessor m_pFriendshipProcessor;
        public GuildProcessor m_pGuildProcessor;
        public GuardProcessor m_pGuardProcessor;
        public CAddressFilterTimer m_oAddressFilterTimer;

        public string CrossSessionKey
        {
            get { return m_strCrossSessionKey; }
            set { m_strCrossSessionKey = value; }
        }

        public INetServerProcessor NetServerProcessor
        {
            get { return m_pNetServerProcessor; }
        }
        public ShenDiaoProcessor ShenDiaoProcessor
        {
            get { return m_pShenDiaoProcessor; }
        }
        public UInt16 ZoneID
        {
            get { return m_wZoneID; }
        }
        #region CSharp Function
        /// <summary>
        /// Reflection helpers for non-public instance members looked up on the runtime type of
        /// oInstance. Type.GetField returns null for an unknown name, so GetValue then throws
        /// NullReferenceException.
        /// </summary>
        public object GetPrivateField(object oInstance, string fieldName)
        {
            BindingFlags flag = BindingFlags.Instance | BindingFlags.NonPublic;
            Type type = oInstance.GetType();
            FieldInfo field = type.GetField(fieldName, flag);
            return field.GetValue(oInstance);
        }
        /// <summary>
        /// Convert.ChangeType adapts the value to the field type, so 3.7 stored into an int field
        /// becomes 4; values that cannot be converted throw.
        /// </summary>
        public void SetPrivateField(object oInstance, string fieldName,object value)
        {
            BindingFlags flag = BindingFlags.Instance | BindingFlags.NonPublic;
            Type type = oInstance.GetType();
            FieldInfo field = type.GetField(fieldName, flag);
            field.SetValue(oInstance, Convert.ChangeType(value,field.FieldType));
        }
        /// <summary>
        /// Non-public instance property read with no index arguments.
        /// </summary>
        public object GetPrivateProperty(object oInstance, string fieldName)
        {
            BindingFlags flag = BindingFlags.Instance | BindingFlags.NonPublic;
            Type type = oInstance.GetType();
            PropertyInfo property = type.GetProperty(fieldName, flag);
            return property.GetValue(oInstance, null);
        }
        public void SetPrivateProperty(object oInstance, string fieldName, object value)
        {
            BindingFlags flag = BindingFlags.Instance | BindingFlags.NonPublic;
            Type type = oInstance.GetType();
            PropertyInfo property = type.GetProperty(fieldName, flag);
            property.SetValue(oInstance, Convert.ChangeType(value, property.PropertyType), null);
        }
        /// <summary>
        /// Overloads for zero to eight arguments all funnel into _CallPrivateMethod.
        /// </summary>
        public object CallPrivateMethod(object oInstance, string funName)
        {
            return _CallPrivateMethod(oInstance, funName);
        }
        public object CallPrivateMethod(object oInstance, string funName,object param1)
        {
            return _CallPrivateMethod(oInstance, funName,param1);
        }
        public object CallPrivateMethod(object oInstance, string funName, object param1, object param2)
        {
            return _CallPrivateMethod(oInstance, funName, param1, param2);
        }
        public object CallPrivateMethod(object oInstance, string funName, object param1, object param2,object param3)
        {
            return _CallPrivateMethod(oInstance, funName, param1, param2, param3);
        }
        public object CallPrivateMethod(object oInstance, string funName, object param1, object param2, object param3, object param4)
        {
            return _CallPrivateMethod(oInstance, funName, param1, param2, param3, param4);
        }
        public object CallPrivateMethod(object oInstance, string funName, object param1, object param2, object param3, object param4, object param5)
        {
            return _CallPrivateMethod(oInstance, funName, param1, param2, param3, param4, param5);
        }
        public object CallPrivateMethod(object oInstance, string funName, object param1, object param2, object param3, object param4, object param5, object param6)
        {
            return _CallPrivateMethod(oInstance, funName, param1, param2, param3, param4, param5,param6);
        }
        public object CallPrivateMethod(object oInstance, string funName, object param1, object param2, object param3, object param4, object param5, object param6,object param7)
        {
            return _CallPrivateMethod(oInstance, funName, param1, param2, param3, param4, param5, param6, param7);
        }
        public object CallPrivateMethod(object oInstance, string funName, object param1, object param2, object param3, object param4, object param5, object param6, object param7,object param8)
        {
            return _CallPrivateMethod(oInstance, funName, param1, param2, param3, param4, param5, param6, param7, param8);
        }
        /// <summary>
        /// Type.GetMethod by name throws AmbiguousMatchException for overloaded names. Each
        /// argument is converted in place to its declared parameter type, so funtest2 called with
        /// 1.0 and 2.0 receives the ints 1 and 2. Fewer arguments than parameters fail with
        /// IndexOutOfRangeException, more fail in Invoke.
        /// </summary>
        private object _CallPrivateMethod(object oInstance,string funName, params object[] param)
        {
            BindingFlags flag = BindingFlags.Instance | BindingFlags.NonPublic;
            Type type = oInstance.GetType();
            MethodInfo method = type.GetMethod(funName, flag);
            ParameterInfo[] paraminfoArray = method.GetParameters();
            for (int i = 0; i < paraminfoArray.Length; i++)
            {
                param[i] = Convert.ChangeType(param[i], paraminfoArray[i].ParameterType);
            }
            return method.Invoke(oInstance,param);
        }
        private int test1 = 0;
        private int test2 = 0;
        private int Test2
        {
            get { return test2; }
            set { test2 = value; }
        }
        private void funtest()
        {
            Console.WriteLine("hello");
        }
        /// <summary>
        /// The funtest methods print their arguments and return the first one.
        /// </summary>
        private int funtest1(int t1)
        {
            Console.WriteLine("hello, {0}", t1);
            return t1;
        }
        private int funtest2(int t1,int t2)
        {
            Console.WriteLine("hello, {0}, {1}", t1,t2);
            return t1;
        }
        private int funtest3(int t1, int t2 ,int t3)
        {
            Console.WriteLine("hello, {0}, {1}, {2}", t1, t2, t3);
            return t1;
        }
        private int funtest4(int t1, int t2, int t3, int t4)
        {
            Console.WriteLine("hello, {0}, {1}, {2}, {3}", t1, t2, t3, t4);
            return t1;
        }

        #endregion

        /// <summary>
        /// 请求历史排行榜信息
        /// </summary>
        public void GetHistoryRank(UInt32 eType, UInt32 dwSeason)
        {
            // The numeric form is cast to EPKType unchecked.
            GetHistoryRank((EPKType)eType, dwSeason);
        }
        public void GetHistoryRank(EPKType eType, UInt32 dwSeason)
        {
            PtcC2MReq_GetHistoryRankInfo oPtc = new PtcC2MReq_GetHistoryRankInfo();
            oPtc.m_eType = eType;
            oPtc.m_dwSeasonID = dwSeason;
            SendProtocol(oPtc);
        }
        /// <summary>
        /// Sends the same query in both the M and B request forms; the second needs m_oAccount for
        /// the account ID.
        /// </summary>
        public void TestGetHistoryRank(UInt32 dwSeason, UInt32 eType)
        {
            PtcC2MReq_GetHistoryRankInfo oPtc = new PtcC2MReq_GetHistoryRankInfo();
            oPtc.m_eType = (EPKType)eType;
            oPtc.m_dwSeasonID = dwSeason;
            SendProtocol(oPtc);

            PtcC2BReq_GetHistoryRankInfo oPtcB = new PtcC2BReq_GetHistoryRankInfo();
            oPtcB.m_qwAccountID = m_oAccount.GetAccountID();
            oPtcB.m_eType = (EPKType)eType;
            oPtcB.m_dwSeasonID = dwSeason;
            SendProtocol(oPtcB);
        }
        public void GetHistoryRankRewardInfo()
        {
            PtcC2MReq_GetHistoryRankRewardInfo oPtc = new PtcC2MReq_GetHistoryRankRewardInfo();
            SendProtocol(oPtc);
        }
    }
}
