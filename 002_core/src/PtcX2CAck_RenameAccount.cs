using OBBENOR;

/// <summary>
/// Reply to a rename of the account.
/// Registered in CProtocolCfgMgr; nothing in the client reads a field of it, so it carries none and is not handled.
/// </summary>
public class PtcX2CAck_RenameAccount : CProtocol
{
    public const uint PROTOCOL_TYPE = 489;

    public PtcX2CAck_RenameAccount()
        : base(489u)
    {
    }

    public override string GetName()
    {
        return "PtcX2CAck_RenameAccount";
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
        return new PtcX2CAck_RenameAccount();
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
        cStringBuilder.Marshal("PtcX2CAck_RenameAccount{");
        cStringBuilder.Marshal("}");
        return sb;
    }
}
