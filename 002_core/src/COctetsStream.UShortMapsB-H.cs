/*
 * Writes and reads sorted dictionaries keyed by ushort to and from the octet stream, one overload
 * per value type. Every Marshal overload pushes the entry count with PushBackCompactUint32, then
 * each key followed by its value in the dictionary's ascending key order, using the element
 * overloads for ushort and for the value type. Every UnMarshal overload reverses this: it empties
 * the caller's dictionary, pops the count with PopFrontCompactUint32, and reads that many
 * key-then-value pairs. A map must be read back with the overload for the same value type that
 * wrote it, at the same point in the stream. All overloads return this, so calls for several
 * fields can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

public partial class COctetsStream : IOctetsStream
{
	/// <summary>
	/// Fills the dictionary the caller passes in instead of returning a new one, so the caller
	/// keeps ownership of ot and any other references to it see the decoded entries.
	/// </summary>
	public COctetsStream UnMarshal(SortedDictionary<ushort, BattleFieldHeroReviveCfg> ot)
	{
		// Clearing first makes the result hold exactly the decoded entries; otherwise a key left
		// over from earlier contents would make Add throw partway through the read.
		ot.Clear();
		uint ulSize = 0;
		// The count comes before any entry; when it is 0 the loop body never runs and ot stays
		// empty after consuming only the count.
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			// A fresh value is constructed on each pass, so the object filled for one entry is
			// never reused for the next.
			BattleFieldHeroReviveCfg val = new BattleFieldHeroReviveCfg();
			// The key is read before the value, the same order Marshal writes them; swapping these
			// two calls would misread every pair after the count.
			UnMarshal(ref key1);
			UnMarshal(val);
			// Add throws if a key repeats within the stream, leaving ot with the entries read so
			// far and the stream already past that pair's value.
			ot.Add(key1, val);
		}
		return this;
	}

	/// <summary>
	/// Output is fixed for equal contents because SortedDictionary enumerates in ascending key
	/// order; for example {7: b, 3: a} is written as count 2, then 3, a, 7, b.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<ushort, CampaignChapter> ot)
	{
		// Count is an int that is never negative, so the cast to uint keeps its value; it goes
		// first so the reader knows how many pairs follow.
		PushBackCompactUint32((uint)ot.Count);
		// The number of pairs written by this loop must equal the count just pushed, so ot must
		// not change between these two steps.
		foreach (KeyValuePair<ushort, CampaignChapter> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	/// <summary>
	/// Reads back the layout written by the CampaignChapter writer above: one count, then that many
	/// key and value pairs.
	/// </summary>
	public COctetsStream UnMarshal(SortedDictionary<ushort, CampaignChapter> ot)
	{
		ot.Clear();
		uint ulSize = 0;

		// ulSize is passed by reference and holds the decoded count once the call returns; the
		// loop bound is taken from it.
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			CampaignChapter val = new CampaignChapter();
			UnMarshal(ref key1);
			UnMarshal(val);
			// Insertion order on the wire does not matter: with keys 5 then 1 in the stream, ot
			// still enumerates 1 before 5 because SortedDictionary sorts on insert.
			ot.Add(key1, val);
		}
		return this;
	}

	/// <summary>
	/// Writes CampaignMissionStatus maps in the layout the next overload reads back.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<ushort, CampaignMissionStatus> ot)
	{
		// An empty map writes only the count 0; the matching reader then clears its target and
		// adds nothing.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, CampaignMissionStatus> i in ot)
		{
			Marshal(i.Key);
			// i.Value has static type CampaignMissionStatus, so this call binds to that type's
			// element overload rather than to a map overload.
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, CampaignMissionStatus> ot)
	{
		// Any entries already in ot are dropped before reading, even when the stream holds no
		// entries at all.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			CampaignMissionStatus val = new CampaignMissionStatus();
			UnMarshal(ref key1);
			UnMarshal(val);
			// Each completed pair is added immediately, so after an exception in a later element
			// read the dictionary holds only the earlier pairs.
			ot.Add(key1, val);
		}
		return this;
	}

	/// <summary>
	/// CellData writer; the pair layout matches the CellData reader that follows.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<ushort, CellData> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, CellData> i in ot)
		{
			Marshal(i.Key);
			// Key and value are written back to back with nothing between them, so the reader
			// relies on the element overloads consuming exactly what they wrote.
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, CellData> ot)
	{
		// Clear must precede the read loop; moving it after would discard the entries just
		// decoded.
		ot.Clear();
		uint ulSize = 0;

		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			CellData val = new CellData();
			UnMarshal(ref key1);
			UnMarshal(val);
			// With count 3 on the wire, three ushort keys and three CellData values are consumed,
			// alternating key then value.
			ot.Add(key1, val);
		}
		return this;
	}

	/// <summary>
	/// Returning this lets a caller chain writes, as in s.Marshal(a).Marshal(b), which writes a's
	/// whole map before b's.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<ushort, ClientBossInfo> ot)
	{
		// ClientBossInfo maps start with their entry count, just like every other map in this
		// file.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, ClientBossInfo> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, ClientBossInfo> ot)
	{
		// Reader for maps written by the ClientBossInfo writer above.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			ClientBossInfo val = new ClientBossInfo();
			// key1 starts at 0 and is overwritten by the read; the placeholder is never stored
			// unless the read leaves it unchanged.
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, CurChapterInfo> ot)
	{
		// A CurChapterInfo map with keys 2 and 9 writes count 2, then 2, its value, 9, its value.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, CurChapterInfo> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	/// <summary>
	/// Reads CurChapterInfo pairs into ot, which ends sorted by key regardless of arrival order.
	/// </summary>
	public COctetsStream UnMarshal(SortedDictionary<ushort, CurChapterInfo> ot)
	{
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			CurChapterInfo val = new CurChapterInfo();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, DailyTaskActivityConf> ot)
	{
		// DailyTaskActivityConf writer; values follow their keys directly.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, DailyTaskActivityConf> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, DailyTaskActivityConf> ot)
	{
		// Reader for DailyTaskActivityConf maps; ulSize bounds the number of pairs consumed.
		ot.Clear();
		uint ulSize = 0;

		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			DailyTaskActivityConf val = new DailyTaskActivityConf();
			UnMarshal(ref key1);
			UnMarshal(val);
			// The decoded key decides where the entry lands; a key seen earlier in the same map
			// stops the read with an exception from Add.
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, DayReceiveConf> ot)
	{
		// DayReceiveConf maps use the same count-then-pairs layout.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, DayReceiveConf> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, DayReceiveConf> ot)
	{
		// Start of the DayReceiveConf reader: empty, read count, loop.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			DayReceiveConf val = new DayReceiveConf();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, DivisionRewardCfg> ot)
	{
		// DivisionRewardCfg writer; the count written here tells the reader how many pairs to
		// consume.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, DivisionRewardCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, DivisionRewardCfg> ot)
	{
		// Reads DivisionRewardCfg pairs written by the overload above.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			DivisionRewardCfg val = new DivisionRewardCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, DoubleDropConf> ot)
	{
		// DoubleDropConf writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, DoubleDropConf> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, DoubleDropConf> ot)
	{
		// DoubleDropConf reader; the stream must be positioned at the count pushed by the writer.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			DoubleDropConf val = new DoubleDropConf();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, DropAbstractConf> ot)
	{
		// DropAbstractConf writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, DropAbstractConf> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, DropAbstractConf> ot)
	{
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			// A new DropAbstractConf is created here and filled by the read below; the type must
			// therefore have a parameterless constructor.
			DropAbstractConf val = new DropAbstractConf();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, DropConf> ot)
	{
		// DropConf writer; the same layout as DropAbstractConf maps, so which reader is chosen
		// decides how the value bytes are interpreted.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, DropConf> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, DropConf> ot)
	{
		// DropConf reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			DropConf val = new DropConf();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, EliteBuff> ot)
	{
		// EliteBuff writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, EliteBuff> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, EliteBuff> ot)
	{
		// EliteBuff reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			EliteBuff val = new EliteBuff();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, EliteMatchDivisionCfg> ot)
	{
		// EliteMatchDivisionCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, EliteMatchDivisionCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, EliteMatchDivisionCfg> ot)
	{
		// EliteMatchDivisionCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			EliteMatchDivisionCfg val = new EliteMatchDivisionCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, EliteTitleCfg> ot)
	{
		// EliteTitleCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, EliteTitleCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, EliteTitleCfg> ot)
	{
		// EliteTitleCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			EliteTitleCfg val = new EliteTitleCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, EquipGrowCfg> ot)
	{
		// EquipGrowCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, EquipGrowCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, EquipGrowCfg> ot)
	{
		// EquipGrowCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			EquipGrowCfg val = new EquipGrowCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, EquipLevelCfg> ot)
	{
		// EquipLevelCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, EquipLevelCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, EquipLevelCfg> ot)
	{
		// EquipLevelCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			EquipLevelCfg val = new EquipLevelCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<ushort, ExclusiveEquipAttrCfg> ot)
	{
		// ExclusiveEquipAttrCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, ExclusiveEquipAttrCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, ExclusiveEquipAttrCfg> ot)
	{
		// ExclusiveEquipAttrCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			ExclusiveEquipAttrCfg val = new ExclusiveEquipAttrCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, ExclusiveEquipCfg> ot)
	{
		// ExclusiveEquipCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, ExclusiveEquipCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, ExclusiveEquipCfg> ot)
	{
		// ExclusiveEquipCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			ExclusiveEquipCfg val = new ExclusiveEquipCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, ExclusiveEquipCost> ot)
	{
		// ExclusiveEquipCost writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, ExclusiveEquipCost> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, ExclusiveEquipCost> ot)
	{
		// ExclusiveEquipCost reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			ExclusiveEquipCost val = new ExclusiveEquipCost();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, ExclusiveEquipData> ot)
	{
		// ExclusiveEquipData writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, ExclusiveEquipData> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, ExclusiveEquipData> ot)
	{
		// ExclusiveEquipData reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			ExclusiveEquipData val = new ExclusiveEquipData();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, ExclusiveKungfuCfg> ot)
	{
		// ExclusiveKungfuCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, ExclusiveKungfuCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, ExclusiveKungfuCfg> ot)
	{
		// ExclusiveKungfuCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			ExclusiveKungfuCfg val = new ExclusiveKungfuCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, ExclusiveKungfuData> ot)
	{
		// ExclusiveKungfuData writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, ExclusiveKungfuData> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, ExclusiveKungfuData> ot)
	{
		// ExclusiveKungfuData reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			ExclusiveKungfuData val = new ExclusiveKungfuData();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, FactionConf> ot)
	{
		// FactionConf writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, FactionConf> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, FactionConf> ot)
	{
		// FactionConf reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			FactionConf val = new FactionConf();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, FestivalDropCfg> ot)
	{
		// FestivalDropCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, FestivalDropCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, FestivalDropCfg> ot)
	{
		// FestivalDropCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			FestivalDropCfg val = new FestivalDropCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, FestivalPackageCfg> ot)
	{
		// FestivalPackageCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, FestivalPackageCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, FestivalPackageCfg> ot)
	{
		// FestivalPackageCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			FestivalPackageCfg val = new FestivalPackageCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, FriendshipLevelCfg> ot)
	{
		// FriendshipLevelCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, FriendshipLevelCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, FriendshipLevelCfg> ot)
	{
		// FriendshipLevelCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			FriendshipLevelCfg val = new FriendshipLevelCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, FundPrizeCfg> ot)
	{
		// FundPrizeCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, FundPrizeCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, FundPrizeCfg> ot)
	{
		// FundPrizeCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			FundPrizeCfg val = new FundPrizeCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, GlobalCfg> ot)
	{
		// GlobalCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, GlobalCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, GlobalCfg> ot)
	{
		// GlobalCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			GlobalCfg val = new GlobalCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, GuildBossHeroReviveCfg> ot)
	{
		// GuildBossHeroReviveCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, GuildBossHeroReviveCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, GuildBossHeroReviveCfg> ot)
	{
		// GuildBossHeroReviveCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			GuildBossHeroReviveCfg val = new GuildBossHeroReviveCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, GuildLevelConfig> ot)
	{
		// GuildLevelConfig writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, GuildLevelConfig> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, GuildLevelConfig> ot)
	{
		// GuildLevelConfig reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			GuildLevelConfig val = new GuildLevelConfig();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, GuildWarHeroReviveCfg> ot)
	{
		// GuildWarHeroReviveCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, GuildWarHeroReviveCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, GuildWarHeroReviveCfg> ot)
	{
		// GuildWarHeroReviveCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			GuildWarHeroReviveCfg val = new GuildWarHeroReviveCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, HeroChainConf> ot)
	{
		// HeroChainConf writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, HeroChainConf> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, HeroChainConf> ot)
	{
		// HeroChainConf reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			HeroChainConf val = new HeroChainConf();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, HeroEquipCfg> ot)
	{
		// HeroEquipCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, HeroEquipCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, HeroEquipCfg> ot)
	{
		// HeroEquipCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			HeroEquipCfg val = new HeroEquipCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	public COctetsStream Marshal(SortedDictionary<ushort, HeroEvolutionCfg> ot)
	{
		// HeroEvolutionCfg writer.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, HeroEvolutionCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<ushort, HeroEvolutionCfg> ot)
	{
		// HeroEvolutionCfg reader.
		ot.Clear();
		uint ulSize = 0;
		PopFrontCompactUint32(ref ulSize);
		for (uint i = 0; i < ulSize; i++)
		{
			ushort key1 = 0;
			HeroEvolutionCfg val = new HeroEvolutionCfg();
			UnMarshal(ref key1);
			UnMarshal(val);
			ot.Add(key1, val);
		}
		return this;
	}

	/// <summary>
	/// Writes HeroGrowCfg maps with the same count-then-pairs layout as every writer above.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<ushort, HeroGrowCfg> ot)
	{
		// For a one-entry map {4: v} this writes count 1, then key 4, then v.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<ushort, HeroGrowCfg> i in ot)
		{
			Marshal(i.Key);
			Marshal(i.Value);
		}
		return this;
	}
}
