namespace OBBENOR
{
    /// <summary>
    /// Link events raised by a TCP processor.
    /// </summary>
    public interface ITcpCallBack
    {
        void OnConnect(uint dwTcpLinkID);
        void OnClose(uint dwTcpLinkID);
        void OnRecv(uint dwTcpLinkID, byte[] pData, int nLen);
    }
}
