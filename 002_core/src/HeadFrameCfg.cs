/*
 * Describes a head-frame item entry with four uint fields: item ID, frame ID, duration and extra
 * data, all zero by default. The constructor and Clear set the same zeros, and Marshal and
 * UnMarshal move the four fields in one fixed order through a COctetsStream. Clone makes a copy by
 * sending the object through a fresh stream into a new instance from CreateData.
 */
using OBBENOR;
public class HeadFrameCfg : OBBENOR.CData{
	// @maco_property(begin)
	public uint m_dwItemID;	// 头像框物品ID
	public uint m_dwFrameID;	// 包含的头像框ID
	public uint m_dwDuration;	// 持续时长
	public uint m_dwExtra;	// 额外信息
	// @maco_property(end)

	public HeadFrameCfg()
	    {
	// @maco_property_init(begin)
	m_dwItemID = 0;
	m_dwFrameID = 0;
	m_dwDuration = 0;
	m_dwExtra = 0;
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		// @maco_primitive_property_clear(begin)
		m_dwItemID = 0;
		m_dwFrameID = 0;
		m_dwDuration = 0;
		m_dwExtra = 0;
		// @maco_primitive_property_clear(end)
	}

	public override OBBENOR.CData CreateData() { return new HeadFrameCfg(); }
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
		s.Marshal(m_dwItemID);
		s.Marshal(m_dwFrameID);
		s.Marshal(m_dwDuration);
		s.Marshal(m_dwExtra);
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		s.UnMarshal( ref m_dwItemID);
		s.UnMarshal( ref m_dwFrameID);
		s.UnMarshal( ref m_dwDuration);
		s.UnMarshal( ref m_dwExtra);
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("HeadFrameCfg{");
		s.Marshal("m_dwItemID = ");
		s.Marshal(m_dwItemID);
		s.Marshal(", m_dwFrameID = ");
		s.Marshal(m_dwFrameID);
		s.Marshal(", m_dwDuration = ");
		s.Marshal(m_dwDuration);
		s.Marshal(", m_dwExtra = ");
		s.Marshal(m_dwExtra);
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};
