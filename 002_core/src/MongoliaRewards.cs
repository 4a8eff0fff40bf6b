/*
 * Pairs a numeric m_dwtype with a list of MongoliaRewardsConfig entries and serializes both
 * through COctetsStream, writing the uint first and the list second. Clone copies by writing to a
 * fresh stream and reading into a new instance.
 */
using System.Collections.Generic;
using OBBENOR;




public class MongoliaRewards : CData
{
	public uint m_dwtype;
	public List<MongoliaRewardsConfig> m_oCfg;

	public
	MongoliaRewards()
	{
		m_dwtype = 0;
		m_oCfg = new List<MongoliaRewardsConfig>() ;
	}

	public override void
	Clear()
	{
		m_dwtype = 0;
		// Empties the list in place instead of replacing it, because UnMarshal fills this same
		// list object.
		m_oCfg.Clear();
	}

	public override CData
	CreateData()
	{
		return (CData) new MongoliaRewards();
	}

	public override CData
	Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override IOctetsStream
	Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.Marshal(this.m_dwtype);
		_os_.Marshal(this.m_oCfg);
		return os;
	}

	public override IOctetsStream
	UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.UnMarshal(ref this.m_dwtype);
		_os_.UnMarshal(this.m_oCfg);
		return os;
	}

	public override IStringBuilder
	MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sbl_ = (CStringBuilder) sb;
		_sbl_.Marshal("MongoliaRewards" + "{");
		_sbl_.Marshal("m_dwtype" + " = ");
		_sbl_.Marshal(this.m_dwtype);
		_sbl_.Marshal(", " + "m_oCfg" + " = ");
		_sbl_.Marshal(this.m_oCfg);
		_sbl_.Marshal("}");
		return sb;
	}
}
