/*
 * Provides a SortedSet<T> backed by a SortedDictionary<T,T> in which each value is stored as its
 * own key, and the abstract CRpc template that each RPC type derives from. A CRpc keeps one
 * argument object and one result object that are reused across calls. On the receiving side,
 * CProtocolProcessor sets the handle and link ID, clears the delay flag and clones a fresh result
 * before the handler runs. DelayRpc lets a handler postpone its reply through the server
 * processor.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace OBBENOR
{
    public class SortedSet<T> : IEnumerable where T : IComparable
    {
        System.Collections.IEnumerator  IEnumerable.GetEnumerator()
        {
            return m_oDic.Keys.GetEnumerator();
        }

        /// <summary>
        /// Keys come out in ascending order by T's CompareTo. Returning the struct enumerator lets
        /// foreach run without boxing.
        /// </summary>
        public SortedDictionary<T, T>.KeyCollection.Enumerator GetEnumerator()
        {
            return m_oDic.Keys.GetEnumerator();
        }

        /// <summary>
        /// A duplicate returns false and leaves the set unchanged. A null value makes
        /// SortedDictionary throw ArgumentNullException.
        /// </summary>
        public bool Add(T val)
        {
            if (m_oDic.ContainsKey(val))
            {
                return false;
            }
            m_oDic.Add(val, val);
            return true;
        }

        public void Clear()
        {
            m_oDic.Clear();
        }

        public bool Contains(T val)
        {
            return m_oDic.ContainsKey(val);
        }

        public bool Remove(T Val)
        {
            if (false == Contains(Val))
            {
                return false;
            }
            m_oDic.Remove(Val);
            return true;
        }

        public int Count
        {
            get
            {
                return m_oDic.Count;
            }
        }

        private SortedDictionary<T, T> m_oDic = new SortedDictionary<T,T>();
    }
    public abstract class CRpc
    {
        private UInt32 m_dwProtocolID;
        private CData m_pArg;
        private CData m_pRes;

        private UInt32 m_dwRpcHandle;
        private UInt32 m_dwTcpLinkID;
        private bool m_bDelay;

        /// <summary>
        /// An empty result built once from m_pRes.CreateData and then used as the source for every
        /// CreateNewRes clone.
        /// </summary>
        private CData m_pNullRes;

        private INetServerProcessor m_pNetServerProcessor;

        /// <summary>
        /// m_dwRpcHandle keeps its default of 0 until SetRpcHandle is called. SetNetServerProcessor
        /// must be called before DelayRpc, which calls the processor without checking for null.
        /// </summary>
        public CRpc(UInt32 dwProtocolID, CData pArg, CData pRes)
        {
        	m_dwProtocolID = dwProtocolID;
            m_pArg = pArg;
            m_pRes = pRes;
            m_bDelay = false;
            m_pNetServerProcessor = null;

            m_dwTcpLinkID = 0;
            m_bDelay = false;
            m_pNullRes = null;
        }

        public virtual bool IsCanCache()
        {
            return false;
        }

        public virtual bool IsWaitReply()
        {
            return false;
        }

        public virtual UInt16 GetProfileLevel()
        {
            return 0;
        }

        public CData GetArg()
        {
            return m_pArg;
        }

        public CData GetRes()
        {
            return m_pRes;
        }
        /// <summary>
        /// Replaces m_pRes with a clone of the empty prototype, so each incoming call writes into a
        /// new result object. If m_pRes was null from the start, GetNullRes returns null and the
        /// Clone call throws NullReferenceException.
        /// </summary>
        public CData CreateNewRes()
        {
            return m_pRes = GetNullRes().Clone();
        }

        /// <summary>
        /// The prototype is built from m_pRes on first use and cached. It is not rebuilt later,
        /// even after CreateNewRes has replaced m_pRes.
        /// </summary>
        public CData GetNullRes()
        {
	        if(m_pNullRes == null)
	        {
		        if(m_pRes == null)
		        {
			        return null;
		        }
		        m_pNullRes = m_pRes.CreateData();
	        }
	        return m_pNullRes;
        }

        public UInt32 GetProtocolID()
        {
        	return m_dwProtocolID;
        }

        public abstract string GetName();        
        public abstract CRpc Create();
        public abstract void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg);
        public abstract void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes);
        public abstract void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes);
        public abstract UInt32 GetTimeOut();

        /// <summary>
        /// Sets the flag that makes _ProcessRpc skip its immediate reply, then passes the current
        /// protocol ID, link ID, handle and timeout to the processor.
        /// </summary>
        public UInt32 DelayRpc()
        {
	        m_bDelay = true;
	        return m_pNetServerProcessor.DelayRpc(m_dwProtocolID, m_dwTcpLinkID, m_dwRpcHandle, GetTimeOut());
        }

        public void ResetDelayRpcFlag()
        {
        	m_bDelay = false;
        }

        public bool IsDelayRpc()
        {
        	return m_bDelay;
        }

        public void SetRpcHandle(UInt32 dwRpcHandle)
        {
        	m_dwRpcHandle = dwRpcHandle;
        }

        public void SetTcpLinkID(UInt32 dwTcpLinkID)
        {
        	m_dwTcpLinkID = dwTcpLinkID;
        }

        public void SetNetServerProcessor(INetServerProcessor pNetServerProcessor)
        {
        	m_pNetServerProcessor = pNetServerProcessor;
        }
        public INetServerProcessor GetNetServerProcessor()
        {
            return m_pNetServerProcessor;
        }
    }
}
