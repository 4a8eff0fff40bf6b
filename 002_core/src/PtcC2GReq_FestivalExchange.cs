/*
 * Defines the client request with protocol number 673, which carries one uint, m_dwItemID. Marshal
 * puts the field into a COctetsStream and UnMarshal fills it back in by ref. Clone uses that round
 * trip to copy the object into a new instance from CreateData, so a field left out of either
 * method is lost in the copy.
 */
using OBBENOR;

public class PtcC2GReq_FestivalExchange : CProtocol
{
    public const uint PROTOCOL_TYPE = 673;

    public uint m_dwItemID;

    /// <summary>
    /// Passes the same number as PROTOCOL_TYPE. The constructor and Clear both leave m_dwItemID at
    /// zero.
    /// </summary>
    public PtcC2GReq_FestivalExchange() : base(673)
    {
        m_dwItemID = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_FestivalExchange";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwItemID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_FestivalExchange();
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
        // The uint overload is selected by m_dwItemID's type, and UnMarshal must read the same
        // type back.
        COctetsStream real_os = (COctetsStream)os;
        ((IOctetsStream)real_os).Marshal(m_dwItemID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream real_os = (COctetsStream)os;
        ((IOctetsStream)real_os).UnMarshal(ref m_dwItemID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder real_sb = (CStringBuilder)sb;
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_FestivalExchange{");
        ((IStringBuilder)real_sb).Marshal("m_dwItemID = ");
        ((IStringBuilder)real_sb).Marshal(m_dwItemID);
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
