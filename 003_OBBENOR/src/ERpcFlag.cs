namespace OBBENOR
{
    /// <summary>
    /// Bits ORed together in CProtocolInfo: this side calls the RPC, answers it, or both.
    /// </summary>
    public enum ERpcFlag
    {
        ERF_INVALID = 0,
        ERF_CLIENT = 0x1,
        ERF_SERVER = 0x2,
    }
}
