/*
 * Carries one account snapshot from the server; Process hands it to the core, and the marshal pair
 * moves only that snapshot through the stream.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// A fresh account snapshot that replaces the one the core holds (CCore.OnSyncAccountInfo).
/// </summary>
public class PtcM2CNtf_SyncAccountInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 507;

    /// <summary>
    /// Created with the message and reused: Clear and UnMarshal work on this same instance rather
    /// than replacing it.
    /// </summary>
    public AccountInfo m_oAccountInfo;

    /// <summary>
    /// The callback is cast to CCore, so a callback of any other type throws InvalidCastException.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        ((CCore)pNetworkCallBack).OnSyncAccountInfo(m_oAccountInfo);
    }

    /// <summary>
    /// The type id given to the base matches PROTOCOL_TYPE.
    /// </summary>
    public PtcM2CNtf_SyncAccountInfo()
        : base(507u)
    {
        m_oAccountInfo = new AccountInfo();
    }

    public override string GetName()
    {
        return "PtcM2CNtf_SyncAccountInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_oAccountInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_SyncAccountInfo();
    }

    /// <summary>
    /// Copies by marshalling into a temporary stream and unmarshalling into a new message, so the
    /// copy holds its own AccountInfo.
    /// </summary>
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
        cOctetsStream.UnMarshal(m_oAccountInfo);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcM2CNtf_SyncAccountInfo{");
        cStringBuilder.Marshal("m_oAccountInfo = ");
        cStringBuilder.Marshal(m_oAccountInfo);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
