/*
 * Holds one boss's state as a flat record of IDs, flags, HP values and counters, and moves it
 * through a COctetsStream in a fixed field order. The stream carries no field names, so Marshal
 * and UnMarshal must list the same fields in the same order with the same types; changing one side
 * alone shifts every later value. Clone writes this object into a fresh stream and reads it back
 * into a new instance from CreateData, so a copy holds exactly what the encoding keeps. The
 * constructor and Clear set the same zero values.
 */
using OBBENOR;

public class ClientBossInfo : CData
{
	public uint m_dwBossID;
	public bool m_bIsBomb;
	/// <summary>
	/// Both HP values are unsigned 64-bit, so neither can go below 0; nothing in this class ties
	/// m_qwHP to m_qwMaxHP.
	/// </summary>
	public ulong m_qwMaxHP;
	public ulong m_qwHP;
	public bool m_bIsDead;
	/// <summary>
	/// A byte, so the count ranges from 0 to 255.
	/// </summary>
	public byte m_btFightingAccountCount;
	public bool m_bRewardTaken;
	public uint m_dwKilledHeroCount;
	public bool m_bIsActive;
	public uint m_dwFirstKilledFinalBossID;

	public ClientBossInfo()
	{
		m_dwBossID = 0;
		m_bIsBomb = false;
		m_qwMaxHP = 0;
		m_qwHP = 0;
		m_bIsDead = false;
		m_btFightingAccountCount = 0;
		m_bRewardTaken = false;
		m_dwKilledHeroCount = 0;
		m_bIsActive = false;
		m_dwFirstKilledFinalBossID = 0;
	}

	public override void Clear()
	{
		m_dwBossID = 0;
		m_bIsBomb = false;
		m_qwMaxHP = 0;
		m_qwHP = 0;
		m_bIsDead = false;
		m_btFightingAccountCount = 0;
		m_bRewardTaken = false;
		m_dwKilledHeroCount = 0;
		m_bIsActive = false;
		m_dwFirstKilledFinalBossID = 0;
	}

	public override CData CreateData()
	{
		return new ClientBossInfo();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}

	/// <summary>
	/// Writes the ten fields back to back; this order is the encoded layout that UnMarshal reads in
	/// the same sequence.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.Marshal(m_dwBossID);
		s.Marshal(m_bIsBomb);
		s.Marshal(m_qwMaxHP);
		s.Marshal(m_qwHP);
		s.Marshal(m_bIsDead);
		s.Marshal(m_btFightingAccountCount);
		s.Marshal(m_bRewardTaken);
		s.Marshal(m_dwKilledHeroCount);
		s.Marshal(m_bIsActive);
		s.Marshal(m_dwFirstKilledFinalBossID);
		return os;
	}

	/// <summary>
	/// Fills this object's fields by ref, so a read into an object made by CreateData overwrites
	/// every default set there.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.UnMarshal(ref m_dwBossID);
		s.UnMarshal(ref m_bIsBomb);
		s.UnMarshal(ref m_qwMaxHP);
		s.UnMarshal(ref m_qwHP);
		s.UnMarshal(ref m_bIsDead);
		s.UnMarshal(ref m_btFightingAccountCount);
		s.UnMarshal(ref m_bRewardTaken);
		s.UnMarshal(ref m_dwKilledHeroCount);
		s.UnMarshal(ref m_bIsActive);
		s.UnMarshal(ref m_dwFirstKilledFinalBossID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("ClientBossInfo{");
		s.Marshal("m_dwBossID = ");
		s.Marshal(m_dwBossID);
		s.Marshal(", ");
		s.Marshal("m_bIsBomb = ");
		s.Marshal(m_bIsBomb);
		s.Marshal(", ");
		s.Marshal("m_qwMaxHP = ");
		s.Marshal(m_qwMaxHP);
		s.Marshal(", ");
		s.Marshal("m_qwHP = ");
		s.Marshal(m_qwHP);
		s.Marshal(", ");
		s.Marshal("m_bIsDead = ");
		s.Marshal(m_bIsDead);
		s.Marshal(", ");
		s.Marshal("m_btFightingAccountCount = ");
		// The byte is cast to int so it goes through the integer overload; the value, 0 to 255, is
		// unchanged.
		s.Marshal((int)m_btFightingAccountCount);
		s.Marshal(", ");
		s.Marshal("m_bRewardTaken = ");
		s.Marshal(m_bRewardTaken);
		s.Marshal(", ");
		s.Marshal("m_dwKilledHeroCount = ");
		s.Marshal(m_dwKilledHeroCount);
		s.Marshal(", ");
		s.Marshal("m_bIsActive = ");
		s.Marshal(m_bIsActive);
		s.Marshal(", ");
		s.Marshal("m_dwFirstKilledFinalBossID = ");
		s.Marshal(m_dwFirstKilledFinalBossID);
		s.Marshal("}");
		return sb;
	}
}
