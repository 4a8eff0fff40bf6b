namespace OBBENOR
{
    /// <summary>
    /// Bits ORed together in CProtocolInfo.
    /// </summary>
    public enum EProtocolFlag
    {
        EPF_INVALID = 0,
        EPF_CAN_SEND = 0x1,
        EPF_CAN_RECV = 0x2,
    }
}
