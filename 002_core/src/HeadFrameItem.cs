/*
 * Holds one head frame's ID and its end timestamp, both zero when new or cleared; HeadFrameInfo
 * keeps these as the values of its dictionary. Marshal writes the ID before the end time and
 * UnMarshal reads in the same order. Clone copies the pair by round-tripping it through a fresh
 * COctetsStream into an instance from CreateData.
 */
using OBBENOR;
public class HeadFrameItem : OBBENOR.CData{
	// @maco_property(begin)
	public uint m_dwFrameID;	// 头像框的id
	public uint m_dwEndTime;	// 头像框的到期时间戳, 0代表永久
	// @maco_property(end)

	public HeadFrameItem()
	    {
	// @maco_property_init(begin)
	m_dwFrameID = 0;
	m_dwEndTime = 0;
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		// @maco_primitive_property_clear(begin)
		m_dwFrameID = 0;
		m_dwEndTime = 0;
		// @maco_primitive_property_clear(end)
	}

	public override OBBENOR.CData CreateData() { return new HeadFrameItem(); }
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
		s.Marshal(m_dwFrameID);
		s.Marshal(m_dwEndTime);
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		s.UnMarshal( ref m_dwFrameID);
		s.UnMarshal( ref m_dwEndTime);
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("HeadFrameItem{");
		s.Marshal("m_dwFrameID = ");
		s.Marshal(m_dwFrameID);
		s.Marshal(", m_dwEndTime = ");
		s.Marshal(m_dwEndTime);
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};
