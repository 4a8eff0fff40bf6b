/*
 * Carries a Neidan ID and its NeidanData from the server and passes both to the hero-development
 * Neidan handler. The constructor creates the NeidanData object that UnMarshal fills in place, and
 * Clear resets that object rather than replacing it. Marshal writes the ID before the data, and
 * UnMarshal must read them in that order.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_GiveNeidan : CProtocol
{
    public const uint PROTOCOL_TYPE = 1443;

    public uint m_dwNeidanID;

    public NeidanData m_oNeidanData;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore cCore = (CCore)pNetworkCallBack;
        // Both values go to OnGiveNeidan exactly as received; no check on the ID or the data is
        // made here.
        cCore.Account.HeroDevelop.Neidan.OnGiveNeidan(m_dwNeidanID, m_oNeidanData);
    }

    public PtcG2CNtf_GiveNeidan()
        : base(1443u)
    {
        m_dwNeidanID = 0u;
        m_oNeidanData = new NeidanData();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_GiveNeidan";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwNeidanID = 0u;
        m_oNeidanData.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_GiveNeidan();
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
        cOctetsStream.Marshal(m_dwNeidanID);
        // NeidanData is marshalled as a nested object after the ID, so any change to its own
        // layout shifts every value read after the ID.
        cOctetsStream.Marshal(m_oNeidanData);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(ref m_dwNeidanID);
        cOctetsStream.UnMarshal(m_oNeidanData);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcG2CNtf_GiveNeidan{");
        cStringBuilder.Marshal("m_dwNeidanID = ");
        cStringBuilder.Marshal(m_dwNeidanID);
        cStringBuilder.Marshal(", m_oNeidanData = ");
        cStringBuilder.Marshal(m_oNeidanData);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
