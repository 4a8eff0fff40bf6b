/*
 * Defines the client request with protocol number 494, which carries one ushort, m_wDay. Marshal
 * writes that ushort to a COctetsStream and UnMarshal reads it back. Clone copies an instance by
 * running this pair through a fresh stream into a new object made by CreateData.
 */
using OBBENOR;

public class PtcC2GReq_DayReceive : CProtocol
{
    public const uint PROTOCOL_TYPE = 494;

    public ushort m_wDay;

    /// <summary>
    /// Base number and PROTOCOL_TYPE must agree. m_wDay starts at zero here and returns to zero in
    /// Clear.
    /// </summary>
    public PtcC2GReq_DayReceive() : base(494)
    {
        m_wDay = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_DayReceive";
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
        return new PtcC2GReq_DayReceive();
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
        // Renders the message as the class name, an opening brace, "m_wDay = ", the value and a
        // closing brace, and returns the same builder for chaining.
        CStringBuilder real_sb = (CStringBuilder)sb;
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_DayReceive{");
        ((IStringBuilder)real_sb).Marshal("m_wDay = ");
        ((IStringBuilder)real_sb).Marshal(m_wDay);
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
