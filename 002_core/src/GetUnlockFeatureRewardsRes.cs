/*
 * Carries the rewards as one nested BattleDropInfo object, created in the constructor and kept for
 * the object's life. Clear and UnMarshal both work on that existing object instead of replacing
 * it. Clone fills the BattleDropInfo of a fresh instance from CreateData, so the copy does not
 * share it with the original.
 */
using OBBENOR;
public class GetUnlockFeatureRewardsRes : OBBENOR.CData{
	// @maco_property(begin)
	public BattleDropInfo m_oRewards;	// 获得的奖励
	// @maco_property(end)

	public GetUnlockFeatureRewardsRes()
	    {
	// @maco_property_init(begin)
	m_oRewards = new BattleDropInfo();
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		// Clearing in place keeps the same non-null object that the constructor made.
		m_oRewards.Clear();
	}

	public override OBBENOR.CData CreateData() { return new GetUnlockFeatureRewardsRes(); }
	public override OBBENOR.CData Clone()
	{
		// @maco_protocol_clone(begin)
		COctetsStream os = new COctetsStream();
		OBBENOR.CData new_data = CreateData();
		os.Marshal(this);
		os.UnMarshal(new_data);
		return new_data;
		// @maco_protocol_clone(end)
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_marshal(begin)
		s.Marshal(m_oRewards);
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		s.UnMarshal( m_oRewards);
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("GetUnlockFeatureRewardsRes{");
		s.Marshal("m_oRewards = ");
		s.Marshal(m_oRewards);
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};
