/*
 * Holds per-hero values: a SortedDictionary from ushort skill ID to uint, a signed int, and a
 * SortedDictionary from ushort to int counts. The two dictionaries are created once in the
 * constructor, and Clear empties them and zeroes the int while keeping the same objects. Marshal
 * writes dictionary, int, dictionary, and UnMarshal reads in that order. Clone copies the object
 * by sending it through a fresh COctetsStream into a new instance from CreateData.
 */
using System.Collections.Generic;

using OBBENOR;
public class HeroAttributes : OBBENOR.CData{
	// @maco_property(begin)
	public System.Collections.Generic.SortedDictionary<ushort, uint> m_oSkillSP;	// key=技能ID
	public int m_nUnitSP;	// 角色统御值
	public System.Collections.Generic.SortedDictionary<ushort, int> m_oSkillCastCount;	// 技能使用计数
	// @maco_property(end)

	public HeroAttributes()
	    {
	// @maco_property_init(begin)
	m_oSkillSP = new System.Collections.Generic.SortedDictionary<ushort, uint>();
	m_nUnitSP = 0;
	m_oSkillCastCount = new System.Collections.Generic.SortedDictionary<ushort, int>();
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		m_oSkillSP.Clear();
		m_nUnitSP = 0;
		m_oSkillCastCount.Clear();
	}

	public override OBBENOR.CData CreateData() { return new HeroAttributes(); }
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
		s.Marshal(m_oSkillSP);
		s.Marshal(m_nUnitSP);
		s.Marshal(m_oSkillCastCount);
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		s.UnMarshal(m_oSkillSP);
		s.UnMarshal( ref m_nUnitSP);
		s.UnMarshal(m_oSkillCastCount);
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("HeroAttributes{");
		s.Marshal("m_oSkillSP = ");
		s.Marshal(m_oSkillSP);
		s.Marshal(", m_nUnitSP = ");
		s.Marshal(m_nUnitSP);
		s.Marshal(", m_oSkillCastCount = ");
		s.Marshal(m_oSkillCastCount);
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};
