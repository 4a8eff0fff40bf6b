/*
 * Serializes and deserializes sorted dictionaries keyed by byte or string, sorted sets and enum
 * values on this stream class. Each collection writer first emits its element count with
 * PushBackCompactUint32. It then emits every element, key before value, through the matching
 * per-type Marshal overload. Each collection reader clears its target, pops the count with
 * PopFrontCompactUint32 and reads that many elements back in the same order. Enum overloads carry
 * each value as an int through the int overloads. A reader must be called with the same element
 * types the writer used, since each reader picks its element overloads from its own parameter
 * types and not from the stream.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public partial class COctetsStream : IOctetsStream
{
	/// <summary>
	/// Writes the count, then each pair in ascending key order, which is how a SortedDictionary
	/// enumerates. Each JieBiaoBonus is written by its own Marshal overload, so that overload
	/// decides its layout. Returns this so that calls can be chained.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<byte, JieBiaoBonus> ot)
	{
		// Count is an int that is never negative, so the cast to uint keeps its value. The reader
		// relies on this prefix to know how many pairs follow.
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, JieBiaoBonus> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	/// <summary>
	/// Rebuilds the dictionary from a count followed by key, value pairs, as written by the
	/// matching Marshal. The target is cleared first, so entries present before the call never
	/// survive, and a count of zero leaves it empty.
	/// </summary>
	public COctetsStream UnMarshal(SortedDictionary<byte, JieBiaoBonus> ot)
	{
		ot.Clear();
		// size is set to 0 because C# requires a variable to be definitely assigned before it is
		// passed by ref; PopFrontCompactUint32 then replaces it with the stored count.
		uint size = 0;
		PopFrontCompactUint32(ref size);
		// i is a uint so that it compares directly with the uint size; each pass consumes exactly
		// one key and one value.
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			// A fresh JieBiaoBonus is created for every entry and filled in place by the non-ref
			// UnMarshal overload. Reusing one instance would make every key share the same object.
			JieBiaoBonus _v = new JieBiaoBonus();
			// The key must be read before the value because the writer emitted them in that order;
			// swapping these two calls would pair the wrong data.
			UnMarshal(ref _k);
			UnMarshal(_v);
			// SortedDictionary.Add throws ArgumentException if the stream repeats a key, and the
			// entries added before that point stay in the dictionary.
			ot.Add(_k, _v);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<byte, UInt16> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, UInt16> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	/// <summary>
	/// Uses the same layout as the other byte-keyed dictionaries, with each value read as a UInt16
	/// through the ref overload. The writer must have used the UInt16 overload as well, because
	/// this reader takes the value type from its parameter.
	/// </summary>
	public COctetsStream UnMarshal(SortedDictionary<byte, UInt16> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			// Value-typed elements start at zero and are overwritten by the ref read, so unlike
			// the class-valued overloads no object is allocated per entry.
			UInt16 _v = 0;
			UnMarshal(ref _k);
			UnMarshal(ref _v);
			ot.Add(_k, _v);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<byte, UInt32> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, UInt32> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	/// <summary>
	/// The UInt32 values are read with the ref overload in the same key-then-value order that the
	/// matching Marshal wrote them.
	/// </summary>
	public COctetsStream UnMarshal(SortedDictionary<byte, UInt32> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			UInt32 _v = 0;
			UnMarshal(ref _k);
			UnMarshal(ref _v);
			ot.Add(_k, _v);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<byte, UInt64> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, UInt64> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<byte, UInt64> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			UInt64 _v = 0;
			UnMarshal(ref _k);
			UnMarshal(ref _v);
			ot.Add(_k, _v);
		}
		return this;
	}
	/// <summary>
	/// As with JieBiaoBonus, each VipTableCfg is written through its own Marshal overload, in
	/// ascending key order.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<byte, VipTableCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, VipTableCfg> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<byte, VipTableCfg> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			// A new VipTableCfg per key keeps the stored entries independent of one another.
			VipTableCfg _v = new VipTableCfg();
			UnMarshal(ref _k);
			UnMarshal(_v);
			ot.Add(_k, _v);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<byte, WuShuangCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, WuShuangCfg> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<byte, WuShuangCfg> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			// A new WuShuangCfg is created for each entry and filled by the non-ref overload
			// before it is added.
			WuShuangCfg _v = new WuShuangCfg();
			UnMarshal(ref _k);
			UnMarshal(_v);
			ot.Add(_k, _v);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<byte, YaBiaoCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, YaBiaoCfg> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<byte, YaBiaoCfg> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			// The same per-entry allocation applies to YaBiaoCfg, so later reads cannot change
			// entries that are already stored.
			YaBiaoCfg _v = new YaBiaoCfg();
			UnMarshal(ref _k);
			UnMarshal(_v);
			ot.Add(_k, _v);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<byte, YaBiaoFight> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, YaBiaoFight> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<byte, YaBiaoFight> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			YaBiaoFight _v = new YaBiaoFight();
			UnMarshal(ref _k);
			UnMarshal(_v);
			ot.Add(_k, _v);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<byte, YaBiaoFightReason> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, YaBiaoFightReason> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<byte, YaBiaoFightReason> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			YaBiaoFightReason _v = new YaBiaoFightReason();
			UnMarshal(ref _k);
			UnMarshal(_v);
			ot.Add(_k, _v);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<byte, YaBiaoSold> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, YaBiaoSold> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<byte, YaBiaoSold> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			YaBiaoSold _v = new YaBiaoSold();
			UnMarshal(ref _k);
			UnMarshal(_v);
			ot.Add(_k, _v);
		}
		return this;
	}
	/// <summary>
	/// Booleans go through the bool Marshal overload, one per value, after each byte key.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<byte, bool> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, bool> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<byte, bool> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			// false is only a starting value that the ref read replaces.
			bool _v = false;
			UnMarshal(ref _k);
			UnMarshal(ref _v);
			ot.Add(_k, _v);
		}
		return this;
	}
	/// <summary>
	/// For {3: 7, 1: 9} this writes the compact count 2, then 1, 9, 3, 7, because enumeration
	/// follows ascending key order rather than insertion order.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<byte, byte> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, byte> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<byte, byte> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			byte _v = 0;
			UnMarshal(ref _k);
			UnMarshal(ref _v);
			// A repeated byte key in the stream makes Add throw, as in the other byte-keyed
			// readers.
			ot.Add(_k, _v);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<byte, string> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<byte, string> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<byte, string> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _k = 0;
			// The empty string is only a starting value that the ref read replaces.
			string _v = "";
			UnMarshal(ref _k);
			UnMarshal(ref _v);
			ot.Add(_k, _v);
		}
		return this;
	}
	/// <summary>
	/// String keys are written in the order set by the dictionary's comparer. For a dictionary
	/// built with the default constructor, that is the default string comparison.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<string, RewardCharge> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<string, RewardCharge> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	/// <summary>
	/// The dictionary keeps its own comparer through Clear, so keys that compare equal under that
	/// comparer make Add throw, even if their text differs.
	/// </summary>
	public COctetsStream UnMarshal(SortedDictionary<string, RewardCharge> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			// The empty key is a starting value that is overwritten before Add sees it.
			string _k = "";
			RewardCharge _v = new RewardCharge();
			UnMarshal(ref _k);
			UnMarshal(_v);
			ot.Add(_k, _v);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<string, SoulBoxConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<string, SoulBoxConf> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<string, SoulBoxConf> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			string _k = "";
			SoulBoxConf _v = new SoulBoxConf();
			UnMarshal(ref _k);
			UnMarshal(_v);
			ot.Add(_k, _v);
		}
		return this;
	}
	public COctetsStream Marshal(SortedDictionary<string, SystemMsgConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<string, SystemMsgConf> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<string, SystemMsgConf> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			string _k = "";
			SystemMsgConf _v = new SystemMsgConf();
			UnMarshal(ref _k);
			UnMarshal(_v);
			ot.Add(_k, _v);
		}
		return this;
	}
	/// <summary>
	/// Each pair is written as a string key followed by a UInt32 value, in the dictionary's key
	/// order.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<string, UInt32> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<string, UInt32> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<string, UInt32> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			string _k = "";
			UInt32 _v = 0;
			UnMarshal(ref _k);
			UnMarshal(ref _v);
			ot.Add(_k, _v);
		}
		return this;
	}
	/// <summary>
	/// Both the key and the value go through the string overload, key first.
	/// </summary>
	public COctetsStream Marshal(SortedDictionary<string, string> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (KeyValuePair<string, string> it in ot)
		{
			Marshal(it.Key);
			Marshal(it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<string, string> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			string _k = "";
			string _v = "";
			UnMarshal(ref _k);
			UnMarshal(ref _v);
			ot.Add(_k, _v);
		}
		return this;
	}
	/// <summary>
	/// Sets are written like the dictionaries but without values: the compact count, then each
	/// element in the order OBBENOR.SortedSet enumerates. Each EOpenFeature goes through the enum
	/// overload below, so it is carried as an int.
	/// </summary>
	public COctetsStream Marshal(OBBENOR.SortedSet<EOpenFeature> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (EOpenFeature it in ot)
		{
			Marshal(it);
		}
		return this;
	}
	/// <summary>
	/// Reads the set back in stream order and adds each element, after first emptying the target.
	/// </summary>
	public COctetsStream UnMarshal(OBBENOR.SortedSet<EOpenFeature> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			// FEATURE_MERIDIAN is only a seed for the ref parameter, and the read overwrites it.
			EOpenFeature _v = EOpenFeature.FEATURE_MERIDIAN;
			UnMarshal(ref _v);
			// How a repeated element is handled is decided by OBBENOR.SortedSet.Add, not by this
			// loop.
			ot.Add(_v);
		}
		return this;
	}
	/// <summary>
	/// UInt16 elements are written one by one after the count, through the UInt16 overload.
	/// </summary>
	public COctetsStream Marshal(OBBENOR.SortedSet<UInt16> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (UInt16 it in ot)
		{
			Marshal(it);
		}
		return this;
	}
	public COctetsStream UnMarshal(OBBENOR.SortedSet<UInt16> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			UInt16 _v = 0;
			UnMarshal(ref _v);
			ot.Add(_v);
		}
		return this;
	}
	public COctetsStream Marshal(OBBENOR.SortedSet<UInt32> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (UInt32 it in ot)
		{
			Marshal(it);
		}
		return this;
	}
	/// <summary>
	/// Each UInt32 is read into a zeroed local and then added to the set.
	/// </summary>
	public COctetsStream UnMarshal(OBBENOR.SortedSet<UInt32> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			UInt32 _v = 0;
			UnMarshal(ref _v);
			ot.Add(_v);
		}
		return this;
	}
	public COctetsStream Marshal(OBBENOR.SortedSet<UInt64> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (UInt64 it in ot)
		{
			Marshal(it);
		}
		return this;
	}
	public COctetsStream UnMarshal(OBBENOR.SortedSet<UInt64> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			UInt64 _v = 0;
			UnMarshal(ref _v);
			ot.Add(_v);
		}
		return this;
	}
	/// <summary>
	/// Byte elements follow the count directly, each written through the byte overload.
	/// </summary>
	public COctetsStream Marshal(OBBENOR.SortedSet<byte> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (byte it in ot)
		{
			Marshal(it);
		}
		return this;
	}
	public COctetsStream UnMarshal(OBBENOR.SortedSet<byte> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			byte _v = 0;
			UnMarshal(ref _v);
			ot.Add(_v);
		}
		return this;
	}
	/// <summary>
	/// Strings are written through the same string overload that the dictionary methods use for
	/// their keys.
	/// </summary>
	public COctetsStream Marshal(OBBENOR.SortedSet<string> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach (string it in ot)
		{
			Marshal(it);
		}
		return this;
	}
	public COctetsStream UnMarshal(OBBENOR.SortedSet<string> ot)
	{
		ot.Clear();
		uint size = 0;
		PopFrontCompactUint32(ref size);
		for (uint i = 0; i < size; ++i)
		{
			// The empty string is replaced by the ref read before it is added.
			string _v = "";
			UnMarshal(ref _v);
			ot.Add(_v);
		}
		return this;
	}
	/// <summary>
	/// Enums are written as their int value through the int Marshal overload. These overloads
	/// return IOctetsStream rather than COctetsStream, so a call chained after one of them only
	/// sees the interface members.
	/// </summary>
	public IOctetsStream Marshal(EBalanceType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EBalanceType e)
	{
		// The temporary must be assigned before it is passed by ref, so it is seeded with the
		// current value. The int read then replaces that value.
		var _v = (int)e;
		UnMarshal(ref _v);
		// Casting an int to an enum does not check that a member has that value. If the stream
		// holds 5 and EBalanceType has no member 5, e becomes (EBalanceType)5.
		e = (EBalanceType)_v;
		return this;
	}
	public IOctetsStream Marshal(EBreakThroughType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EBreakThroughType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EBreakThroughType)_v;
		return this;
	}
	public IOctetsStream Marshal(ELogoutType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref ELogoutType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (ELogoutType)_v;
		return this;
	}
	public IOctetsStream Marshal(EMoveState e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EMoveState e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EMoveState)_v;
		return this;
	}
	public IOctetsStream Marshal(ENoticeType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref ENoticeType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (ENoticeType)_v;
		return this;
	}
	/// <summary>
	/// The EOpenFeature set methods above call this overload for each element, so their elements
	/// are carried as ints.
	/// </summary>
	public IOctetsStream Marshal(EOpenFeature e)
	{
		return Marshal((int)e);
	}
	/// <summary>
	/// The EOpenFeature set reader relies on this ref overload, which reads an int and casts it
	/// back.
	/// </summary>
	public IOctetsStream UnMarshal(ref EOpenFeature e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EOpenFeature)_v;
		return this;
	}
	public IOctetsStream Marshal(EPKType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EPKType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EPKType)_v;
		return this;
	}
	public IOctetsStream Marshal(ERMBChargeType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref ERMBChargeType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (ERMBChargeType)_v;
		return this;
	}
	public IOctetsStream Marshal(EStarBaoBoxState e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EStarBaoBoxState e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EStarBaoBoxState)_v;
		return this;
	}
	public IOctetsStream Marshal(EUnitState e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EUnitState e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EUnitState)_v;
		return this;
	}
	public IOctetsStream Marshal(EUnlockFeatureType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EUnlockFeatureType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EUnlockFeatureType)_v;
		return this;
	}
	public IOctetsStream Marshal(EUpgradeType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EUpgradeType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EUpgradeType)_v;
		return this;
	}
	public IOctetsStream Marshal(EAttribute e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EAttribute e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EAttribute)_v;
		return this;
	}
	/// <summary>
	/// Return codes take the same int round trip, and the reader accepts any int as a code without
	/// checking it.
	/// </summary>
	public IOctetsStream Marshal(ECliRetCode e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref ECliRetCode e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (ECliRetCode)_v;
		return this;
	}
	public IOctetsStream Marshal(ECommonDefine e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref ECommonDefine e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (ECommonDefine)_v;
		return this;
	}
	public IOctetsStream Marshal(EHeroType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EHeroType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EHeroType)_v;
		return this;
	}
	public IOctetsStream Marshal(EEliteMatchResultType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EEliteMatchResultType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EEliteMatchResultType)_v;
		return this;
	}
	public IOctetsStream Marshal(EEliteMatchType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EEliteMatchType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EEliteMatchType)_v;
		return this;
	}
	public IOctetsStream Marshal(EQuality e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EQuality e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EQuality)_v;
		return this;
	}
	public IOctetsStream Marshal(EEquipPart e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EEquipPart e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EEquipPart)_v;
		return this;
	}
	/// <summary>
	/// ESex is carried as an int like every other enum here; renumbering its members changes what
	/// is written.
	/// </summary>
	public IOctetsStream Marshal(ESex e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref ESex e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (ESex)_v;
		return this;
	}
	public IOctetsStream Marshal(EGMMessageType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EGMMessageType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EGMMessageType)_v;
		return this;
	}
	public IOctetsStream Marshal(ECollectionType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref ECollectionType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (ECollectionType)_v;
		return this;
	}
	public IOctetsStream Marshal(EGuildAccessType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EGuildAccessType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EGuildAccessType)_v;
		return this;
	}
	public IOctetsStream Marshal(EGuildConstructType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EGuildConstructType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EGuildConstructType)_v;
		return this;
	}
	public IOctetsStream Marshal(EGuildMemberState e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EGuildMemberState e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EGuildMemberState)_v;
		return this;
	}
	public IOctetsStream Marshal(EGuildMsgType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EGuildMsgType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EGuildMsgType)_v;
		return this;
	}
	public IOctetsStream Marshal(EGuildTitleType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EGuildTitleType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EGuildTitleType)_v;
		return this;
	}
	public IOctetsStream Marshal(EMemberState e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EMemberState e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EMemberState)_v;
		return this;
	}
	public IOctetsStream Marshal(EItemType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EItemType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EItemType)_v;
		return this;
	}
	public IOctetsStream Marshal(EItemUseType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EItemUseType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EItemUseType)_v;
		return this;
	}
	public IOctetsStream Marshal(ELotteryType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref ELotteryType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (ELotteryType)_v;
		return this;
	}
	/// <summary>
	/// Enum names that begin with a digit are handled exactly like the others; only the cast type
	/// differs.
	/// </summary>
	public IOctetsStream Marshal(E2V2HeroQuality e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref E2V2HeroQuality e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (E2V2HeroQuality)_v;
		return this;
	}
	public IOctetsStream Marshal(E2V2HeroStatus e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref E2V2HeroStatus e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (E2V2HeroStatus)_v;
		return this;
	}
	public IOctetsStream Marshal(EQuestionDifficult e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EQuestionDifficult e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EQuestionDifficult)_v;
		return this;
	}
	public IOctetsStream Marshal(EApplyQueueReason e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EApplyQueueReason e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EApplyQueueReason)_v;
		return this;
	}
	public IOctetsStream Marshal(EJoinQueueReason e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EJoinQueueReason e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EJoinQueueReason)_v;
		return this;
	}
	public IOctetsStream Marshal(ELeaveQueueReason e)
	{
		return Marshal((int)e);
	}
	/// <summary>
	/// The value read always ends up in e, whether or not it names an ELeaveQueueReason member.
	/// </summary>
	public IOctetsStream UnMarshal(ref ELeaveQueueReason e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (ELeaveQueueReason)_v;
		return this;
	}
	public IOctetsStream Marshal(EQueueItemType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EQueueItemType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EQueueItemType)_v;
		return this;
	}
	public IOctetsStream Marshal(EQueueMatchType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EQueueMatchType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EQueueMatchType)_v;
		return this;
	}
	public IOctetsStream Marshal(EQueuePriority e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EQueuePriority e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EQueuePriority)_v;
		return this;
	}
	public IOctetsStream Marshal(EQueueType e)
	{
		return Marshal((int)e);
	}
	public IOctetsStream UnMarshal(ref EQueueType e)
	{
		var _v = (int)e;
		UnMarshal(ref _v);
		e = (EQueueType)_v;
		return this;
	}
	/// <summary>
	/// Writes an ERankType as its int value, following the same pattern as every enum overload in
	/// this class.
	/// </summary>
	public IOctetsStream Marshal(ERankType e)
	{
		return Marshal((int)e);
	}
}
