/*
 * Defines the client request with protocol number 562, which carries one ushort, m_wLevel. Marshal
 * and UnMarshal move m_wLevel through a COctetsStream in matching order. Clone copies an instance
 * by marshaling it into a new stream and unmarshaling into a fresh object from CreateData.
 */
using OBBENOR;

public class PtcC2GReq_GetFundPrize : CProtocol
{
    public const uint PROTOCOL_TYPE = 562;

    public ushort m_wLevel;

    /// <summary>
    /// Keep the base argument equal to PROTOCOL_TYPE. Clear restores m_wLevel to the zero set here.
    /// </summary>
    public PtcC2GReq_GetFundPrize() : base(562)
    {
        m_wLevel = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_GetFundPrize";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_wLevel = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_GetFundPrize();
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
        ((IOctetsStream)real_os).Marshal(m_wLevel);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // The cast fails with InvalidCastException unless os is a COctetsStream. The field is then
        // read by ref directly into m_wLevel.
        COctetsStream real_os = (COctetsStream)os;
        ((IOctetsStream)real_os).UnMarshal(ref m_wLevel);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder real_sb = (CStringBuilder)sb;
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_GetFundPrize{");
        ((IStringBuilder)real_sb).Marshal("m_wLevel = ");
        ((IStringBuilder)real_sb).Marshal(m_wLevel);
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
