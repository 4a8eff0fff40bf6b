using System.Net;

namespace OBBENOR
{
    /// <summary>
    /// What the network layer reports back to its owner. Every call is made from
    /// ProcessMessage on the owner's thread.
    /// </summary>
    public interface INetworkCallBack
    {
        object[] CallLuaFunction(string strFuncName, params object[] oArgs);
        bool CanRecvPtc(uint dwTcpLinkID, uint dwPtcSeq, out bool bHasRecv);
        uint GetPtcRecvSeq(uint dwTcpLinkID);
        void OnClose(uint dwTcpLinkID, ulong qwSessionID, out bool bNeedReConnect);
        void OnConnect(uint dwTcpLinkID, ulong qwSessionID, uint dwPtcSeq);
        void OnProcessPtcAckRecvSeq(uint dwTcpLinkID, uint dwPtcSeq);
        void OnProcessPtcReqRecvSeq(uint dwTcpLinkID);
        void OnRecvPtc();
        void OnRecvStream(uint dwTcpLinkID, byte[] strStream);
        void OnSessionClose(uint dwTcpLinkID, ulong qwSessionID);
        void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID);
        void OnSessionReConnect(uint dwTcpLinkID, IPAddress dwIP, ushort wPort);
    }
}
