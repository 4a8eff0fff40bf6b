/*
 * Delivers a list of summon-boss recommendations as SummonBossRecomend entries. The constructor
 * creates the list, UnMarshal fills it from the stream, and Marshal writes it back as the single
 * body field. Clear empties the list in place.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcM2CNtf_GetSummonBossRecommend : CProtocol
{
	public const uint PROTOCOL_TYPE = 1281u;

	/// <summary>
	/// 军团推荐列表
	/// </summary>
	public List<SummonBossRecomend> m_oRecommendList;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcM2CNtf_GetSummonBossRecommend() : base(1281u)
	{
		// UnMarshal writes into this object, so the list has to exist before a message is read.
		m_oRecommendList = new List<SummonBossRecomend>();
	}

	public override string GetName()
	{
		return "PtcM2CNtf_GetSummonBossRecommend";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_oRecommendList.Clear();
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_GetSummonBossRecommend();
	}

	public override CData Clone()
	{
		COctetsStream oOctsTmp = new COctetsStream();

		CData oData = CreateData();

		oOctsTmp.Marshal(this);
		oOctsTmp.UnMarshal(oData);

		return oData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.Marshal(m_oRecommendList);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		// No other field follows, so the list's encoding accounts for the whole message.
		osTmp.UnMarshal(m_oRecommendList);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbTmp = (CStringBuilder)sb;

		sbTmp.Marshal("PtcM2CNtf_GetSummonBossRecommend{");
		sbTmp.Marshal("m_oRecommendList = ");
		// The whole list is passed to the builder, so how the entries appear is decided by the
		// builder.
		sbTmp.Marshal(m_oRecommendList);
		sbTmp.Marshal("}");
		return sb;
	}

}
