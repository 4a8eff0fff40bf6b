/*
 * Carries a pair of strings through the binary stream and a text dump; both start as, and are
 * cleared to, the empty string rather than null. Marshal and UnMarshal handle the two strings in
 * one order, which Clone uses to copy the pair by writing it and reading it back.
 */
using OBBENOR;

public class GodcastBlessItemEffect : CData
{
	public string m_strEffectStr; 
	public string m_strEffectStr1; 
 	public GodcastBlessItemEffect()
 	{
		m_strEffectStr = "";
		m_strEffectStr1 = "";
 	}
	public override void Clear()
	{
		m_strEffectStr = "";
		m_strEffectStr1 = "";
	}
	public override CData CreateData()
	{
		return new GodcastBlessItemEffect();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();

		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.Marshal(m_strEffectStr);
		coctets.Marshal(m_strEffectStr1);
		return coctets;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		// Both fields are strings, so swapping these two reads against Marshal would not fail; it
		// would just exchange the values.
		coctets.UnMarshal(ref this.m_strEffectStr);
		coctets.UnMarshal(ref this.m_strEffectStr1);
		return coctets;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("GodcastBlessItemEffect{");
		csb.Marshal("m_strEffectStr = ");
		csb.Marshal(m_strEffectStr);
		csb.Marshal(", m_strEffectStr1 = ");
		csb.Marshal(m_strEffectStr1);
		csb.Marshal("}");
		return sb;
	}
}
