namespace BRAVANIA
{
    /// <summary>
    /// The scene finish RPC whose reply brings the experience PveFinishUI shows; each value is the
    /// id CProtocolCfgMgr registers for the class named beside it.
    /// </summary>
    public enum ENetRPC
    {
        Ntf_Attrib = 134,   // RpcC2GReq_FinishScene
    }
}
