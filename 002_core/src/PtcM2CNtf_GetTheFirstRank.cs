/*
 * Receives the first-place entry for each rank type and passes the whole map to the account's rank
 * manager. Process gets the core through the singleton and updates the manager first. Only then
 * does it post a GetTheFirstRankMessage. That message carries no data, so listeners must read the
 * manager to get the new values.
 */
using System.Collections.Generic;
using GameCore;

// m->c:通知玩家排行榜的第一名是谁
public class PtcM2CNtf_GetTheFirstRank : OBBENOR.CProtocol
{
	public SortedDictionary<ERankType, RankInfo> m_oTheFirstRank; // 某一类型的排行榜的第一名，帐号ID是空的

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore oCore = CSingletonCore.Instance().Core;

		oCore.GetAccount().RankMgr.UpdateTheFirstRank(m_oTheFirstRank);

		GetTheFirstRankMessage oMsg = new GetTheFirstRankMessage();
		oCore.MessageDispatcher.PostMessage(oMsg);
	}

	public const uint PROTOCOL_TYPE = 178;

    public PtcM2CNtf_GetTheFirstRank()
		: base(PROTOCOL_TYPE)
	{
		m_oTheFirstRank = new SortedDictionary<ERankType, RankInfo>();
	}

    public override string GetName()
	{
		return "PtcM2CNtf_GetTheFirstRank";
	}

    public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
	{
		m_oTheFirstRank.Clear();
	}

    public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_GetTheFirstRank();
	}

    public override OBBENOR.CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		OBBENOR.CData oData = CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(oData);

		return oData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_oTheFirstRank);

		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		// Fills the existing dictionary without ref, relying on the constructor having created it;
		// Clear empties it in place for the same reason.
		oStream.UnMarshal(m_oTheFirstRank);

		return os;
	}

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder oStream = (CStringBuilder)sb;

        oStream.Marshal("PtcM2CNtf_GetTheFirstRank{");
        oStream.Marshal("m_oTheFirstRank = ");
        oStream.Marshal(m_oTheFirstRank);
        oStream.Marshal("}");

		return sb;
	}
}
