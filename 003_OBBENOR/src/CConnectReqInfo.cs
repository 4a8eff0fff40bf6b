using System.Net;

namespace OBBENOR
{
    /// <summary>
    /// What a link was dialled with, kept so a dropped session can be redialled the same way.
    /// </summary>
    public class CConnectReqInfo
    {
        public IPAddress m_dwIP;
        public ushort m_wPort;
        public uint m_dwMsecTimerOut;
        public bool m_bCompress;
        public bool m_bEncrypt;
        public COctets m_oEncryptKey;
    }
}
