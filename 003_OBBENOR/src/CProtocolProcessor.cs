/*
 * Handles the protocol and RPC traffic of one peer link. Outgoing protocols and RPC calls are
 * wrapped and handed to a format processor, which receives this object and so can reach its public
 * receive stream, compressor and cipher fields. Received bytes enter through OnRecv, and decoded
 * messages come back into _ProcessProtocol, _ProcessRpc or _ProcessLuaRpc, which dispatch them to
 * the peer link, to Lua functions through NetworkCallBack, and to delegates registered for the ID.
 * Each outgoing call takes a handle from an increasing counter and stores a pooled CRpcTimer under
 * that handle. The entry is removed and the timer returned to the pool when a reply arrives, when
 * the call times out, or when a later call names it as the old handle.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
    public class CProtocolProcessor
    {
        /// <summary>
        /// bStreamLink decides whether the raw byte[] Send overload may be used. With bEncrypt, two
        /// separate ARCFourSecurity objects receive the same key, so the send and receive
        /// directions each keep their own RC4 keystream position. m_bSecurity is true exactly when
        /// both ciphers exist.
        /// </summary>
        public CProtocolProcessor(bool bStreamLink, CPeerLink pPeerLink, CNetServerProcessor pNetServerProcessor, bool bEncrypt, bool bCompress, COctets oEncryptKey)
        {
            m_bStreamLink = bStreamLink;

            m_pPeerLink = pPeerLink;

            m_oRpcTimerMgr = new Dictionary<uint, CRpcTimer>();

            m_pNetServerProcessor = pNetServerProcessor;

            m_oRecvStream = pNetServerProcessor.CreateOctetsStream();
            m_oRecvStream.Clear();

            // These public parsing fields start cleared; none of this class's own methods read
            // them after construction.
            m_dwNextProtocolID = 0;
            m_dwNextProtocolLen = 0;
            m_bhasReadHead = false;
            m_bHasNetSessionID = false;

            m_pProtocolFormatProcessor = new CProtocolFormatProcessor();

            m_bSecurity = false;
            if (bEncrypt)
            {
                m_pEncryptor = new ARCFourSecurity();
                m_pEncryptor.SetParameter(oEncryptKey);
                m_pDecryptor = new ARCFourSecurity();
                m_pDecryptor.SetParameter(oEncryptKey);
                m_bSecurity = true;
            }

            m_bCompress = bCompress;
            if (m_bCompress)
            {
                // The algorithm comes from ConfigDefine. When bCompress is false, m_pCompressor
                // stays null.
                m_pCompressor = CCompressor.CreateCompressor(ConfigDefine.NETWORK_COMPRESS_ALGRITHM);
            }
        }

        /// <summary>
        /// Kills every pending RPC timer through the server's timer manager and then empties the
        /// map. A second call finds the map empty and does nothing.
        /// </summary>
        public void UnInit()
        {
            if (m_oRpcTimerMgr != null)
            {
                foreach (KeyValuePair<uint, CRpcTimer> kv in m_oRpcTimerMgr)
                {
                    m_pNetServerProcessor.GetTimerMgr().KillTimer(kv.Value);
                }
                m_oRpcTimerMgr.Clear();
            }
        }

        /// <summary>
        /// Both overloads send with session ID 0 and return the result of the four-argument Send
        /// unchanged.
        /// </summary>
        public bool Send(CProtocol roProtocol, uint dwPtcSeq)
        {
            if (false == this.Send(0, roProtocol.GetProtocolID(), roProtocol, dwPtcSeq))
            {
                return false;
            }
            return true;
        }
        public bool Send(uint dwProtocolID, IOctetsStream roOctetsStream, uint dwPtcSeq)
        {
            if (false == this.Send(0, dwProtocolID, roOctetsStream, dwPtcSeq))
            {
                return false;
            }
            return true;
        }
	
        /// <summary>
        /// Raw bytes are sent only on a stream link; on any other link this returns false without
        /// sending.
        /// </summary>
        public bool Send(byte[] strStream)
        {
            if(!m_bStreamLink)
            {
                return false;
            }
            return m_pProtocolFormatProcessor.Send(this, strStream);
        }
	
        /// <summary>
        /// Starts an RPC whose argument is a stream already serialised by Lua. The pooled timer is
        /// initialised in Lua mode with the caller's ID, timeout and name. The shared m_pArgRpcData
        /// then carries a caller tag with the new handle, followed by the stream bytes. The result
        /// of Send is not checked, so the handle is returned and the timer stays pending even if
        /// sending fails.
        /// </summary>
        public UInt32 CallLuaRpc(uint dwRpcID, uint dwRpcTimeOut, string strRpcName, IOctetsStream roOctetsStream, uint dwPtcSeq, uint dwOldRpcHandle)
        {
            CRpcTimer pRpcTimer = m_pNetServerProcessor.RpcTimerCacheObjMgr.GetObj();
		    pRpcTimer.Init(true, dwRpcID, dwRpcTimeOut, strRpcName, null, roOctetsStream, this, m_pNetServerProcessor.GetTimerMgr());
		
            // The first call on a link gets handle 1, the next gets 2, and so on. Dictionary.Add
            // throws ArgumentException if the handle is already in the map.
            m_dwCurMaxRpcTimerID++;
		    uint dwCurRpcHandle = m_dwCurMaxRpcTimerID;
		    m_oRpcTimerMgr.Add(dwCurRpcHandle, pRpcTimer);
		    pRpcTimer.SetRpcHandle(dwCurRpcHandle);

            // One CRpcData object is reused for every outgoing call on this link, so each call
            // overwrites what the previous call put into it.
            if (m_pArgRpcData == null)
            {
                m_pArgRpcData = new CRpcData();
            }
		    m_pArgRpcData.Init(true, dwCurRpcHandle, null, roOctetsStream);
		
		    // An old handle of 0 means there is no earlier call to replace. A handle that is not
		    // in the map, for example one that already timed out, is ignored.
		    if(dwOldRpcHandle != 0)
		    {
                CRpcTimer pOldRpcTimer = null;
                if (m_oRpcTimerMgr.TryGetValue(dwOldRpcHandle, out pOldRpcTimer))
			    {
                    m_oRpcTimerMgr.Remove(dwOldRpcHandle);
                    pOldRpcTimer.Destructor();
                    m_pNetServerProcessor.RpcTimerCacheObjMgr.Release(pOldRpcTimer);
			    }
		    }
		
		    this.Send(0, dwRpcID, m_pArgRpcData, dwPtcSeq);
		
		    return dwCurRpcHandle;
	    }
	
	    /// <summary>
	    /// Follows the same steps as CallLuaRpc for a C# RPC, but the timer keeps roArg and takes
	    /// its ID, timeout and name from the registered template. It returns 0 without sending when
	    /// the protocol info does not list dwRpcType as client-side or has no template for it. Real
	    /// handles start at 1, so 0 always means that nothing was sent.
	    /// </summary>
	    public uint CallRpc(uint dwRpcType, CData roArg, uint dwPtcSeq, uint dwOldRpcHandle)
	    {
		    if( false == m_pNetServerProcessor.GetProtocolInfoMgr().IsRpcClient(dwRpcType))
            {
                return 0;
            }
		    CRpc pRpc = m_pNetServerProcessor.GetProtocolInfoMgr().GetRpcTemplate(dwRpcType);
            if (null == pRpc)
            {
                return 0;
            }
		
		    CRpcTimer pRpcTimer = m_pNetServerProcessor.RpcTimerCacheObjMgr.GetObj();
		    pRpcTimer.Init(false, pRpc.GetProtocolID(), pRpc.GetTimeOut(), pRpc.GetName(), roArg, null, this, m_pNetServerProcessor.GetTimerMgr());
		
            m_dwCurMaxRpcTimerID++;
		    uint dwCurRpcHandle = m_dwCurMaxRpcTimerID;
		    m_oRpcTimerMgr.Add(dwCurRpcHandle, pRpcTimer);
		    pRpcTimer.SetRpcHandle(dwCurRpcHandle);

            if (m_pArgRpcData == null)
            {
                m_pArgRpcData = new CRpcData();
            }
		    m_pArgRpcData.Init(true, dwCurRpcHandle, roArg, null);
		
		    if(dwOldRpcHandle != 0)
		    {
                CRpcTimer pOldRpcTimer = null;
                if (m_oRpcTimerMgr.TryGetValue(dwOldRpcHandle, out pOldRpcTimer))
			    {
                    m_oRpcTimerMgr.Remove(dwOldRpcHandle);
                    pOldRpcTimer.Destructor();
                    m_pNetServerProcessor.RpcTimerCacheObjMgr.Release(pOldRpcTimer);
			    }
		    }
		
		    this.Send(0, dwRpcType, m_pArgRpcData, dwPtcSeq);
		
		    return dwCurRpcHandle;
	    }

        /// <summary>
        /// Passes the bytes to _OnRecv with bNeedDecrypt set to true.
        /// </summary>
        public void OnRecv(byte[] pData, int nLen)
        {
            this._OnRecv(pData, nLen, true);
        }

        /// <summary>
        /// For a C# RPC, the peer link's OnRpcTimeOut runs first. Lua's IsRpc then decides whether
        /// OnExtendRpcTimeOut should also run. For a Lua RPC, only Lua's OnRpcTimeOut runs, and it
        /// receives the original argument stream. After that, the timer is removed and pooled if it
        /// is still registered. When no template exists for a C# RPC, the method returns early and
        /// leaves the timer in the map.
        /// </summary>
        public void OnRpcTimeOut(bool bLuaRpc, uint dwRpcHandle, uint dwRpcID, CData roArg, IOctetsStream oOctetsStreamArg)
        {
            if (false == bLuaRpc)
            {
                //C#Rpc
                CRpc pRpc = m_pNetServerProcessor.GetProtocolInfoMgr().GetRpcTemplate(dwRpcID);
                if(pRpc == null)
                {
                    return ;
                }
                m_pPeerLink.OnRpcTimeOut(pRpc, roArg);
                //处理扩展的Lua Rpc
                object[] aoResult = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("IsRpc", dwRpcID);
                bool bIsExtendLuaRpc = false;
                if (aoResult != null && aoResult.Length >= 1)
                {
                    // The cast throws InvalidCastException if Lua's first return value is not a
                    // boolean.
                    bIsExtendLuaRpc = (bool)(aoResult[0]);
                }
                if (true == bIsExtendLuaRpc)
                {
                    try
                    {
                        m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("OnExtendRpcTimeOut", 
                            m_pNetServerProcessor.NetworkCallBack, m_pPeerLink.GetTcpLinkID(), dwRpcID, roArg);
                    }
                    catch (Exception) { }
                }
            }
            else
            {
                //Lua Rpc
                try
                {
                    m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("OnRpcTimeOut",
                        m_pNetServerProcessor.NetworkCallBack, m_pPeerLink.GetTcpLinkID(), dwRpcID, oOctetsStreamArg);
                }
                catch (Exception) { };
            }

            CRpcTimer pRpcTimer = null;
            if (false == m_oRpcTimerMgr.TryGetValue(dwRpcHandle, out pRpcTimer))
            {
                return;
            }
            if (null == pRpcTimer)
            {
                return;
            }
            m_oRpcTimerMgr.Remove(dwRpcHandle);
            pRpcTimer.Destructor();
            m_pNetServerProcessor.RpcTimerCacheObjMgr.Release(pRpcTimer);
        }

        public CNetServerProcessor GetNetServerProcessor()
        {
            return m_pNetServerProcessor;
        }

        /// <summary>
        /// Every send overload goes through the format processor and returns false when it is null.
        /// </summary>
        public bool Send(UInt64 qwSessionID, UInt32 dwProtocolID, CData roProtocolData, UInt32 dwPtcSeq)
        {
            if(m_pProtocolFormatProcessor == null)
            {
                return false;
            }
            return m_pProtocolFormatProcessor.Send(qwSessionID, this, dwProtocolID, roProtocolData, dwPtcSeq);
        }

        public bool Send(UInt64 qwSessionID, UInt32 dwProtocolID, IOctetsStream roOctetsStream, UInt32 dwPtcSeq)
        {
            if (m_pProtocolFormatProcessor == null)
            {
                return false;
            }
            return m_pProtocolFormatProcessor.Send(qwSessionID, this, dwProtocolID, roOctetsStream, dwPtcSeq);
        }

        public bool Send(IOctetsStream roSendStream)
	    {
	        if(this.m_pProtocolFormatProcessor == null)
	        {
	            return false;
	        }
	        return m_pProtocolFormatProcessor.Send(this, roSendStream);
	    }

        public bool StreamLink { get { return m_bStreamLink; } }
        public CPeerLink PeerLink { get { return m_pPeerLink; } }

        /// <summary>
        /// The map has a public setter, so replacing it loses track of any timers still held in the
        /// old map.
        /// </summary>
        public Dictionary<uint, CRpcTimer> RpcTimerMgr { get { return m_oRpcTimerMgr; } set { m_oRpcTimerMgr = value; } }
        public UInt32 CurMaxRpcTimerID { get { return m_dwCurMaxRpcTimerID; } set { m_dwCurMaxRpcTimerID = value; } }

        private bool m_bStreamLink;
        public CPeerLink m_pPeerLink;

        public IOctetsStream m_oRecvStream;
        public static IOctetsStream m_oRecvStream2 = null;
        public UInt32 m_dwNextProtocolID;
        public UInt32 m_dwNextProtocolLen;
        public bool m_bHasNetSessionID;
        public bool m_bhasReadHead;
        public bool m_bHasPtcSeq;

        private Dictionary<uint, CRpcTimer> m_oRpcTimerMgr;
        private UInt32 m_dwCurMaxRpcTimerID;
	
        public CNetServerProcessor m_pNetServerProcessor;
        public Byte[] m_pSendBuf;

        public bool m_bCompress;
        public bool m_bSecurity;
        public ICompressor m_pCompressor;
        public CSecurity m_pEncryptor;
        public CSecurity m_pDecryptor;
        /// <summary>
        /// Both objects are created on first use and then reused: m_oRpcTag for decoding every
        /// incoming RPC tag, and m_pArgRpcData for every outgoing call.
        /// </summary>
        CRpcTag m_oRpcTag;
        CRpcData m_pArgRpcData;

        private IProtocolFormatProcessor m_pProtocolFormatProcessor;

        private void _OnRecv(byte[] pData, int nLen, bool bNeedDecrypt)
	    {
            if (m_pProtocolFormatProcessor == null)
            {
                return;
            }
            m_pProtocolFormatProcessor._OnRecv(this, pData, 0, nLen, bNeedDecrypt);
        }
	
	    /// <summary>
	    /// Decodes the protocol body into pProtocol and returns false if decoding throws. Bytes
	    /// left after the C# fields are treated as Lua data. In that case Lua's IsOnlyLuaProcess
	    /// may claim the protocol and suppress the peer link's OnRecvProtocol. With no leftover
	    /// bytes, OnRecvProtocol always runs. The leftover bytes then go to _ProcessLuaProtocol,
	    /// and every delegate registered for the ID is invoked. The method returns false only when
	    /// decoding fails or when the Lua path fails.
	    /// </summary>
	    public bool _ProcessProtocol(IOctetsStream roRecvStream, CProtocol pProtocol)
	    {
            try
            {
                roRecvStream.UnMarshal(pProtocol);
            }
            catch(Exception)
            {
                return false;
            }
	    
		    object[] aoResult = null;
		    bool bIsProcessed = false;
		    if(false == roRecvStream.eos()) 
		    {
                aoResult = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("IsOnlyLuaProcess", pProtocol.GetProtocolID());
			    if(aoResult != null && aoResult.Length >= 1)
			    {
				    bIsProcessed = (bool)(aoResult[0]);
			    }
			    if(false == bIsProcessed) 
			    {
				    m_pPeerLink.OnRecvProtocol(pProtocol);
			    }
		    }
		    else
		    {
			    m_pPeerLink.OnRecvProtocol(pProtocol);
		    }

            // The flag is reset to true so that a protocol without Lua data counts as processed.
            bIsProcessed = true;
            aoResult = null;
		    if(false == roRecvStream.eos()) 
		    {
			    bIsProcessed = this._ProcessLuaProtocol(pProtocol.GetProtocolID(), roRecvStream, pProtocol, out aoResult);
		    }

            List<ProtocolHandlerDelegate> aHandler = m_pNetServerProcessor.ProtocolCfgMgr.GetProtocolHandlerDelegate(pProtocol.GetProtocolID());
		    if(aHandler != null)
		    {
			    int i = 0;
			    for(i=0; i<aHandler.Count; i++)
			    {
				    // Handlers get Lua's second return value only when Lua returned at least two
				    // values; otherwise they get null. Lua's first value is never passed to them.
				    if(aoResult != null && aoResult.Length > 1)
				    {
					    aHandler[i].Invoke(pProtocol.GetProtocolID(), pProtocol, aoResult[1]);
				    }
				    else 
				    {
					    aHandler[i].Invoke(pProtocol.GetProtocolID(), pProtocol, null);
				    }
			    }
		    }
		    return bIsProcessed;
	    }

	    /// <summary>
	    /// Passes the link ID, the protocol ID, the remaining stream and the decoded C# object to
	    /// Lua's ProcessProtocol. It returns false when Lua throws, which is logged as critical, or
	    /// when Lua leaves bytes unread. If the call threw, oResult stays null.
	    /// </summary>
	    public bool _ProcessLuaProtocol(uint dwProtocol, IOctetsStream roRecvStream, CData pCSharpData, out object[] oResult)
	    {
		    oResult = null;
            try
            {
                oResult = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("ProcessProtocol",
                    m_pNetServerProcessor.NetworkCallBack, this.m_pPeerLink.GetTcpLinkID(), dwProtocol, roRecvStream, pCSharpData);
                if(false == roRecvStream.eos()) 
			    {
				    return false;
			    }
            }
            catch (Exception oE)
            {
                CLogProcessor.Instance().LOG_CRI("_ProcessLuaProtocol Error:{0}", oE.ToString());
                return false;
            }
		    return true;
	    }
	
        /// <summary>
        /// Handles replies to calls made with CallLuaRpc. A tag with the caller bit set is rejected
        /// with false. An unknown handle, for example one that timed out or was replaced, returns
        /// true and leaves the body unread. Otherwise Lua's OnReplyRpc receives the original
        /// argument stream and the reply stream. Delegates get Lua's second and third return
        /// values, and only when Lua returned at least three. The timer is removed and pooled even
        /// if Lua throws.
        /// </summary>
        public bool _ProcessLuaRpc(uint dwRpcID, IOctetsStream roRecvStream, CData pCSharpRes)
	    {
		    //得到RpcTag
		    if(m_oRpcTag == null)
		    {
			    m_oRpcTag = new CRpcTag();
		    }
		    CRpcTag pRpcTag = m_oRpcTag;
		    try
		    {
                roRecvStream.UnMarshal(pRpcTag);
		    }
		    catch(Exception)
		    {
			    return false;
		    }
		    if(true == pRpcTag.GetIsCaller())
		    {
			    return false;
		    }
		
		    //处理Lua或C#(通过Lua脚本间接执行)
            CRpcTimer aRpcTimer = null;
		    if(false == m_oRpcTimerMgr.TryGetValue(pRpcTag.GetRpcHandle(), out aRpcTimer))
		    {
			    return true;
		    }
		
		    m_pNetServerProcessor.NetworkCallBack.OnRecvPtc();
		
            object[] aoResult = null;
		    try
		    {
                aoResult = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("OnReplyRpc",
                    m_pNetServerProcessor.NetworkCallBack, this.m_pPeerLink.GetTcpLinkID(), dwRpcID, aRpcTimer.OctetsStreamArg, roRecvStream);
        
		        List<RpcHandlerDelegate> aHandler = m_pNetServerProcessor.ProtocolCfgMgr.GetRpcHandlerDelegate(dwRpcID);
		        if(aHandler != null)
		        {
			        int i = 0;
			        for(i=0; i<aHandler.Count; i++)
			        {
				        if(aoResult != null && aoResult.Length > 2)
				        {
					        aHandler[i].Invoke(dwRpcID, aoResult[1], aoResult[2], null);
				        }
			        }
		        }
            }
            catch (Exception oE)
            {
	            CLogProcessor.Instance().LOG_CRI("_ProcessLuaRpc Error:{0}", oE.ToString());
            }
		
		    //处理结束,回收RpcTimer
		    m_oRpcTimerMgr.Remove(pRpcTag.GetRpcHandle());
		    aRpcTimer.Destructor();
		    m_pNetServerProcessor.RpcTimerCacheObjMgr.Release(aRpcTimer);
		
		    if(false == roRecvStream.eos())
		    {
			    return false;
		    }
		    return true;
	    }
	
	    /// <summary>
	    /// Decodes the tag into the shared m_oRpcTag and branches on its caller bit. A call is
	    /// served here only when the RPC is registered as server-side, and a reply is accepted only
	    /// when it is registered as client-side. Either registration check failing, or any decode
	    /// failure, returns false.
	    /// </summary>
	    public bool _ProcessRpc(IOctetsStream roRecvStream, CRpc pRpc)
	    {
		    if(m_oRpcTag == null)
		    {
			    m_oRpcTag = new CRpcTag();
		    }
		    CRpcTag pRpcTag = m_oRpcTag;
            try
            {
                roRecvStream.UnMarshal(pRpcTag);
            }
            catch (Exception)
            {
                return false;
            }
		
		    //请求Rpc 到达Server端
		    if(true == pRpcTag.GetIsCaller()) 
		    {
                if (false == m_pNetServerProcessor.GetProtocolInfoMgr().IsRpcServer(pRpc.GetProtocolID()))
                {
                    return false;
                }
			
			    CData pArg = pRpc.GetArg();
			    try
			    {
                    roRecvStream.UnMarshal(pArg);
			    }
			    catch(Exception)
			    {
				    return false;
			    }
			
			    // These steps must come before OnCallRpc. The template is shared between calls, so
			    // the delay flag left by an earlier call is cleared, and DelayRpc reads the handle
			    // and link ID stored here.
			    pRpc.SetRpcHandle(pRpcTag.GetRpcHandle());
                pRpc.SetTcpLinkID(m_pPeerLink.GetTcpLinkID());
                pRpc.ResetDelayRpcFlag();
			    pRpc.CreateNewRes();
			
			    m_pPeerLink.OnCallRpc(pRpc, pArg, pRpc.GetRes());
			    if (false == pRpc.IsDelayRpc())
			    {
                    // The reply goes back under the caller's handle with the caller bit clear,
                    // using the peer link's session ID and sequence 0. The receiving side's
                    // _ProcessRpc therefore takes its reply branch.
                    CRpcData pRpcData = new CRpcData();
                    pRpcData.Init(false, pRpcTag.GetRpcHandle(), pRpc.GetRes(), null);
                    if(false == this.Send(this.m_pPeerLink.SessionID, pRpc.GetProtocolID(),
                                    pRpcData, 0))
                    {
                        return false;
                    }
			    }
		    }
		    //回应Rpc 到达Client端
		    else
		    {
                if (false == m_pNetServerProcessor.GetProtocolInfoMgr().IsRpcClient(pRpc.GetProtocolID()))
                {
                    return false;
                }
                CRpcTimer pRpcTimer = null;
                // With no pending timer, the reply is dropped, true is returned, and the result
                // bytes are left unread.
                if (false == m_oRpcTimerMgr.TryGetValue(pRpcTag.GetRpcHandle(), out pRpcTimer))
                {
                    return true;
                }
                CData pRes = pRpc.GetRes();
                try
                {
                    roRecvStream.UnMarshal(pRes);
                }
                catch(Exception)
                {
                    return false;
                }
			
				object[] aoResult = null;			
				bool bIsProcessed = false;
			    if(false == roRecvStream.eos()) //不是所有的协议都会进来 而客户端到达C#的协议 只有这里是有序列化的数据的
                {
                    aoResult = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("IsOnlyLuaProcess", pRpc.GetProtocolID());
				    if(aoResult != null && aoResult.Length >= 1)
				    {
					    bIsProcessed = (bool)(aoResult[0]);
				    }
				    if(false == bIsProcessed) //如果这个协议被标记为采用"只由Lua去处理",C#这里就不处理了
				    {
					    m_pPeerLink.OnReplyRpc(pRpc, pRpcTimer.GetArg(), pRes);
				    }
			    }
			    else
			    {
				    m_pPeerLink.OnReplyRpc(pRpc, pRpcTimer.GetArg(), pRes);
			    }

			    //处理扩展的Lua Rpc
			    if(false == roRecvStream.eos())
			    {
				    aoResult = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("IsRpc", pRpc.GetProtocolID());
				    bIsProcessed = false;
				    if(aoResult != null && aoResult.Length >= 1)
				    {
					    bIsProcessed = (bool)(aoResult[0]);
				    }
				    if(bIsProcessed)
				    {
					    try
					    {
						    aoResult = m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("OnReplyExtendRpc", 
							    m_pNetServerProcessor.NetworkCallBack, this.m_pPeerLink.GetTcpLinkID(), pRpc.GetProtocolID(), roRecvStream, pRpcTimer.GetArg(), pRpc.GetRes());
					    }
					    catch(Exception oE)
					    {
						    CLogProcessor.Instance().LOG_CRI("_ProcessRpc, call OnReplyExtendRpc Error:{0}", oE.ToString());
					    }
				    }
			    }
			
		    List<RpcHandlerDelegate> aHandler = m_pNetServerProcessor.ProtocolCfgMgr.GetRpcHandlerDelegate(pRpc.GetProtocolID());
			    if(aHandler != null)
			    {
				    int i = 0;
				    for(i=0; i<aHandler.Count; i++)
				    {
					    if(aoResult != null && aoResult.Length > 1)
					    {
						    aHandler[i].Invoke(pRpc.GetProtocolID(), pRpcTimer.GetArg(), pRes, aoResult[1]);
					    }
					    else 
					    {
						    aHandler[i].Invoke(pRpc.GetProtocolID(), pRpcTimer.GetArg(), pRes, null);
					    }
				    }
			    }
			
			    // The timer is released only after the delegates run, so they can still use its
			    // argument.
			    m_oRpcTimerMgr.Remove(pRpcTag.GetRpcHandle());
			    pRpcTimer.Destructor();
			    m_pNetServerProcessor.RpcTimerCacheObjMgr.Release(pRpcTimer);
		    }
		
		    return true;
	    }
    }
}
