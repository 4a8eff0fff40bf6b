// AUTO-GENERATED FILE, DO NOT EDIT!
public class GuildConstructArg : OBBENOR.CData
{
    // Ctor
    public GuildConstructArg() 
    {
        m_eType = EGuildConstructType.ECCT_NORMAL;
    }

    // 清理
    public override void Clear()
    {
        m_eType = EGuildConstructType.ECCT_NORMAL;
    }

    // 创建
    public override OBBENOR.CData CreateData()
    {
        return new GuildConstructArg();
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
    	stream.Marshal(m_eType);
    	return os;
    }

    // 交换datastream -> unsigned int
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream=(COctetsStream)os;
    	stream.UnMarshal(ref m_eType);
    	return os;
    }

    // 交换数据->string
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder builder=(CStringBuilder)sb;
    	builder.Marshal("GuildConstructArg{");
    	builder.Marshal("m_eType = ");
    	builder.Marshal(m_eType.ToString());
	    builder.Marshal("}");
	    return sb;
    }


    // 属性成员	
    public EGuildConstructType m_eType;
}
