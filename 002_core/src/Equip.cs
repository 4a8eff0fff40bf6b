using System.Collections.Generic;
using OBBENOR;
#pragma warning disable 1591

	/// <summary>
	/// All equip.
	/// </summary>
	public class AllEquip : OBBENOR.CData
	{
		/// <summary>
		/// The six slot values are plain uint fields, and zero is both the constructor default and
		/// the value Clear restores.
		/// </summary>
		public uint m_dwWeapon;
		/// <summary>
		/// Initializes a new instance of the <see cref="AllEquip"/> class.
		/// </summary>
		public AllEquip()
		{
			m_dwWeapon = 0;
			m_dwArmor = 0;
			m_dwHand = 0;
			m_dwTrousers = 0;
			m_dwNecklace = 0;
			m_dwHelmet = 0;
		}

		public uint m_dwArmor;
		public uint m_dwHand;
		public uint m_dwTrousers;
		public uint m_dwNecklace;
		public uint m_dwHelmet;
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public override void Clear()
		{
			m_dwWeapon = 0;
			m_dwArmor = 0;
			m_dwHand = 0;
			m_dwTrousers = 0;
			m_dwNecklace = 0;
			m_dwHelmet = 0;
		}

		/// <summary>
		/// Creates the data.
		/// </summary>
		/// <returns>The data.</returns>
		public override OBBENOR.CData CreateData()
		{
			return new AllEquip();
		}

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public override OBBENOR.CData Clone()
		{
			// Clone is a full round trip: this object is written into a fresh stream and read back
			// into a new instance from CreateData. The copy is only as complete as Marshal and
			// UnMarshal are, so a field left out of both is silently reset to its constructor
			// default in the clone.
			OBBENOR.IOctetsStream _os_ = new COctetsStream();
			OBBENOR.CData _v_ = CreateData();
			_os_.Marshal(this);
			_os_.UnMarshal(_v_);
			return _v_;
		}

		/// <summary>
		/// Marshal the specified os.
		/// </summary>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
		{
			// The cast to COctetsStream runs even though this record only writes plain integers.
			// Passing any other IOctetsStream implementation therefore throws InvalidCastException
			// at this line.
			COctetsStream _os_ = (COctetsStream)os;
			// The wire layout is exactly this call order: weapon, armor, hand, trousers, necklace,
			// helmet. UnMarshal reads in the same order. Reordering, inserting or removing a field
			// on one side only shifts every later value on the peer.
			os.Marshal(m_dwWeapon);
			os.Marshal(m_dwArmor);
			os.Marshal(m_dwHand);
			os.Marshal(m_dwTrousers);
			os.Marshal(m_dwNecklace);
			os.Marshal(m_dwHelmet);
			return os;
		}

		/// <summary>
		/// U the nmarshal.
		/// </summary>
		/// <returns>The nmarshal.</returns>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			// The read order must mirror Marshal field for field. Nothing here checks that enough
			// bytes remain in the stream.
			os.UnMarshal(ref m_dwWeapon);
			os.UnMarshal(ref m_dwArmor);
			os.UnMarshal(ref m_dwHand);
			os.UnMarshal(ref m_dwTrousers);
			os.UnMarshal(ref m_dwNecklace);
			os.UnMarshal(ref m_dwHelmet);
			return os;
		}

		/// <summary>
		/// Marshals the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="sb">Sb.</param>
		public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
		{
			// The cast to CStringBuilder happens even though nothing in this method uses the cast
			// result. Any other IStringBuilder makes the cast throw InvalidCastException.
			CStringBuilder _sb_ = (CStringBuilder)sb;
			sb.Marshal("AllEquip{");
			sb.Marshal("m_dwWeapon = ");
			sb.Marshal(m_dwWeapon);
			sb.Marshal(", m_dwArmor = ");
			sb.Marshal(m_dwArmor);
			sb.Marshal(", m_dwHand = ");
			sb.Marshal(m_dwHand);
			sb.Marshal(", m_dwTrousers = ");
			sb.Marshal(m_dwTrousers);
			sb.Marshal(", m_dwNecklace = ");
			sb.Marshal(m_dwNecklace);
			sb.Marshal(", m_dwHelmet = ");
			sb.Marshal(m_dwHelmet);
			sb.Marshal("}");
			return sb;
		}
	}

	/// <summary>
	/// Equip cfg.
	/// </summary>
	public class EquipCfg : OBBENOR.CData
	{
		/// <summary>
		/// Zero is the default ID after construction and after Clear, and the part and quality
		/// start at their NONE values.
		/// </summary>
		public uint m_dwEquipID;
		/// <summary>
		/// Initializes a new instance of the <see cref="EquipCfg"/> class.
		/// </summary>
		public EquipCfg()
		{
			m_dwEquipID = 0;
			m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
			m_eEquipQuality = EQuality.QUALITY_NONE;
			m_dwInitAttrMaxHP = 0;
			m_dwInitAttrPhysicsAttack = 0;
			m_dwInitAttrMagicalAttack = 0;
			m_dwInitAttrPhysicsDefence = 0;
			m_dwInitAttrMagicalDefence = 0;
			m_dwAttrMaxHP = 0;
			m_dwAttrPhysicsAttack = 0;
			m_dwAttrMagicalAttack = 0;
			m_dwAttrPhysicsDefence = 0;
			m_dwAttrMagicalDefence = 0;
			m_dwEquipExp = 0;
			m_nEquipCost = 0;
		}

		public EEquipPart m_eEquipPart;
		public EQuality m_eEquipQuality;
		public uint m_dwInitAttrMaxHP;
		public uint m_dwInitAttrPhysicsAttack;
		public uint m_dwInitAttrMagicalAttack;
		public uint m_dwInitAttrPhysicsDefence;
		public uint m_dwInitAttrMagicalDefence;
		public uint m_dwAttrMaxHP;
		public uint m_dwAttrPhysicsAttack;
		public uint m_dwAttrMagicalAttack;
		public uint m_dwAttrPhysicsDefence;
		public uint m_dwAttrMagicalDefence;
		public uint m_dwEquipExp;
		public int m_nEquipCost;
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public override void Clear()
		{
			m_dwEquipID = 0;
			m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
			m_eEquipQuality = EQuality.QUALITY_NONE;
			m_dwInitAttrMaxHP = 0;
			m_dwInitAttrPhysicsAttack = 0;
			m_dwInitAttrMagicalAttack = 0;
			m_dwInitAttrPhysicsDefence = 0;
			m_dwInitAttrMagicalDefence = 0;
			m_dwAttrMaxHP = 0;
			m_dwAttrPhysicsAttack = 0;
			m_dwAttrMagicalAttack = 0;
			m_dwAttrPhysicsDefence = 0;
			m_dwAttrMagicalDefence = 0;
			m_dwEquipExp = 0;
			m_nEquipCost = 0;
		}

		/// <summary>
		/// Creates the data.
		/// </summary>
		/// <returns>The data.</returns>
		public override OBBENOR.CData CreateData()
		{
			return new EquipCfg();
		}

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public override OBBENOR.CData Clone()
		{
			OBBENOR.IOctetsStream _os_ = new COctetsStream();
			OBBENOR.CData _v_ = CreateData();
			_os_.Marshal(this);
			_os_.UnMarshal(_v_);
			return _v_;
		}

		/// <summary>
		/// Marshal the specified os.
		/// </summary>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
		{
			// The enum fields go through the concrete stream while the numeric fields use the
			// interface, so the cast is required for this record.
			COctetsStream _os_ = (COctetsStream)os;
			// Field order on the wire is ID, part, quality, the five initial stats, the five
			// growth stats, experience, then cost. UnMarshal must keep the identical sequence.
			os.Marshal(m_dwEquipID);
			_os_.Marshal(m_eEquipPart);
			_os_.Marshal(m_eEquipQuality);
			os.Marshal(m_dwInitAttrMaxHP);
			os.Marshal(m_dwInitAttrPhysicsAttack);
			os.Marshal(m_dwInitAttrMagicalAttack);
			os.Marshal(m_dwInitAttrPhysicsDefence);
			os.Marshal(m_dwInitAttrMagicalDefence);
			os.Marshal(m_dwAttrMaxHP);
			os.Marshal(m_dwAttrPhysicsAttack);
			os.Marshal(m_dwAttrMagicalAttack);
			os.Marshal(m_dwAttrPhysicsDefence);
			os.Marshal(m_dwAttrMagicalDefence);
			os.Marshal(m_dwEquipExp);
			// The cost is a signed int while every other numeric field is uint, so the peer must
			// read it as a signed value. Changing either side alone misreads this field.
			os.Marshal(m_nEquipCost);
			return os;
		}

		/// <summary>
		/// U the nmarshal.
		/// </summary>
		/// <returns>The nmarshal.</returns>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			// The read order must mirror Marshal. The enum values are read through the concrete
			// stream, matching the way they were written.
			os.UnMarshal(ref m_dwEquipID);
			_os_.UnMarshal(ref m_eEquipPart);
			_os_.UnMarshal(ref m_eEquipQuality);
			os.UnMarshal(ref m_dwInitAttrMaxHP);
			os.UnMarshal(ref m_dwInitAttrPhysicsAttack);
			os.UnMarshal(ref m_dwInitAttrMagicalAttack);
			os.UnMarshal(ref m_dwInitAttrPhysicsDefence);
			os.UnMarshal(ref m_dwInitAttrMagicalDefence);
			os.UnMarshal(ref m_dwAttrMaxHP);
			os.UnMarshal(ref m_dwAttrPhysicsAttack);
			os.UnMarshal(ref m_dwAttrMagicalAttack);
			os.UnMarshal(ref m_dwAttrPhysicsDefence);
			os.UnMarshal(ref m_dwAttrMagicalDefence);
			os.UnMarshal(ref m_dwEquipExp);
			os.UnMarshal(ref m_nEquipCost);
			return os;
		}

		/// <summary>
		/// Marshals the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="sb">Sb.</param>
		public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
		{
			CStringBuilder _sb_ = (CStringBuilder)sb;
			sb.Marshal("EquipCfg{");
			sb.Marshal("m_dwEquipID = ");
			sb.Marshal(m_dwEquipID);
			sb.Marshal(", m_eEquipPart = ");
			// The enum is printed by name through ToString. A value with no defined name prints as
			// its number.
			sb.Marshal(m_eEquipPart.ToString());
			sb.Marshal(", m_eEquipQuality = ");
			sb.Marshal(m_eEquipQuality.ToString());
			sb.Marshal(", m_dwInitAttrMaxHP = ");
			sb.Marshal(m_dwInitAttrMaxHP);
			sb.Marshal(", m_dwInitAttrPhysicsAttack = ");
			sb.Marshal(m_dwInitAttrPhysicsAttack);
			sb.Marshal(", m_dwInitAttrMagicalAttack = ");
			sb.Marshal(m_dwInitAttrMagicalAttack);
			sb.Marshal(", m_dwInitAttrPhysicsDefence = ");
			sb.Marshal(m_dwInitAttrPhysicsDefence);
			sb.Marshal(", m_dwInitAttrMagicalDefence = ");
			sb.Marshal(m_dwInitAttrMagicalDefence);
			sb.Marshal(", m_dwAttrMaxHP = ");
			sb.Marshal(m_dwAttrMaxHP);
			sb.Marshal(", m_dwAttrPhysicsAttack = ");
			sb.Marshal(m_dwAttrPhysicsAttack);
			sb.Marshal(", m_dwAttrMagicalAttack = ");
			sb.Marshal(m_dwAttrMagicalAttack);
			sb.Marshal(", m_dwAttrPhysicsDefence = ");
			sb.Marshal(m_dwAttrPhysicsDefence);
			sb.Marshal(", m_dwAttrMagicalDefence = ");
			sb.Marshal(m_dwAttrMagicalDefence);
			sb.Marshal(", m_dwEquipExp = ");
			sb.Marshal(m_dwEquipExp);
			sb.Marshal(", m_nEquipCost = ");
			sb.Marshal(m_nEquipCost);
			sb.Marshal("}");
			return sb;
		}
	}

	/// <summary>
	/// Equip grow cfg.
	/// </summary>
	public class EquipGrowCfg : OBBENOR.CData
	{
		public ushort m_wEquipQuality;
		/// <summary>
		/// Initializes a new instance of the <see cref="EquipGrowCfg"/> class.
		/// </summary>
		public EquipGrowCfg()
		{
			m_wEquipQuality = 0;
			m_dwQualityExp = 0;
		}

		public uint m_dwQualityExp;
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public override void Clear()
		{
			m_wEquipQuality = 0;
			m_dwQualityExp = 0;
		}

		/// <summary>
		/// Creates the data.
		/// </summary>
		/// <returns>The data.</returns>
		public override OBBENOR.CData CreateData()
		{
			return new EquipGrowCfg();
		}

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public override OBBENOR.CData Clone()
		{
			OBBENOR.IOctetsStream _os_ = new COctetsStream();
			OBBENOR.CData _v_ = CreateData();
			_os_.Marshal(this);
			_os_.UnMarshal(_v_);
			return _v_;
		}

		/// <summary>
		/// Marshal the specified os.
		/// </summary>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			// A ushort quality is written before a uint experience value. The widths must match
			// the peer, because a width change moves every later byte.
			os.Marshal(m_wEquipQuality);
			os.Marshal(m_dwQualityExp);
			return os;
		}

		/// <summary>
		/// U the nmarshal.
		/// </summary>
		/// <returns>The nmarshal.</returns>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			// The reads mirror Marshal in order and in width: ushort first, then uint.
			os.UnMarshal(ref m_wEquipQuality);
			os.UnMarshal(ref m_dwQualityExp);
			return os;
		}

		/// <summary>
		/// Marshals the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="sb">Sb.</param>
		public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
		{
			CStringBuilder _sb_ = (CStringBuilder)sb;
			sb.Marshal("EquipGrowCfg{");
			sb.Marshal("m_wEquipQuality = ");
			sb.Marshal(m_wEquipQuality);
			sb.Marshal(", m_dwQualityExp = ");
			sb.Marshal(m_dwQualityExp);
			sb.Marshal("}");
			return sb;
		}
	}

	/// <summary>
	/// Equip level cfg.
	/// </summary>
	public class EquipLevelCfg : OBBENOR.CData
	{
		public ushort m_wEquipLevel;
		/// <summary>
		/// Initializes a new instance of the <see cref="EquipLevelCfg"/> class.
		/// </summary>
		public EquipLevelCfg()
		{
			m_wEquipLevel = 0;
			m_nLevelUpCost = 0;
		}

		public int m_nLevelUpCost;
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public override void Clear()
		{
			m_wEquipLevel = 0;
			m_nLevelUpCost = 0;
		}

		/// <summary>
		/// Creates the data.
		/// </summary>
		/// <returns>The data.</returns>
		public override OBBENOR.CData CreateData()
		{
			return new EquipLevelCfg();
		}

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public override OBBENOR.CData Clone()
		{
			OBBENOR.IOctetsStream _os_ = new COctetsStream();
			OBBENOR.CData _v_ = CreateData();
			_os_.Marshal(this);
			_os_.UnMarshal(_v_);
			return _v_;
		}

		/// <summary>
		/// Marshal the specified os.
		/// </summary>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			// A ushort level is written before a signed int cost. Both width and signedness are
			// part of the wire format.
			os.Marshal(m_wEquipLevel);
			os.Marshal(m_nLevelUpCost);
			return os;
		}

		/// <summary>
		/// U the nmarshal.
		/// </summary>
		/// <returns>The nmarshal.</returns>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			os.UnMarshal(ref m_wEquipLevel);
			os.UnMarshal(ref m_nLevelUpCost);
			return os;
		}

		/// <summary>
		/// Marshals the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="sb">Sb.</param>
		public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
		{
			CStringBuilder _sb_ = (CStringBuilder)sb;
			sb.Marshal("EquipLevelCfg{");
			sb.Marshal("m_wEquipLevel = ");
			sb.Marshal(m_wEquipLevel);
			sb.Marshal(", m_nLevelUpCost = ");
			sb.Marshal(m_nLevelUpCost);
			sb.Marshal("}");
			return sb;
		}
	}

	/// <summary>
	/// Equip levelup req arg.
	/// </summary>
	public class EquipLevelupReqArg : OBBENOR.CData
	{
		/// <summary>
		/// A new request has role zero, part NONE and the flag off until the caller sets them.
		/// </summary>
		public uint m_dwRoleID;
		/// <summary>
		/// Initializes a new instance of the <see cref="EquipLevelupReqArg"/> class.
		/// </summary>
		public EquipLevelupReqArg()
		{
			m_dwRoleID = 0;
			m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
			// The flag defaults to false on construction and after Clear.
			m_bOnce = false;
		}

		public EEquipPart m_eEquipPart;
		public bool m_bOnce;
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public override void Clear()
		{
			m_dwRoleID = 0;
			m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
			m_bOnce = false;
		}

		/// <summary>
		/// Creates the data.
		/// </summary>
		/// <returns>The data.</returns>
		public override OBBENOR.CData CreateData()
		{
			return new EquipLevelupReqArg();
		}

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public override OBBENOR.CData Clone()
		{
			OBBENOR.IOctetsStream _os_ = new COctetsStream();
			OBBENOR.CData _v_ = CreateData();
			_os_.Marshal(this);
			_os_.UnMarshal(_v_);
			return _v_;
		}

		/// <summary>
		/// Marshal the specified os.
		/// </summary>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			// The order is role, part, flag. The bool is written as its own value, so the peer
			// must read a bool at this position.
			os.Marshal(m_dwRoleID);
			_os_.Marshal(m_eEquipPart);
			os.Marshal(m_bOnce);
			return os;
		}

		/// <summary>
		/// U the nmarshal.
		/// </summary>
		/// <returns>The nmarshal.</returns>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			os.UnMarshal(ref m_dwRoleID);
			_os_.UnMarshal(ref m_eEquipPart);
			os.UnMarshal(ref m_bOnce);
			return os;
		}

		/// <summary>
		/// Marshals the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="sb">Sb.</param>
		public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
		{
			CStringBuilder _sb_ = (CStringBuilder)sb;
			sb.Marshal("EquipLevelupReqArg{");
			sb.Marshal("m_dwRoleID = ");
			sb.Marshal(m_dwRoleID);
			sb.Marshal(", m_eEquipPart = ");
			sb.Marshal(m_eEquipPart.ToString());
			sb.Marshal(", m_bOnce = ");
			sb.Marshal(m_bOnce);
			sb.Marshal("}");
			return sb;
		}
	}

	/// <summary>
	/// Equip levelup req res.
	/// </summary>
	public class EquipLevelupReqRes : OBBENOR.CData
	{
		public ECliRetCode m_eErrCode;
		/// <summary>
		/// Initializes a new instance of the <see cref="EquipLevelupReqRes"/> class.
		/// </summary>
		public EquipLevelupReqRes()
		{
			// A freshly built or cleared response already carries ECRC_SUCCESS. A reply whose
			// error code is never assigned therefore reads as a success.
			m_eErrCode = ECliRetCode.ECRC_SUCCESS;
			m_wEquipLevel = 0;
			m_wLevelUpCount = 0;
			m_wBaojiCount = 0;
			m_nSaveGold = 0;
		}

		public ushort m_wEquipLevel;
		public ushort m_wLevelUpCount;
		public ushort m_wBaojiCount;
		public int m_nSaveGold;
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public override void Clear()
		{
			// Clear restores ECRC_SUCCESS, the same value the constructor sets, so a reused
			// response looks like a success until the code is assigned.
			m_eErrCode = ECliRetCode.ECRC_SUCCESS;
			m_wEquipLevel = 0;
			m_wLevelUpCount = 0;
			m_wBaojiCount = 0;
			m_nSaveGold = 0;
		}

		/// <summary>
		/// Creates the data.
		/// </summary>
		/// <returns>The data.</returns>
		public override OBBENOR.CData CreateData()
		{
			return new EquipLevelupReqRes();
		}

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public override OBBENOR.CData Clone()
		{
			OBBENOR.IOctetsStream _os_ = new COctetsStream();
			OBBENOR.CData _v_ = CreateData();
			_os_.Marshal(this);
			_os_.UnMarshal(_v_);
			return _v_;
		}

		/// <summary>
		/// Marshal the specified os.
		/// </summary>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			// The error code comes first on the wire and is read first in UnMarshal. It goes
			// through the concrete stream because it is an enum.
			_os_.Marshal(m_eErrCode);
			os.Marshal(m_wEquipLevel);
			os.Marshal(m_wLevelUpCount);
			os.Marshal(m_wBaojiCount);
			// The saved gold is a signed int after three ushort counters. Each width must match
			// the peer exactly.
			os.Marshal(m_nSaveGold);
			return os;
		}

		/// <summary>
		/// U the nmarshal.
		/// </summary>
		/// <returns>The nmarshal.</returns>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			_os_.UnMarshal(ref m_eErrCode);
			os.UnMarshal(ref m_wEquipLevel);
			os.UnMarshal(ref m_wLevelUpCount);
			os.UnMarshal(ref m_wBaojiCount);
			os.UnMarshal(ref m_nSaveGold);
			return os;
		}

		/// <summary>
		/// Marshals the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="sb">Sb.</param>
		public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
		{
			CStringBuilder _sb_ = (CStringBuilder)sb;
			sb.Marshal("EquipLevelupReqRes{");
			sb.Marshal("m_eErrCode = ");
			sb.Marshal(m_eErrCode.ToString());
			sb.Marshal(", m_wEquipLevel = ");
			sb.Marshal(m_wEquipLevel);
			sb.Marshal(", m_wLevelUpCount = ");
			sb.Marshal(m_wLevelUpCount);
			sb.Marshal(", m_wBaojiCount = ");
			sb.Marshal(m_wBaojiCount);
			sb.Marshal(", m_nSaveGold = ");
			sb.Marshal(m_nSaveGold);
			sb.Marshal("}");
			return sb;
		}
	}

	/// <summary>
	/// Equip refining req arg.
	/// </summary>
	public class EquipRefiningReqArg : OBBENOR.CData
	{
		public uint m_dwRoleID;
		/// <summary>
		/// Initializes a new instance of the <see cref="EquipRefiningReqArg"/> class.
		/// </summary>
		public EquipRefiningReqArg()
		{
			m_dwRoleID = 0;
			m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
			// The map starts empty and is never replaced. Clear empties this same instance, and
			// UnMarshal fills it in place, which keeps the field non-null.
			m_oEquipIDMap = new SortedDictionary<uint, uint>();
		}

		public EEquipPart m_eEquipPart;
		public SortedDictionary<uint, uint> m_oEquipIDMap;
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public override void Clear()
		{
			m_dwRoleID = 0;
			m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
			// Clear empties the existing map instead of allocating a new one, so any outside code
			// holding a reference to this dictionary sees it become empty.
			m_oEquipIDMap.Clear();
		}

		/// <summary>
		/// Creates the data.
		/// </summary>
		/// <returns>The data.</returns>
		public override OBBENOR.CData CreateData()
		{
			return new EquipRefiningReqArg();
		}

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public override OBBENOR.CData Clone()
		{
			OBBENOR.IOctetsStream _os_ = new COctetsStream();
			OBBENOR.CData _v_ = CreateData();
			_os_.Marshal(this);
			_os_.UnMarshal(_v_);
			return _v_;
		}

		/// <summary>
		/// Marshal the specified os.
		/// </summary>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			// The order is role, part, map. The map is written last through the concrete stream.
			os.Marshal(m_dwRoleID);
			_os_.Marshal(m_eEquipPart);
			// The map is written through the concrete stream, so this cast must succeed here even
			// though the other fields only use the interface. Any stream that is not a
			// COctetsStream makes the cast throw InvalidCastException before anything is written.
			_os_.Marshal(m_oEquipIDMap);
			return os;
		}

		/// <summary>
		/// U the nmarshal.
		/// </summary>
		/// <returns>The nmarshal.</returns>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			os.UnMarshal(ref m_dwRoleID);
			_os_.UnMarshal(ref m_eEquipPart);
			// The entries are read into the existing dictionary instance rather than a new one, so
			// the field must not be null when UnMarshal is called. The constructor and Clear both
			// keep it non-null.
			_os_.UnMarshal(m_oEquipIDMap);
			return os;
		}

		/// <summary>
		/// Marshals the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="sb">Sb.</param>
		public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
		{
			CStringBuilder _sb_ = (CStringBuilder)sb;
			sb.Marshal("EquipRefiningReqArg{");
			sb.Marshal("m_dwRoleID = ");
			sb.Marshal(m_dwRoleID);
			sb.Marshal(", m_eEquipPart = ");
			sb.Marshal(m_eEquipPart.ToString());
			sb.Marshal(", m_oEquipIDMap = ");
			// The dictionary is printed through the concrete builder, so this cast must succeed
			// for MarshalString to work with this record.
			_sb_.Marshal(m_oEquipIDMap);
			sb.Marshal("}");
			return sb;
		}
	}

	/// <summary>
	/// Equip refining req res.
	/// </summary>
	public class EquipRefiningReqRes : OBBENOR.CData
	{
		public ECliRetCode m_eErrCode;
		/// <summary>
		/// Initializes a new instance of the <see cref="EquipRefiningReqRes"/> class.
		/// </summary>
		public EquipRefiningReqRes()
		{
			// A new response reports success, no equipment ID, zero experience, and no evolution
			// until the handler fills it in.
			m_eErrCode = ECliRetCode.ECRC_SUCCESS;
			m_dwEquipID = 0;
			m_dwEquipExp = 0;
			m_bEvolutionSuccess = false;
		}

		public uint m_dwEquipID;
		public uint m_dwEquipExp;
		public bool m_bEvolutionSuccess;
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public override void Clear()
		{
			m_eErrCode = ECliRetCode.ECRC_SUCCESS;
			m_dwEquipID = 0;
			m_dwEquipExp = 0;
			m_bEvolutionSuccess = false;
		}

		/// <summary>
		/// Creates the data.
		/// </summary>
		/// <returns>The data.</returns>
		public override OBBENOR.CData CreateData()
		{
			return new EquipRefiningReqRes();
		}

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public override OBBENOR.CData Clone()
		{
			OBBENOR.IOctetsStream _os_ = new COctetsStream();
			OBBENOR.CData _v_ = CreateData();
			_os_.Marshal(this);
			_os_.UnMarshal(_v_);
			return _v_;
		}

		/// <summary>
		/// Marshal the specified os.
		/// </summary>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			// The order is error code, ID, experience, flag. UnMarshal reads them in the same
			// sequence.
			_os_.Marshal(m_eErrCode);
			os.Marshal(m_dwEquipID);
			os.Marshal(m_dwEquipExp);
			os.Marshal(m_bEvolutionSuccess);
			return os;
		}

		/// <summary>
		/// U the nmarshal.
		/// </summary>
		/// <returns>The nmarshal.</returns>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			_os_.UnMarshal(ref m_eErrCode);
			os.UnMarshal(ref m_dwEquipID);
			os.UnMarshal(ref m_dwEquipExp);
			os.UnMarshal(ref m_bEvolutionSuccess);
			return os;
		}

		/// <summary>
		/// Marshals the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="sb">Sb.</param>
		public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
		{
			CStringBuilder _sb_ = (CStringBuilder)sb;
			sb.Marshal("EquipRefiningReqRes{");
			sb.Marshal("m_eErrCode = ");
			sb.Marshal(m_eErrCode.ToString());
			sb.Marshal(", m_dwEquipID = ");
			sb.Marshal(m_dwEquipID);
			sb.Marshal(", m_dwEquipExp = ");
			sb.Marshal(m_dwEquipExp);
			sb.Marshal(", m_bEvolutionSuccess = ");
			sb.Marshal(m_bEvolutionSuccess);
			sb.Marshal("}");
			return sb;
		}
	}

	/// <summary>
	/// Hero equip cfg.
	/// </summary>
	public class HeroEquipCfg : OBBENOR.CData
	{
		public ushort m_wEquipNumber;
		/// <summary>
		/// Initializes a new instance of the <see cref="HeroEquipCfg"/> class.
		/// </summary>
		public HeroEquipCfg()
		{
			m_wEquipNumber = 0;
			// The map is keyed by quality and sorted by the enum's value, so iteration and
			// printing follow quality order. There is at most one AllEquip entry per quality.
			m_oQualityEquip = new SortedDictionary<EQuality, AllEquip>();
		}

		public SortedDictionary<EQuality, AllEquip> m_oQualityEquip;
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public override void Clear()
		{
			m_wEquipNumber = 0;
			// Clear empties the existing map instance instead of replacing it, so UnMarshal can
			// later fill it in place.
			m_oQualityEquip.Clear();
		}

		/// <summary>
		/// Creates the data.
		/// </summary>
		/// <returns>The data.</returns>
		public override OBBENOR.CData CreateData()
		{
			return new HeroEquipCfg();
		}

		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>The clone.</returns>
		public override OBBENOR.CData Clone()
		{
			OBBENOR.IOctetsStream _os_ = new COctetsStream();
			OBBENOR.CData _v_ = CreateData();
			_os_.Marshal(this);
			_os_.UnMarshal(_v_);
			return _v_;
		}

		/// <summary>
		/// Marshal the specified os.
		/// </summary>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			// The ushort count is written before the map. The count is a separate field and is not
			// derived from the map's size.
			os.Marshal(m_wEquipNumber);
			_os_.Marshal(m_oQualityEquip);
			return os;
		}

		/// <summary>
		/// U the nmarshal.
		/// </summary>
		/// <returns>The nmarshal.</returns>
		/// <param name="os">Os.</param>
		public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
		{
			COctetsStream _os_ = (COctetsStream)os;
			os.UnMarshal(ref m_wEquipNumber);
			// The entries are read into the existing dictionary instance, so it must be non-null,
			// which the constructor guarantees.
			_os_.UnMarshal(m_oQualityEquip);
			return os;
		}

		/// <summary>
		/// Marshals the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="sb">Sb.</param>
		public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
		{
			CStringBuilder _sb_ = (CStringBuilder)sb;
			sb.Marshal("HeroEquipCfg{");
			sb.Marshal("m_wEquipNumber = ");
			sb.Marshal(m_wEquipNumber);
			sb.Marshal(", m_oQualityEquip = ");
			_sb_.Marshal(m_oQualityEquip);
			sb.Marshal("}");
			return sb;
		}
	}
