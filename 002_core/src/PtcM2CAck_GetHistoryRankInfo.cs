/*
 * Decodes the server's history-rank reply for one PK leaderboard: a result code, the list of
 * history rank entries, which leaderboard they belong to, and the player's own score and rank. The
 * fields travel in declaration order through Marshal and UnMarshal. The list is owned by the
 * instance and handed to the stream to fill. The constructor and Clear set the same defaults,
 * success and PK1V1 with zero score and rank. Only Clear touches the list, which starts empty at
 * its declaration.
 */
using System.Collections.Generic;
/// <summary>
/// 协议ID:1342
/// Server->Client :
/// struct PtcM2CAck_GetHistoryRankInfo
/// {
///     ECliRetCode m_eResult; //结果码
///     HistoryRankInfo[] m_oHistoryRankInfos;
///     EPKType m_eType; // 对应的PK排行榜
///     uint32 m_dwMyScore; // 我的积分
///     uint16 m_wMyRank; // 我的排名
/// }
/// </summary>
using GameCore;

public class PtcM2CAck_GetHistoryRankInfo : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 1342;

    public ECliRetCode m_eResult;
    public List<HistoryRankInfo> m_oHistoryRankInfos = new List<HistoryRankInfo>();
    public EPKType m_eType; // 对应的PK排行榜
    public uint m_dwMyScore; // 我的积分
    /// <summary>
    /// The rank is 16 bits on the wire while the score is 32, so a rank above 65535 cannot be
    /// carried; widening it would mean changing both sides of the protocol.
    /// </summary>
    public ushort m_wMyRank; // 我的排名

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public PtcM2CAck_GetHistoryRankInfo() : base(PROTOCOL_TYPE)
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_eType = EPKType.PK1V1;
        m_dwMyScore = 0;
        m_wMyRank = 0;
    }

    public override string GetName()
    {
        return "PtcM2CAck_GetHistoryRankInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oHistoryRankInfos.Clear();
        m_eType = EPKType.PK1V1;
        m_dwMyScore = 0;
        m_wMyRank = 0;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CAck_GetHistoryRankInfo();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        // Clone round-trips through a new stream, so the copy holds its own list filled from the
        // marshaled bytes.
        OBBENOR.CData pkt = CreateData();

        os.Marshal(this);
        os.UnMarshal(pkt);

        return pkt;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        // The order is result, list, type, score, rank. The list sits between scalar fields, so a
        // mismatch in how it is read would shift every later field.
        ostream.Marshal(m_eResult);
        ostream.Marshal(m_oHistoryRankInfos);
        ostream.Marshal(m_eType);
        ostream.Marshal(m_dwMyScore);
        ostream.Marshal(m_wMyRank);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        ostream.UnMarshal(ref this.m_eResult);
        ostream.UnMarshal(this.m_oHistoryRankInfos);
        ostream.UnMarshal(ref this.m_eType);
        ostream.UnMarshal(ref this.m_dwMyScore);
        ostream.UnMarshal(ref this.m_wMyRank);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder strBuild = (CStringBuilder)sb;

        strBuild.Marshal("PtcM2CAck_GetHistoryRankInfo{");

        strBuild.Marshal("m_eResult = ");
        {
            strBuild.Marshal(m_eResult.ToString());
        }
        strBuild.Marshal(", m_oHistoryRankInfos = ");
        strBuild.Marshal(m_oHistoryRankInfos);
        strBuild.Marshal(", m_eType = ");
        {
            // m_eType prints by name through ToString, for example m_eType = PK1V1 for a fresh
            // packet.
            strBuild.Marshal(m_eType.ToString());
        }
        strBuild.Marshal(", m_dwMyScore = ");
        strBuild.Marshal(m_dwMyScore);
        strBuild.Marshal(", m_wMyRank = ");
        strBuild.Marshal(m_wMyRank);

        strBuild.Marshal("}");

        return sb;
    }
}
