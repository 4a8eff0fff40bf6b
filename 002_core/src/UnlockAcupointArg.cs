/*
 * Carries a single hero ID as the argument for unlocking an acupoint, serialized as one uint.
 */
using OBBENOR;

public class UnlockAcupointArg : CData
{
	public uint m_dwHeroID;
	public UnlockAcupointArg()
	{
		m_dwHeroID =  0;
	}
	public override void Clear()
	{
		m_dwHeroID =  0;
	}
	public override OBBENOR.CData CreateData()
	{
		return new UnlockAcupointArg();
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
		// With one field, the whole serialized form is this uint. A new field must go into Marshal
		// and UnMarshal at the same position, and also into Clear, the constructor and
		// MarshalString.
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.Marshal(m_dwHeroID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream =(COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwHeroID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder =(CStringBuilder)sb;
		cStringBuilder.Marshal("UnlockAcupointArg{");
		cStringBuilder.Marshal("m_dwHeroID = ");
		cStringBuilder.Marshal(m_dwHeroID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
