/*
 * Writes SortedDictionary maps with uint or ulong keys into this builder as text. There is one
 * overload per value type, and every one makes the same sequence of nested Marshal calls. Each
 * emits "[", the entry count and "](". Then, for every pair in ascending key order, it emits a
 * "{key,value}" group, with "," between groups. Keys always go through the string overload as
 * their ToString text, while each value goes to whichever Marshal overload the compiler picks for
 * its static type, so a value's shape comes from the other overloads of this partial class. Every
 * overload returns this, so calls chain, and the only state touched is the builder itself.
 */
using System;
using System.Collections.Generic;

public partial class CStringBuilder : OBBENOR.IStringBuilder {
	/// <summary>
	/// For a map with keys 3 and 7, the calls run "[", 2, "](", "{", "3", ",", value of 3, "}",
	/// ",", "{", "7", ",", value of 7, "}". The counter i only records whether a pair has already
	/// been written, so the "," separator goes before every pair except the first. An empty map
	/// stops right after "](" with a count of 0. A null map throws at ot.Count, after "[" has
	/// already been written.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,MongoliaRewards> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,MongoliaRewards> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// The count is read once, before the loop. SortedDictionary's enumerator throws
	/// InvalidOperationException if the map is changed while the loop runs. So the count matches
	/// the number of groups that follow as long as nothing edits the map during this call.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,NationalWelfareCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,NationalWelfareCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,NeidanGenarateCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,NeidanGenarateCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// Everything between the key's "," and the closing "}" is whatever the NeidanHoleCfg overload
	/// writes. That text may itself hold "[", "{" or "," from nested maps, so the outer groups are
	/// told apart only by this nesting.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,NeidanHoleCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,NeidanHoleCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,NeidanLevelCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,NeidanLevelCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,NeidanMaterialsCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,NeidanMaterialsCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// The value type's name is used as it stands. The only thing that varies between these
	/// overloads is which Marshal overload receives kvp.Value.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,NeidanRefineCostCfgs> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,NeidanRefineCostCfgs> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,NeidanTaskCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,NeidanTaskCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,NeidanVeinCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,NeidanVeinCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,NeidanVeinValueCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,NeidanVeinValueCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// SortedDictionary's default comparer orders uint keys numerically, so keys 1, 9 and 10 come
	/// out in that order. A string sort would give 1, 10, 9. The text order therefore follows the
	/// key values, not their digits.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,PK2V2HeroGroupCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,PK2V2HeroGroupCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,PK2V2HeroListCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,PK2V2HeroListCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,PK2V2ScoreLevelCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,PK2V2ScoreLevelCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// A uint key's ToString gives plain decimal digits, from "0" up to "4294967295" (at most ten
	/// characters). It has no sign and no group separators.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,PK2V2Season> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,PK2V2Season> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,PK3V3ScoreLevelCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,PK3V3ScoreLevelCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,PK3V3Season> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,PK3V3Season> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// Keys are converted to strings here and passed as text, not handed to a numeric overload. So
	/// key text never depends on how the builder formats integers, while the count just before it
	/// does.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,PositionInfo> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,PositionInfo> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,QingYuanRestrictionCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,QingYuanRestrictionCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,QuestionRewardCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,QuestionRewardCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,RankSeasonCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,RankSeasonCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// The per-pair pattern of "{", key, ",", value and "}" is identical in every overload. A
	/// change to the group format has to be made in each overload of this file, and in any sibling
	/// file that uses the same pattern, to keep outputs consistent.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,RewardChargeDropLevel> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,RewardChargeDropLevel> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,RoleAbstractCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,RoleAbstractCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,RoleTableCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,RoleTableCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,SkillLevelCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,SkillLevelCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,SkillUnlockCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,SkillUnlockCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// The value type is OBBENOR.SortedSet&lt;uint&gt;, not System.Collections.Generic.SortedSet,
	/// so the call binds to the builder's overload for that namespaced set type. The set's own text
	/// appears inside the group.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,OBBENOR.SortedSet<uint>> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,OBBENOR.SortedSet<uint>> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,SpendYuanBaoFestivalPackageCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,SpendYuanBaoFestivalPackageCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// Each KeyValuePair is a struct copy made by the enumerator. For a reference-type value such
	/// as TiLiDayBuyInfo, the copy holds the same object reference the map holds.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,TiLiDayBuyInfo> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,TiLiDayBuyInfo> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,TianTiScoreLevelCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,TianTiScoreLevelCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,TianTiSeason> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,TianTiSeason> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,TowersLayerPrizeCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,TowersLayerPrizeCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// A ushort value goes to a numeric overload picked by the compiler, while its key still goes
	/// through the string route. So the key and the value in one group are written by different
	/// overloads.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,ushort> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,ushort> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// Key and value here have the same type, but they take different routes. The key becomes a
	/// string first, and the value goes straight to the overload chosen for uint. For a pair 5→5,
	/// the key is written by Marshal(string) as "5", and the value by the uint-bound overload.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,uint> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,uint> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,UnitSavedInfo> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,UnitSavedInfo> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,UnlockFeatureCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,UnlockFeatureCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// Config values such as WeaponBuffCfg are passed as references to their own overload. How that
	/// overload handles a null value decides what happens when the map stores null for a key.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,WeaponBuffCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,WeaponBuffCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,WeaponInfo> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,WeaponInfo> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,WeaponModelCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,WeaponModelCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,WeaponTransformCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,WeaponTransformCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,XinMaChargeReward> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,XinMaChargeReward> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// Beyond the value type, this overload follows the same sequence as every other one in the
	/// file: count first, then ordered groups.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,YaBiaoFightingConf> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,YaBiaoFightingConf> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,YokeBuffEffectCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,YokeBuffEffectCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,YokeSkillCfg> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,YokeSkillCfg> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,ZhengBaBonusConf> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,ZhengBaBonusConf> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	public CStringBuilder Marshal(SortedDictionary<uint,ZhengBaConf> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,ZhengBaConf> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// The byte value is cast to int so it goes through the same overload as the count. The count
	/// is also an int expression. For example, a stored 200 reaches Marshal as the int 200.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,byte> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,byte> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal((int)kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// A double value is handed to the overload chosen for double. Its text form, including
	/// precision and any culture effects, comes entirely from that overload and not from this loop.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,double> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,double> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// A float is passed unchanged as float, not widened to double here. It binds to the overload
	/// the compiler picks for float, which may differ from the double path in the previous method.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,float> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,float> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// String values go through the same Marshal(string) overload that writes the keys and the "[",
	/// "{", "," and "}" pieces. A value's characters are written by that overload, whatever they
	/// contain.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<uint,string> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<uint,string> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// This is the first ulong-keyed overload. ulong.ToString gives decimal digits from "0" up to
	/// "18446744073709551615" (twenty characters). The keys are still ordered numerically by the
	/// map.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ulong,AccountTeamSetting> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<ulong,AccountTeamSetting> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// The structure is the same as the uint-keyed overloads. Only the key type differs, so a
	/// reader can parse both kinds of map with the same rules for count, groups and separators.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ulong,ChallengeInfo> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<ulong,ChallengeInfo> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
	/// <summary>
	/// Like every overload here, this one returns this after the last group, so a caller can keep
	/// chaining further Marshal calls onto the same builder.
	/// </summary>
	public CStringBuilder Marshal(SortedDictionary<ulong,ClientGuildRecord> ot) { Marshal("["); Marshal(ot.Count); Marshal("]("); int i=0; foreach (KeyValuePair<ulong,ClientGuildRecord> kvp in ot) { if (i!=0) { Marshal(","); } i++; Marshal("{"); Marshal(kvp.Key.ToString()); Marshal(","); Marshal(kvp.Value); Marshal("}"); } return this; }
}
