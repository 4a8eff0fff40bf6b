/*
 * Writes sorted dictionaries as text through the base class's Marshal overloads, with one public
 * overload for each pairing of key and value type: enum keys, int keys and ushort keys. Every
 * overload writes "[" first, then the entry count through base.Marshal, then "](". Each entry
 * follows as "{key,value}", with a comma only between entries, and the overload returns this so
 * calls can be chained. Keys are always turned into text with ToString, while each value goes to
 * whichever Marshal overload matches its static type. Entries follow the dictionary's ascending
 * key order, so the text does not depend on the order in which entries were inserted.
 */
using System;


using System.Collections.Generic;

#pragma warning disable 109

public partial class  CStringBuilder :  OBBENOR.IStringBuilder
{

	//'out' SortedDictionary<EEquipPart, EquipData>
	public  CStringBuilder  Marshal(SortedDictionary<EEquipPart, EquipData> ot)
	{
		// If ot is null, "[" has already been written when ot.Count throws, so the builder is left
		// holding a partial header. Nothing is written after the last entry, so the output ends
		// with that entry's closing brace, or with "](" when the dictionary is empty.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		// _fc0 counts the entries already written and is read only to decide whether a separator
		// is needed, so the first entry gets no leading comma.
		int _fc0 = 0;
		// SortedDictionary enumerates keys in ascending order; for an enum key, the default
		// comparer orders by the underlying numeric value, not by name.
		foreach (KeyValuePair<EEquipPart, EquipData> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			// Enum.ToString gives the member name for a defined value and the number for an
			// undefined one, so a value outside the enum still produces text.
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			// The value goes to the base overload chosen at compile time for the static type
			// EquipData.
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EGuildConstructType, GuildConstructConfig>
	public  CStringBuilder  Marshal(SortedDictionary<EGuildConstructType, GuildConstructConfig> ot)
	{
		// The layout matches the overload above: two entries give "[", the count, "](", "{k1,v1}",
		// ",", "{k2,v2}", with k1 below k2 in enum order.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EGuildConstructType, GuildConstructConfig> element in ot)
		{
			// The comma is written before every entry except the first, so n entries get exactly
			// n-1 separators.
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		// Returning this lets the caller chain further Marshal calls on the same builder.
		return this;
	}

	//'out' SortedDictionary<EGuildConstructType, uint>
	public  CStringBuilder  Marshal(SortedDictionary<EGuildConstructType, uint> ot)
	{
		// Only the value type differs from the GuildConstructConfig overload above: a uint value
		// goes to the base Marshal overload that best matches uint.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EGuildConstructType, uint> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			// The key is written on its own, before the comma that separates it from the value
			// inside the braces.
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EItemType, ItemTypeDBData>
	public  CStringBuilder  Marshal(SortedDictionary<EItemType, ItemTypeDBData> ot)
	{
		// An empty dictionary yields "[", a count of 0, "](" and no braces, because the loop body
		// never runs.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EItemType, ItemTypeDBData> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			// Key text comes from ToString, not from a base Marshal overload, so keys never take
			// the path used for the count and the values.
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EKungfuPos, uint>
	public  CStringBuilder  Marshal(SortedDictionary<EKungfuPos, uint> ot)
	{
		// SortedDictionary keeps keys unique, so each EKungfuPos value appears at most once, in
		// numeric order.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EKungfuPos, uint> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EMapType, MapLogicCfg>
	public  CStringBuilder  Marshal(SortedDictionary<EMapType, MapLogicCfg> ot)
	{
		// Several overloads share the EMapType key with different value types; overload resolution
		// picks this one only when the argument's static type is SortedDictionary<EMapType,
		// MapLogicCfg>.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EMapType, MapLogicCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			// Each MapLogicCfg value is written by the base overload for that type, between the
			// comma and the closing brace.
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EMapType, TianTiHeroAttrCfg>
	public  CStringBuilder  Marshal(SortedDictionary<EMapType, TianTiHeroAttrCfg> ot)
	{
		// The same EMapType ordering as the MapLogicCfg overload applies, so two dictionaries with
		// the same keys list them in the same order.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EMapType, TianTiHeroAttrCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			// Whatever the value is, it is handed to base Marshal unchanged; this loop never
			// checks it for null.
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EMapType, uint>
	public  CStringBuilder  Marshal(SortedDictionary<EMapType, uint> ot)
	{
		// The uint values are written by base Marshal, while the EMapType keys are written by
		// ToString.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EMapType, uint> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EMapType, byte>
	public  CStringBuilder  Marshal(SortedDictionary<EMapType, byte> ot)
	{
		// The header and the separators match the other EMapType overloads; only the value step
		// differs.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EMapType, byte> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			// The byte is widened to int so that an int overload writes it. A stored 200 arrives
			// as the int 200, never as a negative number, because byte is unsigned.
			base.Marshal ((int)element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EOpenFeature, OpenFeatureCfg>
	public  CStringBuilder  Marshal(SortedDictionary<EOpenFeature, OpenFeatureCfg> ot)
	{
		// The count is read once, before the loop; changing ot while the loop runs makes the
		// SortedDictionary enumerator throw.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EOpenFeature, OpenFeatureCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			// OpenFeatureCfg values go to their own base overload, chosen by static type.
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EOpenFeature, uint>
	public  CStringBuilder  Marshal(SortedDictionary<EOpenFeature, uint> ot)
	{
		// Only the value type differs from the OpenFeatureCfg overload; the key text and the
		// ordering are the same.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EOpenFeature, uint> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EQuality, AllEquip>
	public  CStringBuilder  Marshal(SortedDictionary<EQuality, AllEquip> ot)
	{
		// Entries are ordered by the numeric value of EQuality, so the order of the enum's
		// declaration matters only through those numbers.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EQuality, AllEquip> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			// Each AllEquip value is written by the base overload for AllEquip.
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EQuality, List<uint>>
	public  CStringBuilder  Marshal(SortedDictionary<EQuality, List<uint>> ot)
	{
		// Values here are lists, so each entry nests the list's own text inside its braces.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EQuality, List<uint>> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			// Unlike the other value calls, this one has no base qualifier, so overload resolution
			// also considers Marshal overloads declared on CStringBuilder, not only those of the
			// base class.
			Marshal(element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ERankType, RankInfo>
	public  CStringBuilder  Marshal(SortedDictionary<ERankType, RankInfo> ot)
	{
		// ERankType keys follow the same enum rules: names for defined values, numbers otherwise,
		// in ascending numeric order.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ERankType, RankInfo> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			// RankInfo values are written by the base overload matched to RankInfo.
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EUnitType, RestrictionCfg>
	public  CStringBuilder  Marshal(SortedDictionary<EUnitType, RestrictionCfg> ot)
	{
		// The braces group each key with its value, so an entry's boundaries do not depend on how
		// RestrictionCfg writes itself.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EUnitType, RestrictionCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<EUnitType, uint>
	public  CStringBuilder  Marshal(SortedDictionary<EUnitType, uint> ot)
	{
		// EUnitType keys with uint values: the same steps as the RestrictionCfg overload, with a
		// numeric value in place of a config object.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<EUnitType, uint> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<int, AcupointUnlock>
	public  CStringBuilder  Marshal(SortedDictionary<int, AcupointUnlock> ot)
	{
		// With int keys, ToString writes decimal digits and the order is numeric, so 2 comes
		// before 10 even though "10" sorts first as text.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<int, AcupointUnlock> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			// AcupointUnlock values are written by the base overload for that type.
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<int, EliteMatchMailCfg>
	public  CStringBuilder  Marshal(SortedDictionary<int, EliteMatchMailCfg> ot)
	{
		// Same int-key layout as the AcupointUnlock overload, with EliteMatchMailCfg values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<int, EliteMatchMailCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<int, GemstoneCfg>
	public  CStringBuilder  Marshal(SortedDictionary<int, GemstoneCfg> ot)
	{
		// Same int-key layout, with GemstoneCfg values, in ascending key order.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<int, GemstoneCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<int, GemstoneHeroCfg>
	public  CStringBuilder  Marshal(SortedDictionary<int, GemstoneHeroCfg> ot)
	{
		// Same int-key layout, with GemstoneHeroCfg values, in ascending key order.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<int, GemstoneHeroCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<int, int>
	public  CStringBuilder  Marshal(SortedDictionary<int, int> ot)
	{
		// For {3:10, 1:20} the output is "[", the count 2, "](", "{1,", 20, "},{3,", 10, "}", with
		// the count and the values in whatever form base.Marshal(int) writes them.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<int, int> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			// Both fields are int, yet the key goes through ToString and the value through
			// base.Marshal, so the two take different paths.
			base.Marshal(element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<int, NeidanRefineCostCfg>
	public  CStringBuilder  Marshal(SortedDictionary<int, NeidanRefineCostCfg> ot)
	{
		// Same int-key layout, with NeidanRefineCostCfg values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<int, NeidanRefineCostCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<int, TaoHua>
	public  CStringBuilder  Marshal(SortedDictionary<int, TaoHua> ot)
	{
		// Same int-key layout, with TaoHua values written by their base overload.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<int, TaoHua> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<int, TaoHuaDrop>
	public  CStringBuilder  Marshal(SortedDictionary<int, TaoHuaDrop> ot)
	{
		// Same int-key layout, with TaoHuaDrop values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<int, TaoHuaDrop> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<int, TaoHuaFightingGrade>
	public  CStringBuilder  Marshal(SortedDictionary<int, TaoHuaFightingGrade> ot)
	{
		// Same int-key layout, with TaoHuaFightingGrade values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<int, TaoHuaFightingGrade> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<int, uint>
	public  CStringBuilder  Marshal(SortedDictionary<int, uint> ot)
	{
		// The int keys are written by ToString, and the uint values by the base Marshal overload
		// that best matches uint.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<int, uint> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal(element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, ActivityConf>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, ActivityConf> ot)
	{
		// ushort keys range from 0 to 65535; ToString writes them as plain digits, and they are
		// enumerated in ascending numeric order.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, ActivityConf> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			// ActivityConf values are written by the base overload for that type.
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, AttrChange>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, AttrChange> ot)
	{
		// Same ushort-key layout as the ActivityConf overload, with AttrChange values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, AttrChange> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, BattleDropInfo>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, BattleDropInfo> ot)
	{
		// Same ushort-key layout, with BattleDropInfo values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, BattleDropInfo> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, BattleFieldHeroReviveCfg>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, BattleFieldHeroReviveCfg> ot)
	{
		// Same ushort-key layout, with BattleFieldHeroReviveCfg values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, BattleFieldHeroReviveCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, CampaignChapter>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, CampaignChapter> ot)
	{
		// Same ushort-key layout, with CampaignChapter values, in ascending key order.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, CampaignChapter> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, CampaignMissionStatus>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, CampaignMissionStatus> ot)
	{
		// Same ushort-key layout, with CampaignMissionStatus values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, CampaignMissionStatus> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, CellData>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, CellData> ot)
	{
		// Same ushort-key layout, with CellData values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, CellData> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, ClientBossInfo>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, ClientBossInfo> ot)
	{
		// Same ushort-key layout, with ClientBossInfo values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, ClientBossInfo> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, CurChapterInfo>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, CurChapterInfo> ot)
	{
		// Same ushort-key layout, with CurChapterInfo values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, CurChapterInfo> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, DailyTaskActivityConf>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, DailyTaskActivityConf> ot)
	{
		// Same ushort-key layout, with DailyTaskActivityConf values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, DailyTaskActivityConf> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, DayReceiveConf>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, DayReceiveConf> ot)
	{
		// Same ushort-key layout, with DayReceiveConf values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, DayReceiveConf> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, DivisionRewardCfg>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, DivisionRewardCfg> ot)
	{
		// Same ushort-key layout, with DivisionRewardCfg values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, DivisionRewardCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, DoubleDropConf>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, DoubleDropConf> ot)
	{
		// Same ushort-key layout, with DoubleDropConf values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, DoubleDropConf> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, DropAbstractConf>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, DropAbstractConf> ot)
	{
		// Same ushort-key layout, with DropAbstractConf values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, DropAbstractConf> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, DropConf>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, DropConf> ot)
	{
		// Same ushort-key layout, with DropConf values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, DropConf> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, EliteBuff>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, EliteBuff> ot)
	{
		// Same ushort-key layout, with EliteBuff values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, EliteBuff> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, EliteMatchDivisionCfg>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, EliteMatchDivisionCfg> ot)
	{
		// Same ushort-key layout, with EliteMatchDivisionCfg values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, EliteMatchDivisionCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, EliteTitleCfg>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, EliteTitleCfg> ot)
	{
		// Same ushort-key layout, with EliteTitleCfg values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, EliteTitleCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, EquipGrowCfg>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, EquipGrowCfg> ot)
	{
		// Same ushort-key layout, with EquipGrowCfg values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, EquipGrowCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, EquipLevelCfg>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, EquipLevelCfg> ot)
	{
		// Same ushort-key layout, with EquipLevelCfg values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, EquipLevelCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, ExclusiveEquipAttrCfg>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, ExclusiveEquipAttrCfg> ot)
	{
		// Same ushort-key layout, with ExclusiveEquipAttrCfg values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, ExclusiveEquipAttrCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, ExclusiveEquipCfg>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, ExclusiveEquipCfg> ot)
	{
		// Same ushort-key layout, with ExclusiveEquipCfg values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, ExclusiveEquipCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, ExclusiveEquipCost>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, ExclusiveEquipCost> ot)
	{
		// Same ushort-key layout, with ExclusiveEquipCost values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, ExclusiveEquipCost> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, ExclusiveEquipData>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, ExclusiveEquipData> ot)
	{
		// Same ushort-key layout, with ExclusiveEquipData values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, ExclusiveEquipData> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, ExclusiveKungfuCfg>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, ExclusiveKungfuCfg> ot)
	{
		// Same ushort-key layout, with ExclusiveKungfuCfg values.
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, ExclusiveKungfuCfg> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		return this;
	}

	//'out' SortedDictionary<ushort, ExclusiveKungfuData>
	public  CStringBuilder  Marshal(SortedDictionary<ushort, ExclusiveKungfuData> ot)
	{
		// Same ushort-key layout, with ExclusiveKungfuData values; a single entry with key 7 gives
		// "[", the count 1, "](", "{7,", the value, "}".
		base.Marshal("[");
		base.Marshal(ot.Count);
		base.Marshal("](");
		int _fc0 = 0;
		foreach (KeyValuePair<ushort, ExclusiveKungfuData> element in ot)
		{
			if (_fc0 != 0) {
				base.Marshal(",");
			}
			_fc0++;
			base.Marshal("{");
			base.Marshal(element.Key.ToString());
			base.Marshal(",");
			base.Marshal (element.Value);
			base.Marshal("}");
		}
		// The builder is returned unchanged as an object, with this dictionary's text now
		// appended.
		return this;
	}

}
#pragma warning restore 109
