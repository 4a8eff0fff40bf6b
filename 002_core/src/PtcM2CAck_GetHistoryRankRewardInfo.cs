/*
 * Decodes the server's reply with a result code and a list of history rank reward entries. The
 * list is created with the instance and handed to the stream to fill on UnMarshal. Clear resets
 * the code to success and empties the list.
 */
using System.Collections.Generic;
/// <summary>
/// 协议ID:1351
/// Server->Client :
/// struct PtcM2CAck_GetHistoryRankRewardInfo
/// {
///     ECliRetCode m_eResult; //结果码
///     HistoryRankRewardInfo[] m_oHistoryRankRewardInfos;
/// }
/// </summary>
using GameCore;

public class PtcM2CAck_GetHistoryRankRewardInfo : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 1351;

    public ECliRetCode m_eResult;
    public List<HistoryRankRewardInfo> m_oHistoryRankRewardInfos = new List<HistoryRankRewardInfo>();

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public PtcM2CAck_GetHistoryRankRewardInfo() : base(PROTOCOL_TYPE)
    {
        // The constructor only needs to set the result code, since the list already exists from
        // its declaration.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override string GetName()
    {
        return "PtcM2CAck_GetHistoryRankRewardInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oHistoryRankRewardInfos.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CAck_GetHistoryRankRewardInfo();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        // Clone marshals this packet and unmarshals it into a new CreateData instance, which gives
        // the copy its own list.
        OBBENOR.CData pkt = CreateData();

        os.Marshal(this);
        os.UnMarshal(pkt);

        return pkt;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        ostream.Marshal(m_eResult);
        // The result code goes first and the reward list second, and UnMarshal reads in the same
        // order.
        ostream.Marshal(m_oHistoryRankRewardInfos);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        ostream.UnMarshal(ref this.m_eResult);
        ostream.UnMarshal(this.m_oHistoryRankRewardInfos);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder strBuild = (CStringBuilder)sb;

        strBuild.Marshal("PtcM2CAck_GetHistoryRankRewardInfo{");

        strBuild.Marshal("m_eResult = ");
        {
            // Example output: PtcM2CAck_GetHistoryRankRewardInfo{m_eResult = ECRC_SUCCESS,
            // m_oHistoryRankRewardInfos = ...}.
            strBuild.Marshal(m_eResult.ToString());
        }
        strBuild.Marshal(", m_oHistoryRankRewardInfos = ");
        strBuild.Marshal(m_oHistoryRankRewardInfos);

        strBuild.Marshal("}");

        return sb;
    }
}
