/*
 * Receives a ranking from the server for one rank type and hands it to the account's rank manager.
 * Process takes the core from the singleton, not from the callback argument. It updates the stored
 * list together with the account's current and last rank, then posts a GetRankListMessage carrying
 * the rank type. Marshal and UnMarshal share one field order, and Clone relies on it.
 */
using System.Collections.Generic;
using GameCore;

// m->c:通知玩家排行榜
public class PtcM2CNtf_GetRankList : OBBENOR.CProtocol
{
	public ERankType m_eRankType; // 排名的类型
	public List<RankInfo> m_oRankList; // 某一排名的具体信息，但是帐号ID是为空的，仅用于显示排行，如果要查看更加详细信息需要查看角色面板，此列表已根据排名排序.如果排名一致，则次要按某一特定的值排序【The Values的第一个值】
	public uint m_dwCurRank; // 本账号的当前排名
	public uint m_dwLastRank; // 本账号的最近一次排名

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore oCore = CSingletonCore.Instance().Core;

		// The rank manager is updated before the message is posted, so listeners handling
		// GetRankListMessage find the new list already in place.
		oCore.GetAccount().RankMgr.UpdateRankList(m_eRankType, m_oRankList, m_dwCurRank, m_dwLastRank);

		GetRankListMessage oMsg = new GetRankListMessage(m_eRankType);
		oCore.MessageDispatcher.PostMessage(oMsg);
	}

	public const uint PROTOCOL_TYPE = 176;

    public PtcM2CNtf_GetRankList()
		: base(PROTOCOL_TYPE)
	{
		m_eRankType = ERankType.ERT_RANK_NONE;
		m_oRankList = new List<RankInfo>();
		m_dwCurRank = 0;
		m_dwLastRank = 0;
	}

    public override string GetName()
	{
		return "PtcM2CNtf_GetRankList";
	}

    public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
	{
		m_eRankType = ERankType.ERT_RANK_NONE;
		m_oRankList.Clear();
		m_dwCurRank = 0;
		m_dwLastRank = 0;
	}

    public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_GetRankList();
	}

    public override OBBENOR.CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		OBBENOR.CData oData = CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(oData);

		return oData;
	}

    /// <summary>
    /// The wire order is rank type, rank list, current rank, last rank, and UnMarshal reads the
    /// same order. The list is filled in place, so m_oRankList must not be null.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_eRankType);
		oStream.Marshal(m_oRankList);
		oStream.Marshal(m_dwCurRank);
		oStream.Marshal(m_dwLastRank);

		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_eRankType);
		oStream.UnMarshal(m_oRankList);
		oStream.UnMarshal(ref m_dwCurRank);
		oStream.UnMarshal(ref m_dwLastRank);

		return os;
	}

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder oStream = (CStringBuilder)sb;

        oStream.Marshal("PtcM2CNtf_GetRankList{");
        oStream.Marshal("m_eRankType = ");
        oStream.Marshal(m_eRankType.ToString());
        oStream.Marshal(", m_oRankList = ");
        oStream.Marshal(m_oRankList);
        oStream.Marshal(", m_dwCurRank = ");
        oStream.Marshal(m_dwCurRank);
        oStream.Marshal(", m_dwLastRank = ");
        oStream.Marshal(m_dwLastRank);
        oStream.Marshal("}");

		return sb;
	}
}
