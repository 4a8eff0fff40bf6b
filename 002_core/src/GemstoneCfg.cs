/*
 * Holds one record made of an int ID, a list of GemstoneAttrBoundCfg entries and a bool flag, as a
 * CData that can be written to and read from a COctetsStream, copied, reset and printed. Marshal
 * and UnMarshal handle the fields in the same order, and Clone is built on that pair.
 */
using System.Collections.Generic;
using OBBENOR;

public class GemstoneCfg : CData
{
	public int m_nID;
	public List<GemstoneAttrBoundCfg> m_oAttributeCfg;
	public bool m_bRealRandom;

	public GemstoneCfg()
	{
		m_nID = 0;
		m_oAttributeCfg = new List<GemstoneAttrBoundCfg>();
		m_bRealRandom = false;	
	}

	public override void Clear()
	{
		m_nID = 0;
		// Clear empties the list in place instead of replacing it, so the instance made by the
		// constructor stays in use and UnMarshal can still fill it.
		m_oAttributeCfg.Clear();
		m_bRealRandom = false;
	}

	public override CData CreateData() { return new GemstoneCfg(); }
	/// <summary>
	/// Clone writes this object into a new stream and reads it back into a fresh instance from
	/// CreateData, so the copy carries exactly the fields Marshal writes.
	/// </summary>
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
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_nID);
		// The order ID, list, flag must match the order UnMarshal reads them; the list is read
		// back into the existing m_oAttributeCfg.
		o.Marshal(m_oAttributeCfg);
		o.Marshal(m_bRealRandom);
		return (IOctetsStream)o;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_nID);
		o.UnMarshal(m_oAttributeCfg);
		o.UnMarshal(ref m_bRealRandom);
		return (IOctetsStream)o;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("GemstoneCfg{");
		o.Marshal("m_nID = "); o.Marshal(m_nID);
		o.Marshal(", m_oAttributeCfg = "); o.Marshal(m_oAttributeCfg);
		o.Marshal(", m_bRealRandom = "); o.Marshal(m_bRealRandom);
		o.Marshal("}");
		return (IStringBuilder)o;
	}
}
