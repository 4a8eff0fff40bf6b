/*
 * Holds one sublimation step (a quality, a yuanbao amount and a hero level), written and read in
 * that order.
 */
using OBBENOR;

public class SublimateLevelNode : CData
{
	public EQuality m_eQuality;
	public uint m_dwYuanbao;
	public ushort m_wHeroLevel;
	public SublimateLevelNode()
	{
		// QUALITY_NONE is the reset value for both construction and Clear, so a node that was
		// never filled reads as having no quality.
		m_eQuality =  EQuality.QUALITY_NONE;
		m_dwYuanbao =  0;
		m_wHeroLevel =  0;
	}
	public override void Clear()
	{
		m_eQuality =  EQuality.QUALITY_NONE;
		m_dwYuanbao =  0;
		m_wHeroLevel =  0;
	}
	public override OBBENOR.CData CreateData()
	{
		return new SublimateLevelNode();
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
		// The enum is passed to Marshal like the integer fields, so changing EQuality's underlying
		// type or member values changes what is written here and what earlier data reads back as.
		cOctetsStream.Marshal(m_eQuality);
		cOctetsStream.Marshal(m_dwYuanbao);
		cOctetsStream.Marshal(m_wHeroLevel);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eQuality);
		cOctetsStream.UnMarshal(ref m_dwYuanbao);
		cOctetsStream.UnMarshal(ref m_wHeroLevel);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder =(CStringBuilder)sb;
		cStringBuilder.Marshal("SublimateLevelNode{");
		cStringBuilder.Marshal("m_eQuality = ");
		cStringBuilder.Marshal(m_eQuality.ToString());
		cStringBuilder.Marshal(", m_dwYuanbao = ");
		cStringBuilder.Marshal(m_dwYuanbao);
		cStringBuilder.Marshal(", m_wHeroLevel = ");
		cStringBuilder.Marshal(m_wHeroLevel);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
