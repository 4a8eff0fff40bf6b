/// <summary>
/// 获取玩家排行
/// Server->Client
///
/// struct PtcM2CAck_GetPK3V3Rank
/// {
/// 	uint32 m_dwAllServerRank;//全服排名
/// 	uint32 m_dwLocalServerRank;//本服排名
/// }
/// </summary>
using GameCore;

/// <summary>
/// Server-to-client reply giving the player's 3v3 PK rank across all servers and on the local
/// server.
/// </summary>
public class PtcM2CAck_GetPK3V3Rank : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 891;

    public uint m_dwAllServerRank; //全服排名
    public uint m_dwLocalServerRank; //本服排名

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // Process copies both ranks onto the core's PK3V3Processor, overwriting whatever it held.
        // A rank of 0 is stored as it is, the same value the constructor and Clear use.
        pCore.PK3V3Processor.LocalServerRank = m_dwLocalServerRank;
        pCore.PK3V3Processor.AllServerRank = m_dwAllServerRank;
    }

    public PtcM2CAck_GetPK3V3Rank() : base(PROTOCOL_TYPE)
    {
        m_dwAllServerRank = 0;
        m_dwLocalServerRank = 0;
    }

    public override string GetName()
    {
        return "PtcM2CAck_GetPK3V3Rank";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwAllServerRank = 0;
        m_dwLocalServerRank = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CAck_GetPK3V3Rank();
    }

    public override OBBENOR.CData Clone()
    {
        // Clone copies through a stream round-trip into a CreateData instance.
        COctetsStream os = new COctetsStream();
        OBBENOR.CData pkt = CreateData();

        os.Marshal(this);
        os.UnMarshal(pkt);

        return pkt;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        // The wire order is the all-server rank, then the local rank. This is the reverse of the
        // assignment order in Process, but only this Marshal and UnMarshal pair has to agree.
        ostream.Marshal(m_dwAllServerRank);
        ostream.Marshal(m_dwLocalServerRank);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        ostream.UnMarshal(ref this.m_dwAllServerRank);
        ostream.UnMarshal(ref this.m_dwLocalServerRank);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder strBuild = (CStringBuilder)sb;

        strBuild.Marshal("PtcM2CAck_GetPK3V3Rank{");

        // Example output: PtcM2CAck_GetPK3V3Rank{m_dwAllServerRank = 5, m_dwLocalServerRank = 2}.
        strBuild.Marshal("m_dwAllServerRank = ");
        strBuild.Marshal(m_dwAllServerRank);
        strBuild.Marshal(", m_dwLocalServerRank = ");
        strBuild.Marshal(m_dwLocalServerRank);

        strBuild.Marshal("}");

        return sb;
    }
}
