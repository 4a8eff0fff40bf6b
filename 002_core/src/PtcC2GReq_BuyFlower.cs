/*
 * Defines the client request message with protocol number 1384, which carries a single ulong,
 * m_qwBeSupporter. Marshal writes that value into a COctetsStream, UnMarshal reads it back into
 * the field by ref, and MarshalString renders it as text. Clone copies an instance by marshaling
 * it into a fresh stream and unmarshaling into a new object from CreateData, so the copy holds
 * only what those two methods move.
 */
using OBBENOR;

public class PtcC2GReq_BuyFlower : CProtocol
{
    public const uint PROTOCOL_TYPE = 1384;

    public ulong m_qwBeSupporter;

    /// <summary>
    /// The number passed to the base must stay equal to PROTOCOL_TYPE. The constructor and Clear
    /// both leave m_qwBeSupporter at zero.
    /// </summary>
    public PtcC2GReq_BuyFlower() : base(1384)
    {
        m_qwBeSupporter = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_BuyFlower";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_qwBeSupporter = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_BuyFlower();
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
        ((IOctetsStream)real_os).Marshal(m_qwBeSupporter);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream real_os = (COctetsStream)os;
        ((IOctetsStream)real_os).UnMarshal(ref m_qwBeSupporter);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder real_sb = (CStringBuilder)sb;
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_BuyFlower{");
        ((IStringBuilder)real_sb).Marshal("m_qwBeSupporter = ");
        ((IStringBuilder)real_sb).Marshal(m_qwBeSupporter);
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
