using OBBENOR;

/// <summary>
/// Sets one of the account's custom variables.
/// Registered in CProtocolCfgMgr; nothing in the client reads a field of it, so it carries none and is not handled.
/// </summary>
public class PtcM2CNtf_SetCustomVariable : CProtocol
{
    public const uint PROTOCOL_TYPE = 573;

    public PtcM2CNtf_SetCustomVariable()
        : base(573u)
    {
    }

    public override string GetName()
    {
        return "PtcM2CNtf_SetCustomVariable";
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
        return new PtcM2CNtf_SetCustomVariable();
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
        cStringBuilder.Marshal("PtcM2CNtf_SetCustomVariable{");
        cStringBuilder.Marshal("}");
        return sb;
    }
}
