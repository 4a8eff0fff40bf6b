/*
 * Writes sorted dictionaries with ushort or uint keys into this builder as text, with one overload
 * for each key and value type pair. Every overload emits the same layout: "[", then the entry
 * count through the int overload of Marshal, then "](", then each entry as "{key,value}" with a
 * comma between entries. Keys always go through ToString. Values go to the Marshal overload
 * matching their static type, except in seven uint-keyed maps near the end, where they go through
 * ToString. Each call appends to this same builder and returns it, so chained calls write their
 * output in call order.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public partial class CStringBuilder : IStringBuilder
{
	/// <summary>
	/// Appends a map of SublimateCfg values. Every overload below repeats these steps line for
	/// line, so a format change has to be made in each of them.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, SublimateCfg> data)
	{
		
		// "[" is appended before Count is read, so a null map throws NullReferenceException on the
		// next line and leaves that "[" in the builder.
		Marshal("[");
		// Count is an int, so the int overload writes it. For an empty map the method stops right
		// after "](" and writes no entries.
		Marshal(data.Count);
		Marshal("](");
		// idx is only a first-entry flag. It never exceeds data.Count, so it cannot overflow.
		int idx = 0;
		// SortedDictionary enumerates in ascending key order, so equal contents always produce the
		// same text, whatever order they were inserted in. Keys cannot repeat.
		foreach (KeyValuePair<ushort, SublimateCfg> kv in data)
		{
			// The separator goes before every entry except the first, so there is no trailing
			// comma. Three entries give {a},{b},{c}.
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			// Keys are unsigned, so ToString gives plain digits with no sign. For example, key 12
			// becomes "12".
			Marshal(kv.Key.ToString());
			Marshal(",");
			// Overload resolution on the static type SublimateCfg picks the value's writer. Its
			// text lands between the key's comma and "}" and is not escaped here.
			Marshal(kv.Value);
			Marshal("}");
		}
		// Returning the same instance lets callers chain further Marshal calls.
		return this;
	}
	/// <summary>
	/// Same layout for SuitCfg values. For a map {2: a, 5: b} the appends are "[", count 2, "](",
	/// "{", "2", ",", a, "}", ",", "{", "5", ",", b, "}".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, SuitCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, SuitCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The overload is chosen by the declared type, so an instance of a derived type stored here is
	/// still written through the SummonBossCfg overload.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, SummonBossCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, SummonBossCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Entries come out in ascending ushort key order. Keys added as 9, 1, 4 print as 1, 4, 9.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, SwordTombConf> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, SwordTombConf> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// A single-entry map prints one group with no separating comma, since idx is still 0 when that
	/// entry is checked.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, SystemBuyCostCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, SystemBuyCostCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Key 0 and key 65535, the ushort maximum, print as bare digits, "0" and "65535".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, SystemFactionConf> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, SystemFactionConf> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// idx is local, so maps marshalled one after another each start without a leading comma.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, TaskDataInfo> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, TaskDataInfo> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Entries are appended one call at a time. If a value's overload throws, the groups written
	/// before it stay in the builder.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, TaskShowData> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, TaskShowData> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	public CStringBuilder Marshal(SortedDictionary<ushort, TaskTableCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, TaskTableCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			// idx is incremented before the entry is written, so from the second iteration on, the
			// check above sees a non-zero value.
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The outer layout carries no type tag, so this map's output differs from other ushort-keyed
	/// maps only through its values' text.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, TiLiTableCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, TiLiTableCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The loop walks the live enumerator, so changing data during the loop makes SortedDictionary
	/// throw InvalidOperationException.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, TimeReceiveCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, TimeReceiveCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Key and value are separated by the same comma that separates entries. The braces are what
	/// keep one entry apart from the next.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, TowersStarsPrizeCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, TowersStarsPrizeCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Both key and value are ushort here. The key is turned into text by ToString, but the value
	/// goes through whichever numeric Marshal overload the compiler picks for ushort.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, ushort> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, ushort> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Keys are ushort and values are uint, up to 4294967295. Each value goes to the Marshal
	/// overload the compiler selects for uint.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, uint> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, uint> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// For an empty map only three appends happen: "[", the count 0, and "](".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, WeaponLevelCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, WeaponLevelCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	public CStringBuilder Marshal(SortedDictionary<ushort, WeaponStarRate> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, WeaponStarRate> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// A map of n entries yields n groups and n − 1 separating commas. With 4 entries there are 3
	/// separating commas.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ushort, ZhengBaBossCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<ushort, ZhengBaBossCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Keys are uint from here on. uint.ToString yields up to ten digits, for example 4294967295.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, AiCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, AiCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Parameterless integer ToString uses the general format, so key 1000 prints as "1000" with no
	/// digit grouping.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, ArenaBonusConf> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, ArenaBonusConf> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Key order is numeric, not textual: keys 10 and 9 print as 9, then 10.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, ArenaPurchaseConf> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, ArenaPurchaseConf> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Each entry takes five appends: "{", the key, ",", the value, "}". Every entry after the
	/// first also gets one "," before it.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, AttributeGrowCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, AttributeGrowCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// For n of at least one, the total is 3 header appends plus 5n + (n − 1) entry appends. With n
	/// = 3 that is 3 + 15 + 2 = 20 calls.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, BattleDropInfo> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, BattleDropInfo> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	public CStringBuilder Marshal(SortedDictionary<uint, BiaoCheCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, BiaoCheCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Marshal(a).Marshal(b) writes both maps back to back with nothing between them, because no
	/// trailing separator is written.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, BreakThroughCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, BreakThroughCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	public CStringBuilder Marshal(SortedDictionary<uint, CampWarCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, CampWarCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	public CStringBuilder Marshal(SortedDictionary<uint, CampWarRankRewardCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, CampWarRankRewardCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// A value type without a matching Marshal overload makes a call like this fail to compile,
	/// unless some other overload accepts it.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, ChampionHero> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, ChampionHero> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Order comes from the map's comparer. A SortedDictionary built with a custom comparer prints
	/// in that comparer's order.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, ChampionReward> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, ChampionReward> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Trace for one entry with key 7, whose value overload writes V: the appends are "{", "7",
	/// ",", V, "}", giving {7,V}.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, ChampionZone> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, ChampionZone> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The header is written before any entry, so a map that fails partway through has already
	/// written its count.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, ChargeRankRewardCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, ChargeRankRewardCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// idx is only compared to zero. Its final value equals the number of entries written.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, ClientHeroList> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, ClientHeroList> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	public CStringBuilder Marshal(SortedDictionary<uint, ClientRewards> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, ClientRewards> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// SortedDictionary types with different value types are unrelated, so this overload and the
	/// CollateralsDataCfg one below never compete.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, CollateralsCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, CollateralsCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Between consecutive groups the separating comma falls between "}" and "{", giving ...},{...
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, CollateralsDataCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, CollateralsDataCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// No entry is filtered out. Every key is written, whatever its value holds.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, CrazyOpenBoxCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, CrazyOpenBoxCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// 0 is a legal uint key and, if present, prints first as "0".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, CrazyOpenBoxDailyRankRewardCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, CrazyOpenBoxDailyRankRewardCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// No length limit is applied here. The output grows with the entry count and with each value's
	/// text.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, CrazyOpenBoxData> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, CrazyOpenBoxData> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// A SortedDictionary count is never negative, so the header always receives a non-negative
	/// int.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, CrazyOpenBoxGlobalRewardCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, CrazyOpenBoxGlobalRewardCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	public CStringBuilder Marshal(SortedDictionary<uint, CrazyOpenBoxTimeCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, CrazyOpenBoxTimeCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// For keys 5 and 6, the second iteration finds idx equal to 1 and writes "," before "{", "6".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, DPSUnitInfo> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, DPSUnitInfo> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// This overload and the DailyPayRewardData one below share the header and grouping, so only
	/// the value text differs between them.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, DailyPayRewardCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, DailyPayRewardCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// data is only read here, never changed.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, DailyPayRewardData> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, DailyPayRewardData> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Keys up to uint.MaxValue are written in full. For example, 3000000000 prints as ten digits.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, DianJinCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, DianJinCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	public CStringBuilder Marshal(SortedDictionary<uint, DianJinLevel> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, DianJinLevel> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// This is the first of the seven maps whose values are written with ToString rather than a
	/// Marshal overload. The value text is whatever that type's ToString returns.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, EAttribute> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, EAttribute> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			// The value is turned into a string first and then appended through the string
			// overload of Marshal.
			Marshal(kv.Value.ToString());
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The EEliteMatchType text goes out unchanged. Nothing here escapes commas or braces inside
	/// it.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, EEliteMatchType> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, EEliteMatchType> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value.ToString());
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Key and value both pass through ToString, so each entry is "{", two strings joined by ",",
	/// and "}".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, EGuildConstructType> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, EGuildConstructType> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value.ToString());
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// If ToString throws for a value, the method stops and keeps the groups already written before
	/// it.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, EHeroStatus> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, EHeroStatus> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value.ToString());
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Order follows keys, not values. Two keys with equal values both appear, each under its own
	/// key.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, EMapType> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, EMapType> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value.ToString());
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The map is walked once, from smallest key to largest, with no lookups by key.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, EOpenFeature> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, EOpenFeature> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value.ToString());
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Last of the maps that use ToString on values. The next overload goes back to passing the
	/// value to Marshal.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, EUnitType> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, EUnitType> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value.ToString());
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// EliteMatchCfg is a different value type from EEliteMatchType above, so its values go to
	/// their own Marshal overload instead of ToString.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint, EliteMatchCfg> data)
	{
		
		Marshal("[");
		Marshal(data.Count);
		Marshal("](");
		int idx = 0;
		foreach (KeyValuePair<uint, EliteMatchCfg> kv in data)
		{
			if (idx != 0)
			{
				Marshal(",");
			}
			idx++;
			Marshal("{");
			Marshal(kv.Key.ToString());
			Marshal(",");
			Marshal(kv.Value);
			Marshal("}");
		}
		return this;
	}
}
