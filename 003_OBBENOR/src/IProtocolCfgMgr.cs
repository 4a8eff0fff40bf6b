/*
 * Holds, for each protocol or RPC id, the lists of delegates run before a protocol is sent, after
 * it is sent, when one arrives, and for RPCs. It also holds the sets of ids that may be sent and
 * received, and the template object for each protocol and RPC id.
 */
using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// The caller's protocol registry: templates, send and receive permissions and handler
    /// delegates.
    /// </summary>
    public interface IProtocolCfgMgr
    {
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
        /// <summary>
        /// SortedSet keeps ids unique and ascending, so the same id can appear only once.
        /// </summary>
        SortedSet<uint> GetSendProtocolInfo();
        SortedSet<uint> GetRecvProtocolInfo();
        SortedDictionary<uint, CProtocol> GetAllProtocolTemplate();
        SortedDictionary<uint, CRpc> GetAllRpcTemplate();
    }
}
