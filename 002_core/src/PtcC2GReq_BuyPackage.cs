/*
 * Defines the client request with protocol number 456, which carries one ushort, m_wDay. The
 * constructor and Clear both set m_wDay to zero, and Marshal and UnMarshal move it to and from a
 * COctetsStream. Clone relies on that pair to copy an instance through a fresh stream into a new
 * object from CreateData.
 */
using OBBENOR;

public class PtcC2GReq_BuyPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 456;

    public ushort m_wDay;

    public PtcC2GReq_BuyPackage() : base(456)
    {
        m_wDay = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_BuyPackage";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_wDay = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_BuyPackage();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        ((IOctetsStream)os).Marshal(this);
        ((IOctetsStream)os).UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // m_wDay is a ushort, so the ushort overload of Marshal is chosen here and of UnMarshal on
        // read. Changing the field's type changes the overload on both sides.
        COctetsStream real_os = (COctetsStream)os;
        ((IOctetsStream)real_os).Marshal(m_wDay);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream real_os = (COctetsStream)os;
        ((IOctetsStream)real_os).UnMarshal(ref m_wDay);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder real_sb = (CStringBuilder)sb;
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_BuyPackage{");
        ((IStringBuilder)real_sb).Marshal("m_wDay = ");
        ((IStringBuilder)real_sb).Marshal(m_wDay);
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
