/*
 * Owns the client links, gives each a numeric ID, and turns their connect, receive and close
 * reports into events delivered on the caller's thread. Linkers call OnConnect, OnRecv and
 * OnClose, which fill pooled CTcpEvent objects and enqueue them under a lock. ProcessMessage
 * closes sockets in the wait-close map, lets each linker poll, then drains a bounded number of
 * events to the ITcpCallBack given to Init and returns each event to its pool. Init must run
 * before Connect, and Close either tears a link down at once or defers it through a repeating
 * timer while the send buffer drains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace OBBENOR
{
    public class CTcpProcessor : ITcpProcessor, ITcpCallBack
    {
        private bool m_bInit;
        private ITcpCallBack m_pTcpCallBack;
        /// <summary>
        /// Filled by linker callbacks and drained by ProcessMessage; enqueue and dequeue go through
        /// m_pTcpEventLock.
        /// </summary>
        private Queue<CTcpEvent> m_oTcpEventQueue;
        /// <summary>
        /// Incremented before each new link, so IDs start at 1 and Connect can use 0 to mean
        /// failure.
        /// </summary>
        private uint m_dwCurMaxTcpLinkID;
        private Dictionary<uint, CTcpLinker> m_oDicTcpLinker;
        /// <summary>
        /// Holds the same linkers as the dictionary so ProcessMessage can walk them by index.
        /// </summary>
        private List<CTcpLinker> m_oListTcpLinker;
        private CThreadLock m_pTcpEventLock;
        private CTimerMgr m_oTimerMgr;

        private CCacheObjMgr<CTcpEvent> m_oTcpEventCacheMgr = new CCacheObjMgr<CTcpEvent>();
        /// <summary>
        /// Receive events come from their own pool so their grown buffers are reused by later
        /// receives rather than sitting in connect or close events.
        /// </summary>
        private CCacheObjMgr<CTcpEvent> m_oRecvTcpEventCacheMgr = new CCacheObjMgr<CTcpEvent>();
        public object CreateTcpEventCacheObj() { return new CTcpEvent(); }

        /// <summary>
        /// Connect picks the linker type from these: with m_bUseTcpMode false, the default, a
        /// CPollUdpLinker is created; otherwise m_bUsePollMode chooses the polling or the async TCP
        /// linker.
        /// </summary>
        public static bool m_bUsePollMode = true;
        public static bool m_bUseTcpMode = false;

        /// <summary>
        /// Applied to each TCP socket's buffer sizes in the linker's Init; 400 * 1024 is 409600
        /// bytes.
        /// </summary>
        public static int SOCKET_SEND_BUF_SIZE = 400 * 1024;
        public static int SOCKET_RECV_BUF_SIZE = 400 * 1024;

        public bool Init(ITcpCallBack pTcpCallBack, CTimerMgr pTimerMgr)
        {
            // Running UnInit first means a second Init tears down links left from an earlier one.
            UnInit();

            m_oTcpEventCacheMgr.Init(true, CreateTcpEventCacheObj);
            m_oRecvTcpEventCacheMgr.Init(true, CreateTcpEventCacheObj);

            m_pTcpCallBack = pTcpCallBack;
            m_oTcpEventQueue = new Queue<CTcpEvent>();

            m_pTcpEventLock = new CThreadLock();

            m_oDicTcpLinker = new Dictionary<uint, CTcpLinker>();
            m_oListTcpLinker = new List<CTcpLinker>();
            m_oTimerMgr = pTimerMgr;

            m_dwCurMaxTcpLinkID = 0;
            m_bInit = true;

            return true;
        }
        public CTimerMgr GetTimerMgr()
        {
            return m_oTimerMgr;
        }
        public void UnInit()
        {
            if (m_oDicTcpLinker != null)
            {
                foreach (var pair in m_oDicTcpLinker)
                {
                    pair.Value.UnInit();
                }
            }
            m_pTcpCallBack = null;
            m_oTcpEventQueue = null;
            m_pTcpEventLock = null;
            m_oDicTcpLinker = null;
            m_oListTcpLinker = null;
            m_oTimerMgr = null;
            m_dwCurMaxTcpLinkID = 0;

            m_bInit = false;
        }
        public uint Connect(IPAddress dwRemoteIP, UInt16 wRemotePort, uint dwMsecTimerOut)
        {
            if (!m_bInit)
            {
                return 0;
            }
            CTcpLinker pTcpLinker = null;
            if (m_bUseTcpMode)
            {
                if (m_bUsePollMode)
                {
                    pTcpLinker = new CPollTcpLinker();
                }
                else
                {
                    pTcpLinker = new CAsyncTcpLinker();
                }
            }
            else
            {
                pTcpLinker = new CPollUdpLinker();
            }

            // The counter advances even when the linker's Init then fails and 0 is returned.
            m_dwCurMaxTcpLinkID++;

            m_oDicTcpLinker.Add(m_dwCurMaxTcpLinkID, pTcpLinker);
            m_oListTcpLinker.Add(pTcpLinker);

            if (!pTcpLinker.Init(this, m_dwCurMaxTcpLinkID, dwRemoteIP, wRemotePort, dwMsecTimerOut))
            {
                return 0;
            }
            return m_dwCurMaxTcpLinkID;
        }
        public bool HasLink(uint dwTcpLinkID)
        {
            CTcpLinker pTcpLinker = _GetTcpLinker(dwTcpLinkID);
            if (pTcpLinker == null)
            {
                return false;
            }
            return true;
        }
        public bool Send(uint dwTcpLinkID, byte[] pData, int nLen)
        {
            CTcpLinker pTcpLinker = _GetTcpLinker(dwTcpLinkID);
            if (pTcpLinker == null)
            {
                return false;
            }
            return pTcpLinker.Send(pData, nLen);
        }
        public bool Close(uint dwTcpLinkID, bool bForce = false)
        {
            CTcpLinker pTcpLinker = _GetTcpLinker(dwTcpLinkID);
            if (pTcpLinker == null)
            {
                m_pTcpCallBack.OnClose(dwTcpLinkID);
                return false;
            }
            // With bForce or an empty send buffer the link is uninitialised and removed from both
            // collections right away.
            if (bForce || pTcpLinker.SendBufRemain() == 0)
            {
                pTcpLinker.UnInit();
                m_oDicTcpLinker.Remove(dwTcpLinkID);
                int index = 0;
                for (index = 0; index < m_oListTcpLinker.Count; index++) { if (m_oListTcpLinker[index] == pTcpLinker) { m_oListTcpLinker.RemoveAt(index); } }
                pTcpLinker = null;
            }
            else
            {
                // Only one close timer is created per link; further Close calls while it runs just
                // return true, and its firings call back into Close until the buffer drains or the
                // third firing forces it.
                if (pTcpLinker.m_pCloseTcpLinkTimer == null)
                {
                    pTcpLinker.m_pCloseTcpLinkTimer = new CCloseTcpLinkTimer();
                    pTcpLinker.m_pCloseTcpLinkTimer.m_pTcpProcessor = this;
                    pTcpLinker.m_pCloseTcpLinkTimer.m_dwTcpLinkID = dwTcpLinkID;
                    m_oTimerMgr.SetTimer(pTcpLinker.m_pCloseTcpLinkTimer, "CloseTcpLinkTimer", 1000, UInt32.MaxValue, 0);
                }
            }
            return true;
        }
        public uint ProcessMessage(uint dwCount)
        {
            // 处理socket的关闭
            if (CPollUdpLinker.sm_oMapWaitCloseSocket.Count() > 0)
            {
                int curTick = System.Environment.TickCount;
                List<int> oWaitRemoveList = new List<int>();
                foreach (var pair in CPollUdpLinker.sm_oMapWaitCloseSocket)
                {
                    // Tick counts are subtracted rather than compared, so a socket added at tick
                    // 1000 closes at tick 4000 when the wait time is 2000, since 3000 is greater
                    // than 2000.
                    if (curTick - pair.Key > CPollUdpLinker.m_nCloseWaitTime)
                    {
                        oWaitRemoveList.Add(pair.Key);
                        pair.Value.Close();
                    }
                }
                // Keys are removed after the loop so the map is not modified while it is being
                // enumerated.
                for (int i = 0; i < oWaitRemoveList.Count; i++)
                {
                    CPollUdpLinker.sm_oMapWaitCloseSocket.Remove(oWaitRemoveList[i]);
                }
            }

            uint dwMsgNum = 0;

            // Poll linkers do all their socket IO in this call, and their callbacks add to the
            // queue drained below.
            for (uint i = 0; i < m_oListTcpLinker.Count; i++)
            {
                m_oListTcpLinker[(int)i].ProcessMsg();
            }

            // At most dwCount events are handled per call; with dwCount 10 and 25 queued, 10 are
            // delivered and 15 wait for the next call.
            while (dwMsgNum < dwCount)
            {
                if (m_oTcpEventQueue.Count <= 0) { break; }

                m_pTcpEventLock.Lock();
                CTcpEvent pTcpEvent = m_oTcpEventQueue.Dequeue();
                m_pTcpEventLock.UnLock();
                dwMsgNum++;
                switch (pTcpEvent.m_eTcpEventType)
                {
                    case ETcpEventType.ETET_CONNECT:
                        {
                            CTcpLinker pTcpLinker = _GetTcpLinker(pTcpEvent.m_dwTcpLinkID);
                            if (pTcpLinker != null)
                            {
                                // Killing the connect timer keeps it from later closing a link
                                // that did connect.
                                m_oTimerMgr.KillTimer(pTcpLinker.ConnectTimer);
                                pTcpLinker.ConnectTimer = null;
                            }
                            if (m_pTcpCallBack != null)
                            {
                                m_pTcpCallBack.OnConnect(pTcpEvent.m_dwTcpLinkID);
                            }
                        }
                        break;
                    case ETcpEventType.ETET_CLOSE_LINK:
                        {
                            // Close is not forced here, so a link with queued send data gets the
                            // graceful close timer rather than immediate teardown.
                            Close(pTcpEvent.m_dwTcpLinkID);
                            if (m_pTcpCallBack != null)
                            {
                                m_pTcpCallBack.OnClose(pTcpEvent.m_dwTcpLinkID);
                            }
                        }
                        break;
                    case ETcpEventType.ETET_RECV:
                        {
                            if (m_pTcpCallBack != null)
                            {
                                m_pTcpCallBack.OnRecv(pTcpEvent.m_dwTcpLinkID, pTcpEvent.m_RecvBuf, (int)pTcpEvent.m_dwRecvUsed);
                            }
                        }
                        break;
                }

                // Each event goes back to the pool it came from, so receive buffers stay with
                // receive events.
                if (pTcpEvent.m_eTcpEventType != ETcpEventType.ETET_RECV)
                {
                    m_oTcpEventCacheMgr.Release(pTcpEvent);
                }
                else
                {
                    m_oRecvTcpEventCacheMgr.Release(pTcpEvent);
                }
            }
            return dwMsgNum;
        }
        public IPEndPoint GetRemoteInfo(uint dwTcpLinkID)
        {
            CTcpLinker pTcpLinker = _GetTcpLinker(dwTcpLinkID);
            if (pTcpLinker == null)
            {
                return null;
            }
            return pTcpLinker.RemotePoint;
        }
        public void OnClose(uint dwTcpLinkID)
        {
            var pTcpEvent = m_oTcpEventCacheMgr.GetObj();

            pTcpEvent.m_eTcpEventType = ETcpEventType.ETET_CLOSE_LINK;
            pTcpEvent.m_dwTcpLinkID = dwTcpLinkID;
            // Before Init or after UnInit there is no lock or queue, and the close event is then
            // dropped.
            if (m_pTcpEventLock != null)
            {
                m_pTcpEventLock.Lock();
                m_oTcpEventQueue.Enqueue(pTcpEvent);
                m_pTcpEventLock.UnLock();
            }

        }
        public void OnConnect(uint dwTcpLinkID)
        {
            var pTcpEvent = m_oTcpEventCacheMgr.GetObj();
            pTcpEvent.m_eTcpEventType = ETcpEventType.ETET_CONNECT;
            pTcpEvent.m_dwTcpLinkID = dwTcpLinkID;

            m_pTcpEventLock.Lock();
            m_oTcpEventQueue.Enqueue(pTcpEvent);
            m_pTcpEventLock.UnLock();

        }
        public void OnRecv(uint dwTcpLinkID, byte[] pData, int nLen)
        {
            OnRecv(dwTcpLinkID, pData, 0, nLen);
        }
        public void OnRecv(uint dwTcpLinkID, byte[] pData, int nOffset, int nLen)
        {
            var pTcpEvent = m_oRecvTcpEventCacheMgr.GetObj();

            pTcpEvent.m_eTcpEventType = ETcpEventType.ETET_RECV;
            pTcpEvent.m_dwTcpLinkID = dwTcpLinkID;
            // The buffer only grows: an event holding 512 bytes reuses it for a 100-byte read with
            // m_dwRecvUsed 100, but a 2000-byte read gets a new 2000-byte array.
            if (nLen > pTcpEvent.m_dwRecvSize)
            {
                pTcpEvent.m_RecvBuf = new byte[(int)nLen];
                pTcpEvent.m_dwRecvSize = (uint)nLen;
            }
            pTcpEvent.m_dwRecvUsed = (uint)nLen;
            // The data is copied, so the linker may reuse its receive buffer as soon as this
            // returns.
            Array.Copy(pData, nOffset, pTcpEvent.m_RecvBuf, 0, (int)nLen);

            m_pTcpEventLock.Lock();
            m_oTcpEventQueue.Enqueue(pTcpEvent);
            m_pTcpEventLock.UnLock();

        }
        private CTcpLinker _GetTcpLinker(uint dwTcpLinkID)
        {
            CTcpLinker pTcpLinker = null;
            if (!m_oDicTcpLinker.TryGetValue(dwTcpLinkID, out pTcpLinker))
            {
                return null;
            }
            return pTcpLinker;
        }
    }
    public static class Network
    {
        public static ITcpProcessor CreateTcpProcessor()
        {
            return new CTcpProcessor();
        }
        /// <summary>
        /// Only clears the caller's reference; it does not call UnInit on the processor.
        /// </summary>
        public static void DestroyTcpProcessor(ref ITcpProcessor pTcpProcessor)
        {
            pTcpProcessor = null;
        }
    }
}
