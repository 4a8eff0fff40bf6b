/*
 * Carries a success flag and a HeroTeamInfo, and serializes them in that order. Process walks the
 * indices of the team's m_oHeros without acting on any element. Clone round-trips the instance
 * through a new COctetsStream into a fresh object.
 */
using GameCore;
using OBBENOR;

// 返回复仇队伍
public class PtcG2CAck_GetRevengeTeam : CProtocol
{
    public PtcG2CAck_GetRevengeTeam()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        // Created once here; UnMarshal fills this same object and Clear resets it, rather than
        // replacing it.
        m_oRobberTeam = new HeroTeamInfo();
    }

    override public void Process(OBBENOR.INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID)
    {
        // When m_oHeros is empty, the loop runs zero times.
        for (int nIndex = 0; nIndex < m_oRobberTeam.m_oHeros.Count; nIndex++)
        {
        }
    }

    override public string GetName()
    {
        return "PtcG2CAck_GetRevengeTeam";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_bSuccess = false;
        m_oRobberTeam.Clear();
    }

    override public CData CreateData()
    {
        return new PtcG2CAck_GetRevengeTeam();
    }

    override public CData Clone()
    {
        COctetsStream keOS = new COctetsStream();
        CData rkData = CreateData();
        keOS.Marshal(this);
        keOS.UnMarshal(rkData);
        return rkData;
    }

    override public IOctetsStream Marshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        keOS.Marshal(m_bSuccess);
        keOS.Marshal(m_oRobberTeam);
        return pkOS;
    }
    override public IOctetsStream UnMarshal(IOctetsStream pkOS)
    {
        COctetsStream keOS = (COctetsStream)pkOS;
        // Reads mirror Marshal, with the bool first and then the team. The cast above throws
        // InvalidCastException if the stream is not a COctetsStream.
        keOS.UnMarshal(ref m_bSuccess);
        keOS.UnMarshal(m_oRobberTeam);
        return pkOS;
    }

    override public IStringBuilder MarshalString(IStringBuilder pkSB)
    {
        CStringBuilder keSB = (CStringBuilder)pkSB;
        pkSB.Marshal("PtcG2CAck_GetRevengeTeam{");
        pkSB.Marshal("m_bSuccess = ");
        pkSB.Marshal(m_bSuccess);
        pkSB.Marshal(", m_oRobberTeam = ");
        pkSB.Marshal(m_oRobberTeam);
        pkSB.Marshal("}");
        return pkSB;
    }

    /// <summary>
    /// Passed to the base constructor to identify this message.
    /// </summary>
    public const uint PROTOCOL_TYPE = 375; //  协议号: 375

    //@Begin Property
    //@End Property
    public bool m_bSuccess;
    public HeroTeamInfo m_oRobberTeam;
};
