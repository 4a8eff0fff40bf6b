namespace core.item
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum EGCProtocol
    {
        EGC_C2G_REQ_LOCK_GEMSTONE = 1309,   // RpcC2GReq_LockGemstone
        EGC_C2G_REQ_UNLOCK_GEMSTONE = 1330, // RpcC2GReq_UnlockGemstone
        EGC_C2G_SHOW_GEMSTONES = 1332,      // PtcC2GNtf_ShowGemstones
    }
}
