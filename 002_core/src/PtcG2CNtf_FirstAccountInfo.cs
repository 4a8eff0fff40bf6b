/*
 * Receives the account data the server sends first and hands it to the core. The constructor
 * allocates m_oAccountInfo so that UnMarshal can fill it in place. Process then passes the filled
 * object to CCore.OnFirstAccountInfo. Clone copies by writing this instance into a fresh stream
 * and reading it into a new one.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_FirstAccountInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 109;

    public AccountInfo m_oAccountInfo;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        ((CCore)pNetworkCallBack).OnFirstAccountInfo(m_oAccountInfo);
    }

    public PtcG2CNtf_FirstAccountInfo()
        : base(109u)
    {
        m_oAccountInfo = new AccountInfo();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_FirstAccountInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        // Clear empties the existing AccountInfo instead of replacing it, so the field stays
        // non-null for a later UnMarshal.
        m_oAccountInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_FirstAccountInfo();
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
        cOctetsStream.Marshal(m_oAccountInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        // The field is passed without ref, so it must already hold an instance; the constructor
        // supplies it.
        cOctetsStream.UnMarshal(m_oAccountInfo);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcG2CNtf_FirstAccountInfo{");
        cStringBuilder.Marshal("m_oAccountInfo = ");
        cStringBuilder.Marshal(m_oAccountInfo);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
