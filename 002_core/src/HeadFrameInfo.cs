/*
 * Holds the frame currently worn and all frames, kept as a SortedDictionary from uint key to
 * HeadFrameItem, so entries stay in ascending key order. The dictionary is created once in the
 * constructor, and Clear and UnMarshal work on that same object rather than replacing it. Marshal
 * writes the current ID before the dictionary and UnMarshal reads in that order. Clone copies
 * through a fresh COctetsStream into a new instance, whose own dictionary receives the entries.
 */
using System.Collections.Generic;

using OBBENOR;
public class HeadFrameInfo : OBBENOR.CData{
	// @maco_property(begin)
	public uint m_dwCurFrameID;	// 当前佩戴帧ID
	public System.Collections.Generic.SortedDictionary<uint, HeadFrameItem> m_oFrames;	// 所有头像框数据
	// @maco_property(end)

	public HeadFrameInfo()
	    {
	// @maco_property_init(begin)
	m_dwCurFrameID = 0;
	m_oFrames = new System.Collections.Generic.SortedDictionary<uint, HeadFrameItem>();
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		m_dwCurFrameID = 0;
		m_oFrames.Clear();
	}

	public override OBBENOR.CData CreateData() { return new HeadFrameInfo(); }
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
		s.Marshal(m_dwCurFrameID);
		s.Marshal(m_oFrames);
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		s.UnMarshal( ref m_dwCurFrameID);
		// The dictionary is passed without ref, so the field keeps pointing at the same dictionary
		// after reading.
		s.UnMarshal(m_oFrames);
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("HeadFrameInfo{");
		s.Marshal("m_dwCurFrameID = ");
		s.Marshal(m_dwCurFrameID);
		s.Marshal(", m_oFrames = ");
		s.Marshal(m_oFrames);
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};
