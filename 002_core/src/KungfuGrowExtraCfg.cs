/*
 * Pairs a UInt16 count with a map from UInt16 keys to KungfuGrowExtraData values and writes and
 * reads them in that order through the octets stream. Clone copies the object by writing it out
 * and reading it back into a fresh instance from CreateData.
 */
using System;
using System.Collections.Generic;
using OBBENOR;


public class KungfuGrowExtraCfg : CData
{
	/// <summary>
	/// This count is stored separately from the map, and this class never compares it with the
	/// map's entry count.
	/// </summary>
	public UInt16 m_wSuitNumber;
	/// <summary>
	/// SortedDictionary keeps keys in ascending numeric order, so keys 3, 1, 2 iterate as 1, 2, 3,
	/// and each key holds one value.
	/// </summary>
	public SortedDictionary<UInt16,KungfuGrowExtraData> m_oKungfuGrowExtraMap;

	public KungfuGrowExtraCfg()
	{
		m_wSuitNumber = 0;
		m_oKungfuGrowExtraMap = new SortedDictionary<UInt16,KungfuGrowExtraData>();
	}
	public override void Clear()
	{
		m_wSuitNumber = 0;
		m_oKungfuGrowExtraMap.Clear();
	}
	public override CData CreateData()
	{
		return new KungfuGrowExtraCfg();
	}
	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData oClone = this.CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(oClone);
		return oClone;
	}

	////////////////////////////////////////////////////////////////////////////
	// IOctetsStream
	////////////////////////////////////////////////////////////////////////////
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_wSuitNumber);
		oStream.Marshal(m_oKungfuGrowExtraMap);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_wSuitNumber);
		// The map is filled through the reference the constructor created, so it must not be null
		// when UnMarshal runs.
		oStream.UnMarshal(m_oKungfuGrowExtraMap);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder oStringBuilder = (CStringBuilder)sb;
		oStringBuilder.Marshal("KungfuGrowExtraCfg{");
		oStringBuilder.Marshal("m_wSuitNumber = ");
		oStringBuilder.Marshal(m_wSuitNumber);
		oStringBuilder.Marshal(", m_oKungfuGrowExtraMap = ");
		oStringBuilder.Marshal(m_oKungfuGrowExtraMap);
		oStringBuilder.Marshal("}");
		return sb;
	}
}
