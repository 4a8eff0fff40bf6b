///属性数据
public class AttributeData : OBBENOR.CData
{
	//属性类型
	public EAttribute m_eAttrType;
	//属性调整值
	public int m_nValue;

	public AttributeData()
	{
		// ATTR_LEVEL is the default attribute type here and in Clear, so a new instance and a
		// cleared one look the same; change both together.
		m_eAttrType = EAttribute.ATTR_LEVEL;
		m_nValue = 0;
	}

	public override void Clear()
	{
		m_eAttrType = EAttribute.ATTR_LEVEL;
		m_nValue = 0;
	}

	public override OBBENOR.CData CreateData()
	{
		return new AttributeData();
	}

	public override OBBENOR.CData Clone()
	{
        // Clone round-trips through a new COctetsStream. Marshal writes this object, CreateData
        // supplies an empty AttributeData, and UnMarshal fills it, so the copy holds whatever the
        // two marshal methods carry.
        COctetsStream stream = new COctetsStream();
        stream.Marshal(this);
		OBBENOR.CData Result = CreateData();
        stream.UnMarshal(Result);
		return Result;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.Marshal(m_eAttrType);
        streamOS.Marshal(m_nValue);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.UnMarshal(ref m_eAttrType);
        streamOS.UnMarshal(ref m_nValue);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
        CStringBuilder sbx = (CStringBuilder)sb;
        sbx.Marshal("AttributeData{");
        sbx.Marshal("m_eAttrType = ");
        // ToString gives the enum member's name, or the number when the value matches no named
        // member.
        sbx.Marshal(m_eAttrType.ToString());
        sbx.Marshal(", m_nValue = ");
        sbx.Marshal(m_nValue);
        sbx.Marshal("}");
		return sb;
	}
};
