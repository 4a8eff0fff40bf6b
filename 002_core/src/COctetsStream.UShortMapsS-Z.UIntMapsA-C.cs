/*
 * Converts sorted dictionaries keyed by UInt16 or UInt32 to and from the stream, with one
 * Marshal/UnMarshal overload pair per value type. Marshal writes the entry count through
 * PushBackCompactUint32, then each key followed by its value, walking the dictionary in ascending
 * key order. UnMarshal empties the target, reads the count through PopFrontCompactUint32, and then
 * reads that many key/value pairs in the same order. Keys and values are handed to the stream's
 * per-type overloads, so the bytes of one entry depend on those overloads. Each method returns the
 * stream itself so calls can be chained. A reader must call the UnMarshal overloads in the same
 * sequence and with the same types that the writer used for Marshal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OBBENOR;

public partial class COctetsStream
{
	/// <summary>
	/// Rebuilds a UInt16-keyed SkillGroupConf map from the stream: a count, then that many
	/// key/value pairs, each key read before its value.
	/// </summary>
	public COctetsStream UnMarshal(SortedDictionary<UInt16, SkillGroupConf> ot)
	{
		// Clearing first means the result holds only what was read. If a read throws partway, the
		// dictionary keeps the entries added before the failure, and its old contents are already
		// gone.
		ot.Clear();
		UInt32 elementSize = 0;
		// The count comes first because it tells the loop how many pairs follow. A count of 0
		// skips the loop and leaves an empty dictionary.
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			// The key is read before the value because Marshal writes them in that order. Swapping
			// the two reads would misalign every field that follows.
			UnMarshal(ref key);
			// Each entry gets its own freshly constructed value, so no two keys share one value
			// object.
			SkillGroupConf value = new SkillGroupConf();
			UnMarshal(value);
			// Add throws ArgumentException if the same key arrives twice in the stream, where the
			// indexer would silently overwrite the earlier entry.
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// Example: the map {3:a, 1:b} is written as count 2, key 1, value b, key 3, value a, because
	/// SortedDictionary enumerates in ascending key order whatever the insertion order was.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, SkillUnlockData> ot)
	{
		// Count is an int and never negative, so the cast to UInt32 keeps its value unchanged.
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, SkillUnlockData> kv in ot)
		{
			// kv.Key is UInt16, so the UInt16 overload is picked at compile time. Its width on the
			// stream must match the UInt16 key that UnMarshal reads back.
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		// Returning the stream allows s.Marshal(a).Marshal(b). Reading that data back needs
		// s.UnMarshal(a).UnMarshal(b), in the same order and with the same types.
		return this;
	}

	/// <summary>
	/// Reverses the SkillUnlockData Marshal above. A round trip gives the same keys, and because
	/// Marshal wrote them in ascending order, Add inserts them in that order too.
	/// </summary>
	public COctetsStream UnMarshal(SortedDictionary<UInt16, SkillUnlockData> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			SkillUnlockData value = new SkillUnlockData();
			// The value is decoded by the SkillUnlockData overload, which consumes exactly that
			// value's bytes, so the next key read starts at the right place.
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// Writes a two-level map. Each outer key is followed by a whole inner dictionary, written by
	/// its own overload with its own count. Example: {1:{5:L}} becomes outer count 1, key 1, then
	/// the inner map's count, key 5 and list L.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, SortedDictionary<UInt16, List<StarBaoBoxInfo>>> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, SortedDictionary<UInt16, List<StarBaoBoxInfo>>> kv in ot)
		{
			Marshal(kv.Key);
			// The value type here is a SortedDictionary, so this call goes to the overload for
			// SortedDictionary<UInt16, List<StarBaoBoxInfo>>, not back into this method.
			Marshal(kv.Value);
		}
		return this;
	}

	/// <summary>
	/// Reads the two-level map in the order its Marshal wrote it: outer count, then for each outer
	/// key the complete inner map.
	/// </summary>
	public COctetsStream UnMarshal(SortedDictionary<UInt16, SortedDictionary<UInt16, List<StarBaoBoxInfo>>> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			// A new inner dictionary is created for each outer key and handed to the matching
			// overload to fill, so the inner maps never share storage.
			SortedDictionary<UInt16, List<StarBaoBoxInfo>> value = new SortedDictionary<UInt16, List<StarBaoBoxInfo>>();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// If the dictionary is modified by other code while this foreach runs, the enumerator throws
	/// InvalidOperationException, and the stream is left holding a partial write.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, SoulBoxStartServerConf> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, SoulBoxStartServerConf> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, SoulBoxStartServerConf> ot)
	{
		// Clear runs before the count is read, so the target is emptied even if the count read
		// itself fails.
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			SoulBoxStartServerConf value = new SoulBoxStartServerConf();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// Keys are written as plain UInt16 values here, while the count goes through the compact
	/// writer. Only the count uses PushBackCompactUint32.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, SublimateCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, SublimateCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, SublimateCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			// Parameterless construction is a requirement: the value type must provide a public
			// parameterless constructor for this line to compile.
			SublimateCfg value = new SublimateCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The SuitCfg map follows the same count-then-pairs layout, so a SuitCfg map can only be read
	/// back by the SuitCfg UnMarshal overload.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, SuitCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, SuitCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, SuitCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			SuitCfg value = new SuitCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The loop writes exactly ot.Count pairs, which is the count written on the line before it, so
	/// the reader's loop runs the same number of times.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, SummonBossCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, SummonBossCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, SummonBossCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		// The loop counter is UInt32, the same type as elementSize, so the comparison needs no
		// conversion and covers the full range of the count.
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			SummonBossCfg value = new SummonBossCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// With an empty map, only the count 0 is written, and the matching UnMarshal returns an empty
	/// dictionary.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, SwordTombConf> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, SwordTombConf> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, SwordTombConf> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			SwordTombConf value = new SwordTombConf();
			UnMarshal(value);
			// An exception from Add or from the SwordTombConf overload stops the loop, and the
			// rest of that entry's bytes are not consumed.
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// Entries go out in ascending key order, so two maps with the same contents give the same byte
	/// sequence regardless of insertion order.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, SystemBuyCostCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, SystemBuyCostCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, SystemBuyCostCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			SystemBuyCostCfg value = new SystemBuyCostCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// Mirrors the other UInt16-keyed Marshal methods, and only the value overload differs.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, SystemFactionConf> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, SystemFactionConf> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, SystemFactionConf> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			SystemFactionConf value = new SystemFactionConf();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The TaskDataInfo values are written by their own overload, which decides their layout. This
	/// method adds only the count and the keys around them.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, TaskDataInfo> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, TaskDataInfo> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, TaskDataInfo> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			TaskDataInfo value = new TaskDataInfo();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The TaskShowData map uses the same layout, and its UnMarshal below must be used to read it
	/// back.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, TaskShowData> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, TaskShowData> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, TaskShowData> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			TaskShowData value = new TaskShowData();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The TaskTableCfg writer and reader share the same key width (UInt16) and pair order.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, TaskTableCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, TaskTableCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, TaskTableCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			TaskTableCfg value = new TaskTableCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The TiLiTableCfg map is written as count, then pairs in ascending key order.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, TiLiTableCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, TiLiTableCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, TiLiTableCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			TiLiTableCfg value = new TiLiTableCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The TimeReceiveCfg map follows the same layout as the maps above.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, TimeReceiveCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, TimeReceiveCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, TimeReceiveCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			TimeReceiveCfg value = new TimeReceiveCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The TowersStarsPrizeCfg map follows the same layout as the maps above.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, TowersStarsPrizeCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, TowersStarsPrizeCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, TowersStarsPrizeCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			TowersStarsPrizeCfg value = new TowersStarsPrizeCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// Both key and value are UInt16 primitives, so each entry is two UInt16 writes through the
	/// same overload.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, UInt16> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, UInt16> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, UInt16> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			// Primitive values are read through the ref overload into a local that starts at 0 and
			// is overwritten by the read, instead of being constructed with new.
			UInt16 value = 0;
			UnMarshal(ref value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// Keys and values have different widths here: each entry is a UInt16 key followed by a UInt32
	/// value.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, UInt32> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, UInt32> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, UInt32> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			// The value must be read as UInt32 to match the writer. Reading it as UInt16 would
			// consume too few bytes and shift every later entry.
			UInt32 value = 0;
			UnMarshal(ref value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The WeaponLevelCfg map uses the UInt16-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, WeaponLevelCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, WeaponLevelCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, WeaponLevelCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			WeaponLevelCfg value = new WeaponLevelCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The WeaponStarRate map uses the UInt16-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, WeaponStarRate> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, WeaponStarRate> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, WeaponStarRate> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			WeaponStarRate value = new WeaponStarRate();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The ZhengBaBossCfg map uses the UInt16-keyed layout. It is the last UInt16-keyed pair before
	/// the UInt32-keyed maps begin.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt16, ZhengBaBossCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt16, ZhengBaBossCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt16, ZhengBaBossCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt16 key = 0;
			UnMarshal(ref key);
			ZhengBaBossCfg value = new ZhengBaBossCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// From here on, keys are UInt32 and go through the UInt32 overload. Bytes written by a
	/// UInt16-keyed method cannot be read by a UInt32-keyed one.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, AiCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, AiCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, AiCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			// The key local's type picks the read overload, so it must stay UInt32 to match the
			// key width written by the Marshal above.
			UInt32 key = 0;
			UnMarshal(ref key);
			AiCfg value = new AiCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The ArenaBonusConf map is count-prefixed with UInt32 keys in ascending order.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, ArenaBonusConf> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, ArenaBonusConf> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, ArenaBonusConf> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			ArenaBonusConf value = new ArenaBonusConf();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The ArenaPurchaseConf map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, ArenaPurchaseConf> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, ArenaPurchaseConf> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, ArenaPurchaseConf> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			ArenaPurchaseConf value = new ArenaPurchaseConf();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The AttributeGrowCfg map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, AttributeGrowCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, AttributeGrowCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, AttributeGrowCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			AttributeGrowCfg value = new AttributeGrowCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The BattleDropInfo map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, BattleDropInfo> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, BattleDropInfo> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, BattleDropInfo> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			BattleDropInfo value = new BattleDropInfo();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The BiaoCheCfg map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, BiaoCheCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, BiaoCheCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, BiaoCheCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			BiaoCheCfg value = new BiaoCheCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The BreakThroughCfg map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, BreakThroughCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, BreakThroughCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, BreakThroughCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			BreakThroughCfg value = new BreakThroughCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The CampWarCfg map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, CampWarCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, CampWarCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, CampWarCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			CampWarCfg value = new CampWarCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The CampWarRankRewardCfg map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, CampWarRankRewardCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, CampWarRankRewardCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, CampWarRankRewardCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			CampWarRankRewardCfg value = new CampWarRankRewardCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The ChampionHero map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, ChampionHero> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, ChampionHero> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, ChampionHero> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			ChampionHero value = new ChampionHero();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The ChampionReward map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, ChampionReward> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, ChampionReward> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, ChampionReward> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			ChampionReward value = new ChampionReward();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The ChampionZone map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, ChampionZone> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, ChampionZone> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, ChampionZone> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			ChampionZone value = new ChampionZone();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The ChargeRankRewardCfg map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, ChargeRankRewardCfg> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, ChargeRankRewardCfg> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, ChargeRankRewardCfg> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			ChargeRankRewardCfg value = new ChargeRankRewardCfg();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// Each ClientHeroList value is written whole by its own overload after its key.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, ClientHeroList> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, ClientHeroList> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	public COctetsStream UnMarshal(SortedDictionary<UInt32, ClientHeroList> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			ClientHeroList value = new ClientHeroList();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

	/// <summary>
	/// The ClientRewards map uses the same UInt32-keyed layout.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<UInt32, ClientRewards> ot)
	{
		PushBackCompactUint32((UInt32)(ot.Count));
		foreach (KeyValuePair<UInt32, ClientRewards> kv in ot)
		{
			Marshal(kv.Key);
			Marshal(kv.Value);
		}
		return this;
	}

	/// <summary>
	/// Reads the ClientRewards map. As with every UnMarshal here, a repeated key throws, and
	/// entries read before the throw stay in the dictionary.
	/// </summary>
	public COctetsStream UnMarshal(SortedDictionary<UInt32, ClientRewards> ot)
	{
		ot.Clear();
		UInt32 elementSize = 0;
		PopFrontCompactUint32(ref elementSize);
		for (UInt32 i = 0;i < elementSize;++i)
		{
			UInt32 key = 0;
			UnMarshal(ref key);
			ClientRewards value = new ClientRewards();
			UnMarshal(value);
			ot.Add(key,value);
		}

		return this;
	} 

};
