/*
 * Pairs two UInt32 values and serializes them rank first, then drop ID. UnMarshal reads them in
 * the same order, so swapping either side alone would exchange the two values on read. Clear
 * restores both to zero as the constructor does, and Clone copies by writing to a new stream and
 * reading it back.
 */
using System;
using OBBENOR;

public class CampWarRankRewardCfg : CData
{
	public CampWarRankRewardCfg()
	{
		m_dwRank = 0;
		m_dwDropID = 0;
	}

	//清理函数
	public override void Clear()
	{
		m_dwRank = 0;
		m_dwDropID = 0;
	}

	//创建对象函数
	public override CData CreateData()
	{
		return new CampWarRankRewardCfg();
	}

	//对象克隆函数
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData pkNew = CreateData();
		os.Marshal(this);
		os.UnMarshal(pkNew);
		return pkNew;
	}
	//序列化函数
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
		note.Marshal(m_dwRank);
		note.Marshal(m_dwDropID);
		return os;
	}
	//反序列化函数
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
		note.UnMarshal(ref m_dwRank);
		note.UnMarshal(ref m_dwDropID);
		return os;
	}

	//将当前对象序列化到字符串
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		// The cast throws InvalidCastException for any builder that is not a CStringBuilder.
		CStringBuilder pkStringBuilder = (CStringBuilder)sb;
		pkStringBuilder.Marshal("CampWarRankRewardCfg{");
		pkStringBuilder.Marshal("m_dwRank = ");
		pkStringBuilder.Marshal(m_dwRank);
		pkStringBuilder.Marshal(", m_dwDropID = ");
		pkStringBuilder.Marshal(m_dwDropID);
		pkStringBuilder.Marshal("}");
		return sb;
	}

	public UInt32 m_dwRank;
	public UInt32 m_dwDropID;
}
