/*
 * Renders uint-keyed sorted dictionaries as text, with one Marshal overload per value type, so the
 * compiler picks the overload from the dictionary's static type. Each overload passes on "[", the
 * entry count and "](". It then writes every entry as "{key,value}" with commas between entries.
 * Keys go out as decimal text through the string overload, and each value goes to whichever
 * Marshal overload matches its type, so the text inside the braces depends on those overloads.
 * Every overload returns this, so calls can be chained on the same builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

public partial class CStringBuilder: IStringBuilder
{
	/// <summary>
	/// For keys 3 and 7 the calls are: "[", the count 2 through the int overload, "](", then "{",
	/// "3", ",", the first value, "}", ",", "{", "7", ",", the second value, "}". A null dictionary
	/// throws a NullReferenceException at ot.Count, after "[" has already been handed to the string
	/// overload. An empty dictionary stops right after "](" and writes no entries.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , EquipCfg > ot) {
		Marshal("[");
		// The count is read before the loop. If the dictionary changes during the loop,
		// SortedDictionary's enumerator throws InvalidOperationException, so the count and the
		// written entries cannot silently disagree.
		Marshal(ot.Count);
		Marshal("](");
		// i only flags whether an entry has been written yet. It is 0 for the first pair and
		// non-zero afterwards, so a comma goes between entries and never before the first or after
		// the last.
		int i = 0;
		// SortedDictionary enumerates in ascending key order, so equal contents always produce the
		// same text whatever order they were inserted in.
		foreach (KeyValuePair< uint, EquipCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			// uint.ToString gives plain decimal digits with no sign, and that text is sent through
			// the string overload rather than a numeric one.
			Marshal(e.Key.ToString());
			Marshal(",");
			// The Marshal overload for EquipCfg is chosen at compile time, so the text between the
			// comma and the closing brace is whatever that overload produces.
			Marshal(e.Value);
			Marshal("}");
		}
		// Returning the same instance lets callers chain further Marshal calls.
		return this;
	}
	/// <summary>
	/// Same layout as the EquipCfg overload. Only the value type differs, which changes which
	/// nested Marshal receives each value.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , FashionCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, FashionCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// With FashionDefaultCfg values and an empty dictionary, the only calls made are "[", the
	/// count 0 and "](".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , FashionDefaultCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, FashionDefaultCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Two FashionInfo entries keyed 1 and 2 produce "{1," value "}" then "," then "{2," value "}".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , FashionInfo > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, FashionInfo> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Keys go out in numeric order, so key 10 follows key 9 even though the text "10" would sort
	/// before "9".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , FestivalItemCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, FestivalItemCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Each FestivalTask value is written by its own overload between the key's comma and the
	/// closing brace.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , FestivalTask > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, FestivalTask> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The count written first equals the number of brace groups that follow, because every
	/// enumerated pair produces exactly one group.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , FirstChargeReward > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, FirstChargeReward> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Every FriendshipCfg pair, the first one included, is wrapped in braces; only the separating
	/// comma depends on i.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , FriendshipCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, FriendshipCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// A key of 0, when present, is always enumerated first, because uint keys sort upward from 0,
	/// so it never gets a leading comma.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GambleCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GambleCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The largest possible key, 4294967295, is written as those ten digits.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GemstoneData > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GemstoneData> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Adding or removing entries during the loop makes the enumerator throw partway through, after
	/// some entries have already been passed on.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GemstoneHeroTagCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GemstoneHeroTagCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Keys are unique in a dictionary, so no key appears in two brace groups of the
	/// GemstoneIndexCfg output.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GemstoneIndexCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GemstoneIndexCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Three GlobalCampCfg entries produce exactly two separator commas between groups, plus the
	/// comma inside each group.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GlobalCampCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GlobalCampCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The value is handed on as the dictionary holds it, and the GlobalPK2V2Cfg overload decides
	/// how it is rendered.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GlobalPK2V2Cfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GlobalPK2V2Cfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Same header, separator and brace sequence as the other overloads here, applied to
	/// GodblessItem values.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GodblessItem > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GodblessItem> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Ascending key enumeration means GodcastAttrCfg entries appear in key order, not in the order
	/// they were added.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GodcastAttrCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GodcastAttrCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Each group opens with "{", the key and "," before the GodcastBlessItemCfg overload runs, and
	/// closes with "}" only after it returns.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GodcastBlessItemCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GodcastBlessItemCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// For a single GodcastBlessItemEffect entry keyed 4, the calls are "[", 1, "](", "{", "4",
	/// ",", the value, "}", with no separator comma.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GodcastBlessItemEffect > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GodcastBlessItemEffect> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// i only grows, so every pair after the first receives exactly one leading comma.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GodcastLevelCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GodcastLevelCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// GodcastLevelCost values get the same treatment; the key text never carries leading zeros, so
	/// key 5 is "5".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GodcastLevelCost > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GodcastLevelCost> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The returned builder is the same one that received the GuildBossConfig entries.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GuildBossConfig > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GuildBossConfig> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Header, count and groups are emitted in that fixed order, and the count always precedes the
	/// first "{".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GuildConstructRewardConfig > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GuildConstructRewardConfig> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// GuildWarCfg values go to their own overload, which the compiler binds from the dictionary's
	/// declared value type.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GuildWarCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GuildWarCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Two entries keyed 1 and 3 appear as key 1 first, then ",", then key 3, whatever their
	/// insertion order.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GuildWarKillRankRewardCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GuildWarKillRankRewardCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The key and its value are separated by a single comma call, which is distinct from the comma
	/// call that separates groups.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GuildWarScoreRankRewardCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GuildWarScoreRankRewardCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// An empty GuildWarWinRewardCfg map still writes the header with count 0, so empty and
	/// non-empty maps share the same prefix shape.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , GuildWarWinRewardCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, GuildWarWinRewardCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// HeadFrameCfg entries follow the same brace and comma sequence as the other overloads in this
	/// class.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , HeadFrameCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, HeadFrameCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Each HeadFrameItem value is marshalled once per pair, inside its own braces.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , HeadFrameItem > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, HeadFrameItem> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// A null dictionary fails at ot.Count right after "[", as in the other overloads.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , HeroAttributes > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, HeroAttributes> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// For keys 2, 8 and 100 the groups come out as 2, 8, 100, with commas only between them.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , HeroAwakeCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, HeroAwakeCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The HeroDecomposeCfg value's own output sits inside the braces and is not wrapped or escaped
	/// here.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , HeroDecomposeCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, HeroDecomposeCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The same builder instance is returned, so a HeroInfo map can be marshalled mid-chain.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , HeroInfo > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, HeroInfo> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Ordering, count header and separator rules match the overloads above; only the value's
	/// overload differs.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , HeroItemTableCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, HeroItemTableCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// HundredsTowersDetailInfo values are passed straight to their overload without being
	/// inspected here.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , HundredsTowersDetailInfo > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, HundredsTowersDetailInfo> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Both the count and each value go through the int overload, so {5: -2} yields "[", 1, "](",
	/// "{", "5", ",", -2, "}". Negative values can appear here, unlike keys.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , int > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, int> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// ItemCompoundCfg entries are written in ascending key order, each as one brace group.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , ItemCompoundCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, ItemCompoundCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The ItemConf overload renders each value, while this method supplies only the key and the
	/// surrounding punctuation.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , ItemConf > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, ItemConf> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// With one ItemDBData entry, i is still 0 at the check, so no comma is written before its
	/// group.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , ItemDBData > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, ItemDBData> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Adding an ItemDecomposeCfg entry with a smaller key than the existing ones moves that entry
	/// to the front of the output.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , ItemDecomposeCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, ItemDecomposeCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Each group's structure is fixed: "{", key, ",", value, "}".
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , ItemExchangeCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, ItemExchangeCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// ItemUseCfg values are marshalled through the overload matching their static type.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , ItemUseCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, ItemUseCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// KaiFengAttrCfg maps use the same count-then-entries layout as the others.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , KaiFengAttrCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, KaiFengAttrCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The count of KaiFengAttrTypeCfg entries is written once, before any group.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , KaiFengAttrTypeCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, KaiFengAttrTypeCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// KungfuCfg entries follow key order, with a comma only between groups.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , KungfuCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, KungfuCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Each List&lt;AcupointData&gt; value goes to the overload for that list type, so nested list
	/// output sits inside the braces.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , List<AcupointData> > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, List<AcupointData>> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// An entry whose List&lt;PlayerEliminationRank&gt; is empty still gets its "{", key, "," and
	/// "}" around whatever the list overload writes.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , List<PlayerEliminationRank> > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, List<PlayerEliminationRank>> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Keys are turned into strings here, while the list's uint elements are left to the
	/// List&lt;uint&gt; overload.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , List<uint> > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, List<uint>> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// LotteryConf values are handed on unchanged after the key and its comma.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , LotteryConf > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, LotteryConf> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// MailDataInfo entries appear in ascending key order, separated by commas.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , MailDataInfo > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, MailDataInfo> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// Each MatchName value is rendered by its own overload inside the group.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , MatchName > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, MatchName> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// MeridianCfg maps produce one brace group per entry after the count header.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , MeridianCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, MeridianCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
	/// <summary>
	/// The MingRenTangRewardCfg overload follows the same sequence as the others and returns this
	/// for chaining.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint , MingRenTangRewardCfg > ot) {
		Marshal("[");
		Marshal(ot.Count);
		Marshal("](");
		int i = 0;
		foreach (KeyValuePair< uint, MingRenTangRewardCfg> e in ot) {
			if (i !=0 )	{
				Marshal(",");
			}
			i++;
			Marshal("{");
			Marshal(e.Key.ToString());
			Marshal(",");
			Marshal(e.Value);
			Marshal("}");
		}
		return this;
	}
}
