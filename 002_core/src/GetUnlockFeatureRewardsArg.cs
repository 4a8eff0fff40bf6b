/*
 * Carries one configuration ID as the argument of a request; the ID is zero when new or cleared.
 * Marshal and UnMarshal move that single uint through a COctetsStream, and Clone copies it by
 * writing to a fresh stream and reading back into a new instance from CreateData.
 */
using OBBENOR;
public class GetUnlockFeatureRewardsArg : OBBENOR.CData{
	// @maco_property(begin)
	public uint m_dwID;	// 配置ID
	// @maco_property(end)

	public GetUnlockFeatureRewardsArg()
	    {
	// @maco_property_init(begin)
	m_dwID = 0;
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		// @maco_primitive_property_clear(begin)
		m_dwID = 0;
		// @maco_primitive_property_clear(end)
	}

	public override OBBENOR.CData CreateData() { return new GetUnlockFeatureRewardsArg(); }
	public override OBBENOR.CData Clone()
	{
		// @maco_protocol_clone(begin)
		COctetsStream os = new COctetsStream();
		// CreateData returns a new GetUnlockFeatureRewardsArg, so the copy has the same type as
		// the original before the stream fills in its ID.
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
		s.Marshal(m_dwID);
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		s.UnMarshal( ref m_dwID);
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("GetUnlockFeatureRewardsArg{");
		s.Marshal("m_dwID = ");
		s.Marshal(m_dwID);
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};
