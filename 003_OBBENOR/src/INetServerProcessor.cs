/*
 * Describes the network layer a caller drives. Init wires in a network callback, the protocol
 * registry, a timer manager and the shared stream and string builder, and ProcessMessage then
 * dispatches queued events. SessionConnect opens sessions, while Send, CallRpc and CallLuaRpc go
 * out on a TCP link id. The handler-delegate members take the same ids and delegate types as
 * IProtocolCfgMgr.
 */
using System.Collections.Generic;
using System.Net;

namespace OBBENOR
{
    /// <summary>
    /// The network processor as its callers see it; CNetServerProcessor implements it.
    /// </summary>
    public interface INetServerProcessor
    {
        bool Init(INetworkCallBack pNetworkCallBack, IProtocolCfgMgr pProtocolCfgMgr, CTimerMgr pTimerMgr, IOctetsStream pOctetsStream, IStringBuilder pStringBuilder, bool bNotProcessProtocol);
        void UnInit();
        /// <summary>
        /// With no count every queued network event is dispatched.
        /// </summary>
        uint ProcessMessage(uint dwCount = uint.MaxValue);
        uint DelayRpc(uint dwRpcID, uint dwTcpLinkID, uint dwRpcHandle, uint dwTimeOut);
        uint GetPtcWaitReplyTime();
        /// <summary>
        /// Compression and encryption are off unless asked for, and the key defaults to null.
        /// </summary>
        uint SessionConnect(ulong qwSessionID, IPAddress dwIP, ushort wPort, uint dwMsecTimerOut, bool bCompress = false, bool bEncrypt = false, COctets oEncryptKey = null);
        bool SessionCloseByTcpLinkID(uint dwTcpLinkID);
        bool Close(uint dwTcpLinkID);
        /// <summary>
        /// One overload sends an already serialized stream under a given protocol id; the other
        /// takes a CProtocol object.
        /// </summary>
        bool Send(uint dwTcpLinkID, uint dwPtcID, IOctetsStream roOctetsStream, uint dwPtcSeq, bool bNeedSessionSuccess);
        bool Send(uint dwTcpLinkID, CProtocol roProtocol, uint dwPtcSeq, bool bNeedSessionSuccess);
        /// <summary>
        /// CallLuaRpc sends an RPC by name with a prebuilt stream, while CallRpc takes an RPC type
        /// and a CData argument; both return a uint.
        /// </summary>
        uint CallLuaRpc(uint dwTcpLinkID, uint dwRpcID, uint dwRpcTimeOut, string strRpcName, IOctetsStream roOctetsStream, uint dwPtcSeq, uint dwOldRpcHandle, bool bNeedSessionSuccess);
        uint CallRpc(uint dwTcpLinkID, uint dwRpcType, CData roArg, uint dwPtcSeq, uint dwOldRpcHandle, bool bNeedSessionSuccess);
        CProtocolInfoMgr GetProtocolInfoMgr();
        void Print();
        void AddBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        void RemoveBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        List<SendProtocolHandlerDelegate> GetBeforeSendProtocolHandlerDelegate(uint dwProtocolID);
        void AddAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        void RemoveAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        List<SendProtocolHandlerDelegate> GetAfterSendProtocolHandlerDelegate(uint dwProtocolID);
        void AddProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate);
        void RemoveProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate);
        List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(uint dwProtocolID);
        void AddRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate);
        void RemoveRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate);
        List<RpcHandlerDelegate> GetRpcHandlerDelegate(uint dwRpcID);
    }
}
