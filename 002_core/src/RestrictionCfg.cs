/*
 * Holds a unit type together with a list of RestrictionDetail entries, and moves both through the
 * octets stream and the string builder in the same way as the other CData types. Marshal and
 * UnMarshal must handle the two fields in the same order, and Clone relies on that pair to build
 * its copy.
 */
using System.Collections.Generic;
using OBBENOR;

public class RestrictionCfg : CData
{
	public EUnitType m_eUnitType;
	public List<RestrictionDetail> m_oRestrictionDetailVector;

	public RestrictionCfg()
	{
		m_eUnitType = EUnitType.EUT_INVALID;
		m_oRestrictionDetailVector = new List<RestrictionDetail>();
	}

	public override void Clear()
	{
		m_eUnitType = EUnitType.EUT_INVALID;
		// Empties the existing list rather than replacing it, so any code holding this list
		// reference sees it emptied too.
		m_oRestrictionDetailVector.Clear();
	}

	public override CData CreateData()
	{
		return new RestrictionCfg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData val = CreateData();
		os.Marshal(this);
		os.UnMarshal(val);
		return val;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream os2 = (COctetsStream)os;
		os2.Marshal(m_eUnitType);
		os2.Marshal(m_oRestrictionDetailVector);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream os2 = (COctetsStream)os;
		os2.UnMarshal(ref m_eUnitType);
		os2.UnMarshal(m_oRestrictionDetailVector);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		sb.Marshal("RestrictionCfg{");
		sb.Marshal("m_eUnitType = ");
		sb.Marshal(m_eUnitType.ToString());
		sb.Marshal(", m_oRestrictionDetailVector = ");
		cStringBuilder.Marshal(m_oRestrictionDetailVector);
		sb.Marshal("}");
		return sb;
	}
}
