/*
 * Wraps one LogoutInfo that Process passes whole to the core; marshalling moves only that object,
 * and Clear delegates to it.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// The server ends the session: why, and a message for the player, handed to CCore.OnLogout.
/// </summary>
public class PtcR2CNtf_Logout : CProtocol
{
    public const uint PROTOCOL_TYPE = 115;

    public LogoutInfo m_oLogoutInfo;

    /// <summary>
    /// The callback must be the CCore, or the cast throws.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        ((CCore)pNetworkCallBack).OnLogout(m_oLogoutInfo);
    }

    public PtcR2CNtf_Logout()
        : base(115u)
    {
        // Created once with the message; UnMarshal fills this instance rather than replacing it.
        m_oLogoutInfo = new LogoutInfo();
    }

    public override string GetName()
    {
        return "PtcR2CNtf_Logout";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_oLogoutInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcR2CNtf_Logout();
    }

    /// <summary>
    /// Copies by marshalling into a temporary stream and unmarshalling into a new message.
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
        cOctetsStream.Marshal(m_oLogoutInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(m_oLogoutInfo);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcR2CNtf_Logout{");
        cStringBuilder.Marshal("m_oLogoutInfo = ");
        cStringBuilder.Marshal(m_oLogoutInfo);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
