/*
 * Holds one camp configuration record with an ID, a daily free revive count, a cost table for
 * bought revives, camp war settings, win and lose drop IDs, several buff IDs and two gap limits.
 * The constructor and Clear both set every number to zero and leave the cost table empty. Marshal
 * and UnMarshal walk the thirteen fields in declared order. Clone round-trips through a new
 * COctetsStream, so it depends on both lists of calls staying aligned.
 */
using System.Collections.Generic;
using OBBENOR;

public class GlobalCampCfg : CData
{
	public uint m_dwID;
	public uint m_dwDailyFreeReviveTimes;
	/// <summary>
	/// A SortedDictionary enumerates its entries by ascending key and rejects a duplicate key on
	/// Add, so each key maps to exactly one cost.
	/// </summary>
	public SortedDictionary<uint, uint> m_oBuyReviveCost;

	public uint m_dwCampWarAccountCount;
	public uint m_dwCampWarLastTime;
	public uint m_dwWinDropID;
	public uint m_dwLoseDropID;
	public uint m_dwInnBuffID;
	public uint m_dwArsenalBuffID;

	/// <summary>
	/// This is the only ushort in the record (0 to 65535), while the neighbouring limits are uint.
	/// Marshal and UnMarshal choose their overload by this type, so changing the type changes which
	/// overload both calls use.
	/// </summary>
	public ushort m_wMaxCampGap;
	public uint m_dwMaxScoreGap;
	public uint m_dwBalanceBuffID;
	public uint m_dwOccupyPostBuffID;

	public GlobalCampCfg()
	{
		m_dwID = 0;
		m_dwDailyFreeReviveTimes = 0;
		m_oBuyReviveCost = new SortedDictionary<uint, uint>();
		m_dwCampWarAccountCount = 0;
		m_dwCampWarLastTime = 0;
		m_dwWinDropID = 0;
		m_dwLoseDropID = 0;
		m_dwInnBuffID = 0;
		m_dwArsenalBuffID = 0;
		m_wMaxCampGap = 0;
		m_dwMaxScoreGap = 0;
		m_dwBalanceBuffID = 0;
		m_dwOccupyPostBuffID = 0;
	}

	public override void Clear()
	{
		m_dwID = 0;
		m_dwDailyFreeReviveTimes = 0;
		// Clears the existing dictionary instead of allocating a new one, so any outside reference
		// to m_oBuyReviveCost sees it emptied as well.
		m_oBuyReviveCost.Clear();
		m_dwCampWarAccountCount = 0;
		m_dwCampWarLastTime = 0;
		m_dwWinDropID = 0;
		m_dwLoseDropID = 0;
		m_dwInnBuffID = 0;
		m_dwArsenalBuffID = 0;
		m_wMaxCampGap = 0;
		m_dwMaxScoreGap = 0;
		m_dwBalanceBuffID = 0;
		m_dwOccupyPostBuffID = 0;
	}

	public override CData CreateData()
	{
		return new GlobalCampCfg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData retV = CreateData();
		os.Marshal(this);
		os.UnMarshal(retV);

		return retV;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.Marshal(m_dwID);
		xos.Marshal(m_dwDailyFreeReviveTimes);
		xos.Marshal(m_oBuyReviveCost);
		xos.Marshal(m_dwCampWarAccountCount);
		xos.Marshal(m_dwCampWarLastTime);
		xos.Marshal(m_dwWinDropID);
		xos.Marshal(m_dwLoseDropID);
		xos.Marshal(m_dwInnBuffID);
		xos.Marshal(m_dwArsenalBuffID);
		xos.Marshal(m_wMaxCampGap);
		xos.Marshal(m_dwMaxScoreGap);
		xos.Marshal(m_dwBalanceBuffID);
		xos.Marshal(m_dwOccupyPostBuffID);
		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.UnMarshal(ref m_dwID);
		xos.UnMarshal(ref m_dwDailyFreeReviveTimes);
		// The dictionary is passed without ref, so the field still refers to the same
		// SortedDictionary after the call.
		xos.UnMarshal(m_oBuyReviveCost);
		xos.UnMarshal(ref m_dwCampWarAccountCount);
		xos.UnMarshal(ref m_dwCampWarLastTime);
		xos.UnMarshal(ref m_dwWinDropID);
		xos.UnMarshal(ref m_dwLoseDropID);
		xos.UnMarshal(ref m_dwInnBuffID);
		xos.UnMarshal(ref m_dwArsenalBuffID);
		xos.UnMarshal(ref m_wMaxCampGap);
		xos.UnMarshal(ref m_dwMaxScoreGap);
		xos.UnMarshal(ref m_dwBalanceBuffID);
		xos.UnMarshal(ref m_dwOccupyPostBuffID);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder xos = (CStringBuilder)sb;
		xos.Marshal("GlobalCampCfg{");
		xos.Marshal("m_dwID = ");
		xos.Marshal(m_dwID);
		xos.Marshal(", m_dwDailyFreeReviveTimes = ");
		xos.Marshal(m_dwDailyFreeReviveTimes);
		xos.Marshal(", m_oBuyReviveCost = ");
		xos.Marshal(m_oBuyReviveCost);
		xos.Marshal(", m_dwCampWarAccountCount = ");
		xos.Marshal(m_dwCampWarAccountCount);
		xos.Marshal(", m_dwCampWarLastTime = ");
		xos.Marshal(m_dwCampWarLastTime);
		xos.Marshal(", m_dwWinDropID = ");
		xos.Marshal(m_dwWinDropID);
		xos.Marshal(", m_dwLoseDropID = ");
		xos.Marshal(m_dwLoseDropID);
		xos.Marshal(", m_dwInnBuffID = ");
		xos.Marshal(m_dwInnBuffID);
		xos.Marshal(", m_dwArsenalBuffID = ");
		xos.Marshal(m_dwArsenalBuffID);
		xos.Marshal(", m_wMaxCampGap = ");
		xos.Marshal(m_wMaxCampGap);
		xos.Marshal(", m_dwMaxScoreGap = ");
		xos.Marshal(m_dwMaxScoreGap);
		xos.Marshal(", m_dwBalanceBuffID = ");
		xos.Marshal(m_dwBalanceBuffID);
		xos.Marshal(", m_dwOccupyPostBuffID = ");
		xos.Marshal(m_dwOccupyPostBuffID);
		xos.Marshal("}");

		return sb;
	}
}
