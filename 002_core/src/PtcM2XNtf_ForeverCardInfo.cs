using OBBENOR;

/// <summary>
/// The forever card state from the middle server.
/// Registered in CProtocolCfgMgr; nothing in the client reads a field of it, so it carries none and is not handled.
/// </summary>
public class PtcM2XNtf_ForeverCardInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 545;

    public PtcM2XNtf_ForeverCardInfo()
        : base(545u)
    {
    }

    public override string GetName()
    {
        return "PtcM2XNtf_ForeverCardInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new PtcM2XNtf_ForeverCardInfo();
    }

    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        cOctetsStream.Marshal(this);
        cOctetsStream.UnMarshal(cData);
        return cData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcM2XNtf_ForeverCardInfo{");
        cStringBuilder.Marshal("}");
        return sb;
    }
}
