using OBBENOR;

/// <summary>
/// The login queue position notice.
/// Registered in CProtocolCfgMgr; nothing in the client reads a field of it, so it carries none and is not handled.
/// </summary>
public class PtcM2CNtf_QueueOrder : CProtocol
{
    public const uint PROTOCOL_TYPE = 461;

    public PtcM2CNtf_QueueOrder()
        : base(461u)
    {
    }

    public override string GetName()
    {
        return "PtcM2CNtf_QueueOrder";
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
        return new PtcM2CNtf_QueueOrder();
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
        cStringBuilder.Marshal("PtcM2CNtf_QueueOrder{");
        cStringBuilder.Marshal("}");
        return sb;
    }
}
