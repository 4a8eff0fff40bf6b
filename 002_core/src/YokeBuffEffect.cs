/*
 * Pairs an attribute with a uint value for a yoke buff effect, and serializes the attribute and
 * then the value.
 */
using OBBENOR;

public class YokeBuffEffect : CData
{
	public EAttribute m_eAttr;
	public uint m_dwProp;
	public YokeBuffEffect()
	{
		// Both the constructor and Clear reset the attribute to ATTR_LEVEL, so an unset effect
		// looks the same as an ATTR_LEVEL effect with value 0.
		m_eAttr =  EAttribute.ATTR_LEVEL;
		m_dwProp =  0;
	}
	public override void Clear()
	{
		m_eAttr =  EAttribute.ATTR_LEVEL;
		m_dwProp =  0;
	}
	public override OBBENOR.CData CreateData()
	{
		return new YokeBuffEffect();
	}
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		os.Marshal(this);
		os.UnMarshal(cData);
		return cData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.Marshal(m_eAttr);
		cOctetsStream.Marshal(m_dwProp);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eAttr);
		cOctetsStream.UnMarshal(ref m_dwProp);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder =(CStringBuilder)sb;
		cStringBuilder.Marshal("YokeBuffEffect{");
		cStringBuilder.Marshal("m_eAttr = ");
		// The attribute prints by member name through ToString, while m_dwProp prints as a number.
		cStringBuilder.Marshal(m_eAttr.ToString());
		cStringBuilder.Marshal(", m_dwProp = ");
		cStringBuilder.Marshal(m_dwProp);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
