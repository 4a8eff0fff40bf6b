namespace BRAVANIA
{
    /// <summary>
    /// The scene finish RPC whose reply brings the experience PveFinishUI shows; each value is the id of its
    /// protocol class.
    /// </summary>
    public enum ENetRPC
    {
        Ntf_Attrib = (int)RpcC2GReq_FinishScene.PROTOCOL_TYPE,
    }
}
