/*
 * Carries a single success flag as a reply. The flag is false when constructed or cleared, so a
 * reply that was never filled in reads as failure. Marshal and UnMarshal move that one boolean
 * through a COctetsStream, and Clone copies the object by writing it to a fresh stream and reading
 * it back into an instance from CreateData.
 */
using OBBENOR;
public class GetOnlineRewardsRes : OBBENOR.CData{
	// @maco_property(begin)
	public bool m_bSucceed;
	// @maco_property(end)

	public GetOnlineRewardsRes()
	    {
	// @maco_property_init(begin)
	m_bSucceed = false;
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		// @maco_primitive_property_clear(begin)
		m_bSucceed = false;
		// @maco_primitive_property_clear(end)
	}

	public override OBBENOR.CData CreateData() { return new GetOnlineRewardsRes(); }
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
		s.Marshal(m_bSucceed);
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		s.UnMarshal( ref m_bSucceed);
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("GetOnlineRewardsRes{");
		// The text form comes out as GetOnlineRewardsRes{m_bSucceed = ...}, with the flag written
		// by CStringBuilder.
		s.Marshal("m_bSucceed = ");
		s.Marshal(m_bSucceed);
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};
