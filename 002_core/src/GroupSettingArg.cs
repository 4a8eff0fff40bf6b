using System;

// AUTO-GENERATED FILE, DO NOT EDIT!
public class GroupSettingArg : OBBENOR.CData
{
    // Ctor
    public GroupSettingArg() 
    {
        m_strGroupName = "";
        m_bIsPublic = false;
    }

    // 清理
    public override void Clear()
    {
        m_strGroupName = "";
        m_bIsPublic = false;
    }

    // 创建
    public override OBBENOR.CData CreateData()
    {
        return new GroupSettingArg();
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
    	stream.Marshal(m_strGroupName);
    	stream.Marshal(m_bIsPublic);
    	return os;
    }

    // 交换datastream -> unsigned int
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream=(COctetsStream)os;
    	stream.UnMarshal(ref m_strGroupName);
    	stream.UnMarshal(ref m_bIsPublic);
    	return os;
    }

    // 交换数据->string
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder builder=(CStringBuilder)sb;
    	builder.Marshal("GroupSettingArg{");
    	builder.Marshal("m_strGroupName = ");
    	builder.Marshal(m_strGroupName);
    	builder.Marshal(", m_bIsPublic = ");
    	builder.Marshal(m_bIsPublic);
	    builder.Marshal("}");
	    return sb;
    }


    // 属性成员	
    public string m_strGroupName;
    public Boolean m_bIsPublic;
}
