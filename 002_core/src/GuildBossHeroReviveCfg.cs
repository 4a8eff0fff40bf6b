using System;

// AUTO-GENERATED FILE, DO NOT EDIT!
public class GuildBossHeroReviveCfg : OBBENOR.CData
{
    // Ctor
    public GuildBossHeroReviveCfg() 
    {
        m_wReviveCount = 0;
        m_dwCostYuanbao = 0;
    }

    // 清理
    public override void Clear()
    {
        m_wReviveCount = 0;
        m_dwCostYuanbao = 0;
    }

    // 创建
    public override OBBENOR.CData CreateData()
    {
        return new GuildBossHeroReviveCfg();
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
    	stream.Marshal(m_wReviveCount);
    	stream.Marshal(m_dwCostYuanbao);
    	return os;
    }

    // 交换datastream -> unsigned int
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream=(COctetsStream)os;
    	stream.UnMarshal(ref m_wReviveCount);
    	stream.UnMarshal(ref m_dwCostYuanbao);
    	return os;
    }

    // 交换数据->string
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder builder=(CStringBuilder)sb;
    	builder.Marshal("GuildBossHeroReviveCfg{");
    	builder.Marshal("m_wReviveCount = ");
    	builder.Marshal(m_wReviveCount);
    	builder.Marshal(", m_dwCostYuanbao = ");
    	builder.Marshal(m_dwCostYuanbao);
	    builder.Marshal("}");
	    return sb;
    }


    // 属性成员	
    public UInt16 m_wReviveCount;
    public UInt32 m_dwCostYuanbao;
}
