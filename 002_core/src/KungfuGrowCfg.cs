/*
 * Pairs a UInt16 count with a map from EQuality to lists of UInt32 IDs and moves both through the
 * octets stream in that order, count first. Clone copies the object by a stream round trip, so the
 * copy gets its own map and lists.
 */
using System;
using System.Collections.Generic;
using OBBENOR;


public class KungfuGrowCfg : CData
{
	/// <summary>
	/// This count is kept separately from the map, and nothing here keeps it equal to the number of
	/// keys or IDs.
	/// </summary>
	public UInt16 m_wKungfuNumber;
	/// <summary>
	/// SortedDictionary orders keys by the enum's underlying value, so iteration returns qualities
	/// in ascending order, and each quality can appear only once.
	/// </summary>
	public SortedDictionary<EQuality,List<UInt32>> m_oKungfuIDMap;

	public KungfuGrowCfg()
	{
		m_wKungfuNumber = 0;
		m_oKungfuIDMap = new SortedDictionary<EQuality,List<UInt32>>();
	}
	public override void Clear()
	{
		m_wKungfuNumber = 0;
		// Empties the map in place, which drops every quality's list along with it.
		m_oKungfuIDMap.Clear();
	}
	public override CData CreateData()
	{
		return new KungfuGrowCfg();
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
		oStream.Marshal(m_wKungfuNumber);
		oStream.Marshal(m_oKungfuIDMap);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_wKungfuNumber);
		oStream.UnMarshal(m_oKungfuIDMap);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder oStringBuilder = (CStringBuilder)sb;
		oStringBuilder.Marshal("KungfuGrowCfg{");
		oStringBuilder.Marshal("m_wKungfuNumber = ");
		oStringBuilder.Marshal(m_wKungfuNumber);
		oStringBuilder.Marshal(", m_oKungfuIDMap = ");
		oStringBuilder.Marshal(m_oKungfuIDMap);
		oStringBuilder.Marshal("}");
		return sb;
	}
}
