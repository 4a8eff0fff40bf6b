/*
 * Defines the client request with protocol number 1191, which carries one ushort, m_wVipLevel. The
 * field is written by Marshal and read by UnMarshal through a COctetsStream, and Clone chains the
 * two through a fresh stream into a new instance from CreateData. The constructor and Clear set
 * the field to zero.
 */
using OBBENOR;

public class PtcC2GReq_GetVipPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 1191;

    public ushort m_wVipLevel;

    /// <summary>
    /// Must equal PROTOCOL_TYPE, because both are declared separately and nothing here ties them
    /// together.
    /// </summary>
    public PtcC2GReq_GetVipPackage() : base(1191)
    {
        m_wVipLevel = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_GetVipPackage";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_wVipLevel = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_GetVipPackage();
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
        COctetsStream real_os = (COctetsStream)os;
        ((IOctetsStream)real_os).Marshal(m_wVipLevel);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream real_os = (COctetsStream)os;
        ((IOctetsStream)real_os).UnMarshal(ref m_wVipLevel);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // Appends the class name, an opening brace, "m_wVipLevel = ", the value and a closing
        // brace to the builder it receives, then returns that builder.
        CStringBuilder real_sb = (CStringBuilder)sb;
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_GetVipPackage{");
        ((IStringBuilder)real_sb).Marshal("m_wVipLevel = ");
        ((IStringBuilder)real_sb).Marshal(m_wVipLevel);
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
