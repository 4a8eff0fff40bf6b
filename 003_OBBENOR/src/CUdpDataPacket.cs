/*
 * Holds send and receive tick counts, a 64-bit ID and a per-instance data buffer.
 */
namespace OBBENOR
{
    internal class CUdpDataPacket
    {
        public int m_nSendTickCount = 0;
        public int m_nRecvTickCount = 0;
        public ulong m_qwUdpDataPacketID = 0;
        public COctetsStream m_oDataBuffer = new COctetsStream();
    }
}
