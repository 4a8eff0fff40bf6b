using System.Net;

namespace OBBENOR
{
    /// <summary>
    /// Raw link transport; CTcpProcessor implements it and Network.CreateTcpProcessor hands it
    /// out.
    /// </summary>
    public interface ITcpProcessor
    {
        bool Init(ITcpCallBack pTcpCallBack, CTimerMgr pTimerMgr);
        void UnInit();
        uint Connect(IPAddress dwRemoteIP, ushort wRemotePort, uint dwMsecTimerOut);
        bool HasLink(uint dwTcpLinkID);
        bool Send(uint dwTcpLinkID, byte[] pData, int nLen);
        bool Close(uint dwTcpLinkID, bool bForce = false);
        uint ProcessMessage(uint dwCount);
    }
}
