using System;

// AUTO-GENERATED FILE, DO NOT EDIT!
public class GuildApplierData : OBBENOR.CData
{
    // Ctor
    public GuildApplierData() 
    {
        m_qwAccountID = 0;
        m_strAccountName = "";
        m_dwLevel = 0;
        m_dwIconID = 0;
        m_btVipLevel = 0;
        m_dwFightingGrade = 0;
        m_dwHeadFrameID = 0;
    }

    // 清理
    public override void Clear()
    {
        m_qwAccountID = 0;
        m_strAccountName = "";
        m_dwLevel = 0;
        m_dwIconID = 0;
        m_btVipLevel = 0;
        m_dwFightingGrade = 0;
        m_dwHeadFrameID = 0;
    }

    // 创建
    public override OBBENOR.CData CreateData()
    {
        return new GuildApplierData();
    }

    // 拷贝
    public override OBBENOR.CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        OBBENOR.CData obj = CreateData();
        stream.Marshal(this);
        stream.UnMarshal(obj);
        return obj;
    }


    // 交换unsigned int -> datastream
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream=(COctetsStream)os;
    	stream.Marshal(m_qwAccountID);
    	stream.Marshal(m_strAccountName);
    	stream.Marshal(m_dwLevel);
    	stream.Marshal(m_dwIconID);
    	stream.Marshal(m_btVipLevel);
    	stream.Marshal(m_dwFightingGrade);
    	stream.Marshal(m_dwHeadFrameID);
    	return os;
    }

    // 交换datastream -> unsigned int
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream=(COctetsStream)os;
    	stream.UnMarshal(ref m_qwAccountID);
    	stream.UnMarshal(ref m_strAccountName);
    	stream.UnMarshal(ref m_dwLevel);
    	stream.UnMarshal(ref m_dwIconID);
    	stream.UnMarshal(ref m_btVipLevel);
    	stream.UnMarshal(ref m_dwFightingGrade);
    	stream.UnMarshal(ref m_dwHeadFrameID);
    	return os;
    }

    // 交换数据->string
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder builder=(CStringBuilder)sb;
    	builder.Marshal("GuildApplierData{");
    	builder.Marshal("m_qwAccountID = ");
    	builder.Marshal(m_qwAccountID);
    	builder.Marshal(", m_strAccountName = ");
    	builder.Marshal(m_strAccountName);
    	builder.Marshal(", m_dwLevel = ");
    	builder.Marshal(m_dwLevel);
    	builder.Marshal(", m_dwIconID = ");
    	builder.Marshal(m_dwIconID);
    	builder.Marshal(", m_btVipLevel = ");
    	builder.Marshal(m_btVipLevel);
    	builder.Marshal(", m_dwFightingGrade = ");
    	builder.Marshal(m_dwFightingGrade);
    	builder.Marshal(", m_dwHeadFrameID = ");
    	builder.Marshal(m_dwHeadFrameID);
	    builder.Marshal("}");
	    return sb;
    }


    // 属性成员	
    public UInt64 m_qwAccountID;
    public string m_strAccountName;
    public UInt32 m_dwLevel;
    public UInt32 m_dwIconID;
    public Byte m_btVipLevel;
    public UInt32 m_dwFightingGrade;
    public UInt32 m_dwHeadFrameID;
}
