// AUTO-GENERATED FILE, DO NOT EDIT!
public class GroupSettingRes : OBBENOR.CData
{
    // Ctor
    public GroupSettingRes() 
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    // 清理
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    // 创建
    public override OBBENOR.CData CreateData()
    {
        return new GroupSettingRes();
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
    	stream.Marshal(m_eResult);
    	return os;
    }

    // 交换datastream -> unsigned int
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream=(COctetsStream)os;
    	stream.UnMarshal(ref m_eResult);
    	return os;
    }

    // 交换数据->string
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder builder=(CStringBuilder)sb;
    	builder.Marshal("GroupSettingRes{");
    	builder.Marshal("m_eResult = ");
    	builder.Marshal(m_eResult.ToString());
	    builder.Marshal("}");
	    return sb;
    }


    // 属性成员	
    public ECliRetCode m_eResult;
}
