/*
 * Holds one record of five unsigned fields and moves it between memory, a binary stream and
 * readable text. Marshal writes the fields in a fixed order and UnMarshal reads them back in that
 * same order. Clone chains the two, and Clear restores the constructor's all-zero state.
 */
using System;
using OBBENOR;

public class BuffInfo : CData
{
	public BuffInfo()
	{
		m_wBuffID = 0;
		m_wBuffLevel = 0;
		m_dwAddByUnitID = 0;
		m_dwDuration = 0;
		m_dwLeftTime = 0;
	}

	//清理函数
	public override void Clear()
	{
		m_wBuffID = 0;
		m_wBuffLevel = 0;
		m_dwAddByUnitID = 0;
		m_dwDuration = 0;
		m_dwLeftTime = 0;
	}

	//创建对象函数
	public override CData CreateData()
	{
		return new BuffInfo();
	}

	//对象克隆函数
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		// Clone gets its copy by writing this object into a new stream and reading the bytes back
		// into a blank instance from CreateData, so a field left out of Marshal or UnMarshal is
		// not carried over.
		CData pkNew = CreateData();
		os.Marshal(this);
		os.UnMarshal(pkNew);
		return pkNew;
	}
	//序列化函数
	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
		// The write order is the binary layout. UnMarshal must read the same fields, with the same
		// widths, in the same order, or every later field is misread.
		note.Marshal(m_wBuffID);
		note.Marshal(m_wBuffLevel);
		note.Marshal(m_dwAddByUnitID);
		note.Marshal(m_dwDuration);
		note.Marshal(m_dwLeftTime);
		return os;
	}
	//反序列化函数
	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream note = (COctetsStream)os;
		note.UnMarshal(ref m_wBuffID);
		note.UnMarshal(ref m_wBuffLevel);
		note.UnMarshal(ref m_dwAddByUnitID);
		note.UnMarshal(ref m_dwDuration);
		note.UnMarshal(ref m_dwLeftTime);
		return os;
	}

	//将当前对象序列化到字符串
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder pkStringBuilder = (CStringBuilder)sb;
		pkStringBuilder.Marshal("BuffInfo{");
		pkStringBuilder.Marshal("m_wBuffID = ");
		pkStringBuilder.Marshal(m_wBuffID);
		pkStringBuilder.Marshal(", m_wBuffLevel = ");
		pkStringBuilder.Marshal(m_wBuffLevel);
		pkStringBuilder.Marshal(", m_dwAddByUnitID = ");
		pkStringBuilder.Marshal(m_dwAddByUnitID);
		pkStringBuilder.Marshal(", m_dwDuration = ");
		pkStringBuilder.Marshal(m_dwDuration);
		pkStringBuilder.Marshal(", m_dwLeftTime = ");
		pkStringBuilder.Marshal(m_dwLeftTime);
		pkStringBuilder.Marshal("}");
		return sb;
	}

	public UInt16 m_wBuffID;
	public UInt16 m_wBuffLevel;
	public UInt32 m_dwAddByUnitID;
	public UInt32 m_dwDuration;
	public UInt32 m_dwLeftTime;
}
