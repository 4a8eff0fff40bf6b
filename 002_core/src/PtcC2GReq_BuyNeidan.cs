/*
 * Defines the client request with protocol number 1444, which carries one uint, m_dwNeidanID.
 * Marshal writes that field into a COctetsStream and UnMarshal reads it back by ref into the same
 * field. Clone chains the two through a fresh stream into a new instance from CreateData to
 * produce a copy.
 */
using OBBENOR;

public class PtcC2GReq_BuyNeidan : CProtocol
{
    public const uint PROTOCOL_TYPE = 1444;

    public uint m_dwNeidanID;

    /// <summary>
    /// Keep this number equal to PROTOCOL_TYPE. Clear resets m_dwNeidanID to the same zero the
    /// constructor sets.
    /// </summary>
    public PtcC2GReq_BuyNeidan() : base(1444)
    {
        m_dwNeidanID = 0;
    }

    public override string GetName()
    {
        return "PtcC2GReq_BuyNeidan";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwNeidanID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_BuyNeidan();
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
        ((IOctetsStream)real_os).Marshal(m_dwNeidanID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Reads the single field that Marshal writes. Any added field must go into both methods in
        // the same order, or Clone and received messages get shifted values.
        COctetsStream real_os = (COctetsStream)os;
        ((IOctetsStream)real_os).UnMarshal(ref m_dwNeidanID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder real_sb = (CStringBuilder)sb;
        ((IStringBuilder)real_sb).Marshal("PtcC2GReq_BuyNeidan{");
        ((IStringBuilder)real_sb).Marshal("m_dwNeidanID = ");
        ((IStringBuilder)real_sb).Marshal(m_dwNeidanID);
        ((IStringBuilder)real_sb).Marshal("}");
        return sb;
    }
}
