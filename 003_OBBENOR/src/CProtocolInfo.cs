/*
 * Holds the send and receive permissions and the RPC roles for one protocol ID as two bit-flag
 * enums.
 */
namespace OBBENOR
{
    class CProtocolInfo
    {
        public CProtocolInfo()
        {
            m_eProtocolFlag = EProtocolFlag.EPF_INVALID;
            m_eRpcFlag = ERpcFlag.ERF_INVALID;
        }

        /// <summary>
        /// Flags only accumulate through bitwise OR and nothing clears them. Calling
        /// SetFlag(EPF_CAN_SEND) and then SetFlag(EPF_CAN_RECV) leaves both CanSend and CanRecv
        /// true.
        /// </summary>
        public void SetFlag(EProtocolFlag eProtocolFlag)
        {
            m_eProtocolFlag |= eProtocolFlag;            
        }

        public bool CanSend()
        {
            return (m_eProtocolFlag & EProtocolFlag.EPF_CAN_SEND) != 0;
        }

        public bool CanRecv()
        {
            return (m_eProtocolFlag & EProtocolFlag.EPF_CAN_RECV) != 0;
        }


        public void SetRpcFlag(ERpcFlag eRpcFlag)
        {
            m_eRpcFlag |= eRpcFlag;
        }

        public bool IsRpcClient()
        {
            return (m_eRpcFlag & ERpcFlag.ERF_CLIENT) != 0;
        }

        public bool IsRpcServer()
        {
            return (m_eRpcFlag & ERpcFlag.ERF_SERVER) != 0;
        }

        EProtocolFlag m_eProtocolFlag;
        ERpcFlag m_eRpcFlag;
    };
}
