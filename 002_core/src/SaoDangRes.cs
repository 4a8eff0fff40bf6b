/*
 * Holds a reply record with a result code and three lists: account experience values, battle drop
 * entries, and reward lists of ItemChangeInfo. The marshal methods handle the four fields in one
 * fixed order. The lists are read into the instances that already exist, so the constructor must
 * allocate them and Clear only empties them. Clone copies the whole record, nested lists included,
 * through a stream round trip.
 */
using System.Collections.Generic;
using OBBENOR;

public class SaoDangRes : CData
{
	public ECliRetCode m_eResult;

	public List<uint> m_oVecAccountExp;

	public List<BattleDropInfo> m_oVecBattleDropInfo;

	/// <summary>
	/// A list of lists, with one inner list of ItemChangeInfo for each outer entry. With two outer
	/// entries holding 3 and 0 items, for example, both entries are kept, including the empty one.
	/// </summary>
	public List<List<ItemChangeInfo>> m_oVecVecSaoDangReward;

	public SaoDangRes()
	{
		// Defaults to ECRC_SUCCESS, so a new or cleared record reports success until a value is
		// read in or set.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oVecAccountExp = new List<uint>();
		m_oVecBattleDropInfo = new List<BattleDropInfo>();
		m_oVecVecSaoDangReward = new List<List<ItemChangeInfo>>();
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// The lists are emptied in place rather than replaced, which keeps the existing instances
		// for UnMarshal to read into.
		m_oVecAccountExp.Clear();
		m_oVecBattleDropInfo.Clear();
		m_oVecVecSaoDangReward.Clear();
	}

	public override CData CreateData()
	{
		return new SaoDangRes();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_eResult);
		cOctetsStream.Marshal(m_oVecAccountExp);
		cOctetsStream.Marshal(m_oVecBattleDropInfo);
		cOctetsStream.Marshal(m_oVecVecSaoDangReward);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eResult);
		// The lists are passed as targets without ref, so these fields must not be null when this
		// runs.
		cOctetsStream.UnMarshal(m_oVecAccountExp);
		cOctetsStream.UnMarshal(m_oVecBattleDropInfo);
		cOctetsStream.UnMarshal(m_oVecVecSaoDangReward);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)(object)cStringBuilder).Marshal("SaoDangRes{");
		((IStringBuilder)(object)cStringBuilder).Marshal("m_eResult = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_eResult.ToString());
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_oVecAccountExp = ");
		// The lists are written through CStringBuilder's own overloads, not the IStringBuilder
		// casts used for the scalar fields.
		cStringBuilder.Marshal(m_oVecAccountExp);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_oVecBattleDropInfo = ");
		cStringBuilder.Marshal(m_oVecBattleDropInfo);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_oVecVecSaoDangReward = ");
		cStringBuilder.Marshal(m_oVecVecSaoDangReward);
		((IStringBuilder)(object)cStringBuilder).Marshal("}");
		return sb;
	}
}
