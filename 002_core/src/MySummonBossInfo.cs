/*
 * Carries a player's summon-boss counters: byte start and enter counts, two lists of ulong mission
 * IDs, and, for enter and for start, a today count and a remaining buy count. Marshal and
 * UnMarshal walk the eight fields in one fixed order, which is the wire layout, and Clone copies
 * by running that pair through a fresh stream. The constructor creates each list once, and Clear
 * only empties them afterward.
 */
using System.Collections.Generic;
using OBBENOR;




public class MySummonBossInfo : CData
{
	/// <summary>
	/// Stored as a byte, so its range is 0 to 255.
	/// </summary>
	public byte m_btStartSummonBossCount;
	public byte m_btEnterSummonBossCount;
	public List<ulong> m_oStartMission;
	public List<ulong> m_oEnterMission;
	public ushort m_wBuySummonBossEnterCountToday;
	public uint m_dwRemainSummonBossEnterBuyCount;
	public ushort m_wBuySummonBossStartCountToday;
	public uint m_dwRemainSummonBossStartBuyCount;

	public
	MySummonBossInfo()
	{
		m_btStartSummonBossCount = 0;
		m_btEnterSummonBossCount = 0;
		m_oStartMission = new List<ulong>() ;
		m_oEnterMission = new List<ulong>() ;
		m_wBuySummonBossEnterCountToday = 0;
		m_dwRemainSummonBossEnterBuyCount = 0;
		m_wBuySummonBossStartCountToday = 0;
		m_dwRemainSummonBossStartBuyCount = 0;
	}

	public override void
	Clear()
	{
		m_btStartSummonBossCount = 0;
		m_btEnterSummonBossCount = 0;
		// The lists are emptied rather than recreated, so UnMarshal keeps filling the same objects
		// the constructor made.
		m_oStartMission.Clear();
		m_oEnterMission.Clear();
		m_wBuySummonBossEnterCountToday = 0;
		m_dwRemainSummonBossEnterBuyCount = 0;
		m_wBuySummonBossStartCountToday = 0;
		m_dwRemainSummonBossStartBuyCount = 0;
	}

	public override CData
	CreateData()
	{
		return (CData) new MySummonBossInfo();
	}

	public override CData
	Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override IOctetsStream
	Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.Marshal(this.m_btStartSummonBossCount);
		_os_.Marshal(this.m_btEnterSummonBossCount);
		// The counts and lists put start before enter, but the buy fields put the enter pair
		// before the start pair; UnMarshal mirrors this exact sequence.
		_os_.Marshal(this.m_oStartMission);
		_os_.Marshal(this.m_oEnterMission);
		_os_.Marshal(this.m_wBuySummonBossEnterCountToday);
		_os_.Marshal(this.m_dwRemainSummonBossEnterBuyCount);
		_os_.Marshal(this.m_wBuySummonBossStartCountToday);
		_os_.Marshal(this.m_dwRemainSummonBossStartBuyCount);
		return os;
	}

	public override IOctetsStream
	UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.UnMarshal(ref this.m_btStartSummonBossCount);
		_os_.UnMarshal(ref this.m_btEnterSummonBossCount);
		_os_.UnMarshal(this.m_oStartMission);
		_os_.UnMarshal(this.m_oEnterMission);
		_os_.UnMarshal(ref this.m_wBuySummonBossEnterCountToday);
		_os_.UnMarshal(ref this.m_dwRemainSummonBossEnterBuyCount);
		_os_.UnMarshal(ref this.m_wBuySummonBossStartCountToday);
		_os_.UnMarshal(ref this.m_dwRemainSummonBossStartBuyCount);
		return os;
	}

	public override IStringBuilder
	MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sbl_ = (CStringBuilder) sb;
		_sbl_.Marshal("MySummonBossInfo" + "{");
		_sbl_.Marshal("m_btStartSummonBossCount" + " = ");
		// The byte counts are cast to int, so the int overload of Marshal handles them in the text
		// dump.
		_sbl_.Marshal((int) this.m_btStartSummonBossCount);
		_sbl_.Marshal(", " + "m_btEnterSummonBossCount" + " = ");
		_sbl_.Marshal((int) this.m_btEnterSummonBossCount);
		_sbl_.Marshal(", " + "m_oStartMission" + " = ");
		_sbl_.Marshal(this.m_oStartMission);
		_sbl_.Marshal(", " + "m_oEnterMission" + " = ");
		_sbl_.Marshal(this.m_oEnterMission);
		_sbl_.Marshal(", " + "m_wBuySummonBossEnterCountToday" + " = ");
		_sbl_.Marshal(this.m_wBuySummonBossEnterCountToday);
		_sbl_.Marshal(", " + "m_dwRemainSummonBossEnterBuyCount" + " = ");
		_sbl_.Marshal(this.m_dwRemainSummonBossEnterBuyCount);
		_sbl_.Marshal(", " + "m_wBuySummonBossStartCountToday" + " = ");
		_sbl_.Marshal(this.m_wBuySummonBossStartCountToday);
		_sbl_.Marshal(", " + "m_dwRemainSummonBossStartBuyCount" + " = ");
		_sbl_.Marshal(this.m_dwRemainSummonBossStartBuyCount);
		_sbl_.Marshal("}");
		return sb;
	}
}
