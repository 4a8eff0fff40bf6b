/*
 * Holds a sorted collection of UInt16 levels plus a UInt32 reset time, and serializes the
 * collection first and the time second. Clear empties the existing collection instead of replacing
 * it, so references to m_oBoughtLevels held elsewhere see the reset.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
public class ShenLevelGoodsInfo : CData
{

		public OBBENOR.SortedSet<UInt16> m_oBoughtLevels;
		public UInt32 m_dwResetTime;

	public ShenLevelGoodsInfo()
	{

		   m_oBoughtLevels = new OBBENOR.SortedSet<UInt16>();
		   m_dwResetTime = 0;
	}

	public override void Clear()
	{
		        m_oBoughtLevels.Clear();
		        m_dwResetTime = 0;

	}

	public override CData CreateData()
	{
		   return new ShenLevelGoodsInfo();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData o = CreateData();
		os.Marshal(this);
		os.UnMarshal(o);
		return o;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_oBoughtLevels);
		oct.Marshal(m_dwResetTime);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The collection is filled in place rather than assigned. Clone reads into a fresh
		// instance, so its set is empty before this call.
		oct.UnMarshal(m_oBoughtLevels);
		oct.UnMarshal(ref m_dwResetTime);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("ShenLevelGoodsInfo{");
			os.Marshal("m_oBoughtLevels = ");
			os.Marshal(m_oBoughtLevels);
			os.Marshal(", m_dwResetTime = ");
			os.Marshal(m_dwResetTime);
		os.Marshal("}");
		return sb;
	}
}
