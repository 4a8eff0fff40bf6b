/*
 * Holds three uint values about an altar: a level, an item ID and an expiry time, all zero when
 * new or cleared. Marshal writes them in the order level, item ID, expiry, and UnMarshal reads
 * them in that same order. Because all three share one type, a mismatch would go unnoticed and
 * silently swap values. Clone copies the object by round-tripping it through a fresh COctetsStream
 * into a new instance from CreateData.
 */
using OBBENOR;
public class GodcastInfo : OBBENOR.CData{
	// @maco_property(begin)
	public uint m_dwLevel;	// 蛇神祭坛等级
	public uint m_dwGodblessItemID;	// 当前蛇神真福物料奖励
	public uint m_dwGodblessExpire;	// 当前蛇神真福过期时间
	// @maco_property(end)

	public GodcastInfo()
	    {
	// @maco_property_init(begin)
	m_dwLevel = 0;
	m_dwGodblessItemID = 0;
	m_dwGodblessExpire = 0;
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		// @maco_primitive_property_clear(begin)
		m_dwLevel = 0;
		m_dwGodblessItemID = 0;
		m_dwGodblessExpire = 0;
		// @maco_primitive_property_clear(end)
	}

	public override OBBENOR.CData CreateData() { return new GodcastInfo(); }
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
		s.Marshal(m_dwLevel);
		s.Marshal(m_dwGodblessItemID);
		s.Marshal(m_dwGodblessExpire);
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		s.UnMarshal( ref m_dwLevel);
		s.UnMarshal( ref m_dwGodblessItemID);
		s.UnMarshal( ref m_dwGodblessExpire);
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("GodcastInfo{");
		// The text form lists the three fields in marshalling order, as GodcastInfo{m_dwLevel =
		// ..., m_dwGodblessItemID = ..., m_dwGodblessExpire = ...}.
		s.Marshal("m_dwLevel = ");
		s.Marshal(m_dwLevel);
		s.Marshal(", m_dwGodblessItemID = ");
		s.Marshal(m_dwGodblessItemID);
		s.Marshal(", m_dwGodblessExpire = ");
		s.Marshal(m_dwGodblessExpire);
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};
