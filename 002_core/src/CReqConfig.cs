/*
 * Defines CData message and record types that carry state through a binary COctetsStream. The
 * constructor and Clear set the same defaults. Marshal writes the fields in a fixed order and
 * UnMarshal reads them back in that same order. MarshalString writes a readable dump wrapped in
 * braces. Clone copies an object by writing it into a fresh stream and reading that into a new
 * instance from CreateData, so it depends on Marshal and UnMarshal staying in step field for
 * field. Some types hold other CData objects or lists of them, and these are handed to the stream
 * as whole values.
 */
using System;using System.Collections;using System.Collections.Generic;using OBBENOR;

using uint8 = System.Byte;	using uint16 = System.UInt16;   using uint32 = System.UInt32;   using uint64 = System.UInt64;
using int8 = System.SByte;		using int16 = System.Int16;     using int32 = System.Int32;     using int64 = System.Int64;
using compkey = System.UInt64;  using ulsize_t = System.UInt64; using ldsize_t = System.Int64;
 using real = System.Double;	using str = System.String;  	using time = System.DateTime;  
using VecVec2 = System.Collections.Generic.List<System.Collections.Generic.List<int>>;
using VecBool = System.Collections.Generic.List<bool>;                      using VecUint8 = System.Collections.Generic.List<byte>;     using VecInt8 = System.Collections.Generic.List<sbyte>;
 using VecUint16 = System.Collections.Generic.List<ushort>;				using VecInt16 = System.Collections.Generic.List<short>;
using VecUint32 = System.Collections.Generic.List<uint>;                    using VecInt32 = System.Collections.Generic.List<int>;
using VecUint64 = System.Collections.Generic.List<ulong>;				using VecInt64 = System.Collections.Generic.List<long>;
using VecReal = System.Collections.Generic.List<double>;         using VecStr = System.Collections.Generic.List<string>;     using VecTime = System.Collections.Generic.List<System.DateTime>;
/// <summary>
/// 突破信息
/// </summary>
public class BreakThoughInfo:CData
{
	#region MemberList
	public byte m_btLayer;	///<突破层
	public byte m_btHole;	///<突破孔
	public ushort m_wBuffLevel;	///<增幅等级
	/// <summary>
	/// 奖励情况
	/// </summary>
	public OBBENOR.SortedSet<byte> m_oAwardStat;	///< 0未领取 1已领取
	#endregion
	
	/// <summary>
	/// Allocates the award set here because UnMarshal fills it in place through a non-ref call and
	/// Clear empties it rather than replacing it, so both need an existing set.
	/// </summary>
	public BreakThoughInfo ()
	{
		m_btLayer = 0;
		m_btHole = 0;
		m_wBuffLevel = 0;
		m_oAwardStat = new OBBENOR.SortedSet<byte>();
	}
	/// <summary>
	/// Restores the constructor values but keeps the same award set object, so any holder of a
	/// reference to that set sees it emptied rather than swapped out.
	/// </summary>
	public override void Clear()
	{
		m_btLayer = 0;
		m_btHole = 0;
		m_wBuffLevel = 0;
		m_oAwardStat.Clear();
	}
	/// <summary>
	/// Clone uses this as the target of the copy, so it must return this exact type or the fields
	/// read back would not match the layout that Marshal wrote.
	/// </summary>
	public override CData CreateData()
	{
		return new BreakThoughInfo();
	}
	/// <summary>
	/// Copies by writing the current fields into a new COctetsStream and reading them into a fresh
	/// instance from CreateData. The copy therefore gets its own award set, and a field left out of
	/// Marshal or UnMarshal would come back at its default.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal( this );
		os.UnMarshal( clone );
		return clone;
	}
	/// <summary>
	/// Writes layer, hole, buff level and then the award set. The stream holds no field names, so
	/// UnMarshal must read the same four values in exactly this order. The cast throws
	/// InvalidCastException for any IOctetsStream that is not a COctetsStream, before anything is
	/// written.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.Marshal( m_btLayer );
		os.Marshal( m_btHole );
		os.Marshal( m_wBuffLevel );
		os.Marshal( m_oAwardStat );
		return os_;
	}
	/// <summary>
	/// Value fields are read through ref so the stream assigns them directly, while the award set
	/// is passed as the existing object and filled in place.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.UnMarshal( ref m_btLayer );
		os.UnMarshal( ref m_btHole );
		os.UnMarshal( ref m_wBuffLevel );
		os.UnMarshal( m_oAwardStat );
		return os_;
	}
	
	/// <summary>
	/// Builds a one-line dump such as BreakThoughInfo{m_btLayer = 3, m_btHole = 1, m_wBuffLevel =
	/// 2, m_oAwardStat = …}. It returns the same builder it was given so calls can be chained.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb_)
	{
		CStringBuilder sb=( CStringBuilder )sb_;
		sb.Marshal( "BreakThoughInfo{" );
		sb.Marshal( "m_btLayer = ");
		// The byte fields are cast to int so the int overload of the builder's Marshal is chosen
		// for them.
		sb.Marshal( ( int )m_btLayer );
		sb.Marshal( ", m_btHole = ");
		sb.Marshal( ( int )m_btHole );
		sb.Marshal( ", m_wBuffLevel = ");
		sb.Marshal( m_wBuffLevel );
		sb.Marshal( ", m_oAwardStat = ");
		sb.Marshal( m_oAwardStat );
		sb.Marshal( "}" );
		return sb_;
	}
	
	
};

/// <summary>
/// 突破信息 
/// </summary>
public class BreakThoughRes:CData
{
	#region MemberList
	public ECliRetCode m_eResult;	/// 结果
	public BreakThoughInfo m_oInfo;	/// 突破信息
	#endregion
	
	/// <summary>
	/// Defaults the result to ECRC_SUCCESS and creates the nested info object, which both UnMarshal
	/// and Clear reuse rather than reallocate.
	/// </summary>
	public BreakThoughRes ()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oInfo = new BreakThoughInfo();
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// Clears the nested info in place, so the same BreakThoughInfo instance survives a reset.
		m_oInfo.Clear();
	}
	public override CData CreateData()
	{
		return new BreakThoughRes();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal( this );
		os.UnMarshal( clone );
		return clone;
	}
	public override IOctetsStream Marshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		// Writes the result code first and then the whole nested info object. A change to
		// BreakThoughInfo's Marshal order therefore also changes what this message puts on the
		// stream.
		os.Marshal( m_eResult );
		os.Marshal( m_oInfo );
		return os_;
	}
	/// <summary>
	/// Mirrors Marshal by reading the result code and then filling the existing nested info object.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.UnMarshal( ref m_eResult );
		os.UnMarshal( m_oInfo );
		return os_;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb_)
	{
		CStringBuilder sb=( CStringBuilder )sb_;
		sb.Marshal( "BreakThoughRes{" );
		sb.Marshal( "m_eResult = ");
		// The enum is written by name through ToString, so the dump shows the member name. A value
		// with no defined member prints as its number.
		sb.Marshal( m_eResult.ToString() );
		sb.Marshal( ", m_oInfo = ");
		sb.Marshal( m_oInfo );
		sb.Marshal( "}" );
		return sb_;
	}
	
	
};

/// <summary>
/// 孔
/// </summary>
public class BreakThroughCfg:CData
{
	#region MemberList
	/// <summary>
	/// 英雄id
	/// </summary>
	public uint m_dwHeroID;
	/// <summary>
	/// BuffID
	/// </summary>
	public ushort m_wBuffID;
	/// <summary>
	/// 孔
	/// </summary>
	public List<HoleCfg> m_oHoles;
	#endregion
	
	/// <summary>
	/// Starts with both ids at zero and an empty hole list. The list must exist because UnMarshal
	/// fills it in place.
	/// </summary>
	public BreakThroughCfg ()
	{
		m_dwHeroID = 0;
		m_wBuffID = 0;
		m_oHoles = new List<HoleCfg>();
	}
	public override void Clear()
	{
		m_dwHeroID = 0;
		m_wBuffID = 0;
		m_oHoles.Clear();
	}
	public override CData CreateData()
	{
		return new BreakThroughCfg();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal( this );
		os.UnMarshal( clone );
		return clone;
	}
	public override IOctetsStream Marshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.Marshal( m_dwHeroID );
		os.Marshal( m_wBuffID );
		// The hole list goes last, after the two scalar ids, and UnMarshal reads it back at the
		// same position.
		os.Marshal( m_oHoles );
		return os_;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.UnMarshal( ref m_dwHeroID );
		os.UnMarshal( ref m_wBuffID );
		os.UnMarshal( m_oHoles );
		return os_;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb_)
	{
		CStringBuilder sb=( CStringBuilder )sb_;
		sb.Marshal( "BreakThroughCfg{" );
		sb.Marshal( "m_dwHeroID = ");
		sb.Marshal( m_dwHeroID );
		sb.Marshal( ", m_wBuffID = ");
		sb.Marshal( m_wBuffID );
		sb.Marshal( ", m_oHoles = ");
		sb.Marshal( m_oHoles );
		sb.Marshal( "}" );
		return sb_;
	}
	
	
};

/// <summary>
/// 请求领取等级奖励
/// </summary>
public class BuyLevelRewardArg:CData
{
	#region MemberList
	public ushort m_wLevel;	/// 请求领取等级奖励的等级
	#endregion
	
	public BuyLevelRewardArg ()
	{
		m_wLevel = 0;
	}
	public override void Clear()
	{
		m_wLevel = 0;
	}
	public override CData CreateData()
	{
		return new BuyLevelRewardArg();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal( this );
		os.UnMarshal( clone );
		return clone;
	}
	/// <summary>
	/// Only the requested level goes on the stream, as a single ushort, so this request can carry
	/// levels from 0 to 65535.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.Marshal( m_wLevel );
		return os_;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.UnMarshal( ref m_wLevel );
		return os_;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb_)
	{
		CStringBuilder sb=( CStringBuilder )sb_;
		sb.Marshal( "BuyLevelRewardArg{" );
		sb.Marshal( "m_wLevel = ");
		sb.Marshal( m_wLevel );
		sb.Marshal( "}" );
		return sb_;
	}
	
	
};

/// <summary>
/// 领取等级奖励的结果
/// </summary>
public class BuyLevelRewardRes:CData
{
	#region MemberList
	public bool m_bSucceed;	/// 是否成功
	#endregion
	
	public BuyLevelRewardRes ()
	{
		// Defaults to false, so a newly built or cleared result reports failure until it is set.
		m_bSucceed = false;
	}
	public override void Clear()
	{
		m_bSucceed = false;
	}
	public override CData CreateData()
	{
		return new BuyLevelRewardRes();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal( this );
		os.UnMarshal( clone );
		return clone;
	}
	public override IOctetsStream Marshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.Marshal( m_bSucceed );
		return os_;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.UnMarshal( ref m_bSucceed );
		return os_;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb_)
	{
		CStringBuilder sb=( CStringBuilder )sb_;
		sb.Marshal( "BuyLevelRewardRes{" );
		sb.Marshal( "m_bSucceed = ");
		sb.Marshal( m_bSucceed );
		sb.Marshal( "}" );
		return sb_;
	}
	
	
};

/// <summary>
/// 请求人物购买体力
/// </summary>
public class BuyTiLiReqArg:CData
{
	#region MemberList
	#endregion
	
	/// <summary>
	/// Has no fields, so the constructor and Clear have nothing to set, and Marshal and UnMarshal
	/// write and read nothing.
	/// </summary>
	public BuyTiLiReqArg ()
	{
	}
	public override void Clear()
	{
	}
	public override CData CreateData()
	{
		return new BuyTiLiReqArg();
	}
	public override CData Clone()
	{
		// Clone still goes through a stream, and with no fields the result is just a new empty
		// instance.
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal( this );
		os.UnMarshal( clone );
		return clone;
	}
	public override IOctetsStream Marshal(IOctetsStream os_)
	{
		// The cast still runs although nothing is written, so a stream that is not a COctetsStream
		// throws here just as it does in the other types.
		COctetsStream os=( COctetsStream )os_;
		return os_;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		return os_;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb_)
	{
		CStringBuilder sb=( CStringBuilder )sb_;
		sb.Marshal( "BuyTiLiReqArg{" );
		sb.Marshal( "}" );
		return sb_;
	}
	
	
};

/// <summary>
/// 购买体力的响应
/// </summary>
public class BuyTiLiReqRes:CData
{
	#region MemberList
	public ECliRetCode m_eErrCode;	/// 错误码
	public ushort m_wCurBuyCount;	/// 当前购买次数
	#endregion
	
	public BuyTiLiReqRes ()
	{
		// The error code defaults to ECRC_SUCCESS and the purchase count to zero, so an untouched
		// response reads as a success with no purchases.
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wCurBuyCount = 0;
	}
	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wCurBuyCount = 0;
	}
	public override CData CreateData()
	{
		return new BuyTiLiReqRes();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal( this );
		os.UnMarshal( clone );
		return clone;
	}
	public override IOctetsStream Marshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		// The error code comes before the purchase count on the stream, and UnMarshal reads them
		// in the same order.
		os.Marshal( m_eErrCode );
		os.Marshal( m_wCurBuyCount );
		return os_;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.UnMarshal( ref m_eErrCode );
		os.UnMarshal( ref m_wCurBuyCount );
		return os_;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb_)
	{
		CStringBuilder sb=( CStringBuilder )sb_;
		sb.Marshal( "BuyTiLiReqRes{" );
		sb.Marshal( "m_eErrCode = ");
		sb.Marshal( m_eErrCode.ToString() );
		sb.Marshal( ", m_wCurBuyCount = ");
		sb.Marshal( m_wCurBuyCount );
		sb.Marshal( "}" );
		return sb_;
	}
	
	
};

/// <summary>
/// 请求购买VIP周包
/// </summary>
public class BuyVipWeekPackageArg:CData
{
	#region MemberList
	public ushort m_wVipLevel;	/// 请求购买VIP周包的等级
	#endregion
	
	public BuyVipWeekPackageArg ()
	{
		m_wVipLevel = 0;
	}
	public override void Clear()
	{
		m_wVipLevel = 0;
	}
	public override CData CreateData()
	{
		return new BuyVipWeekPackageArg();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal( this );
		os.UnMarshal( clone );
		return clone;
	}
	public override IOctetsStream Marshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		// Has the same single-ushort layout as the level-reward request, carrying the VIP level
		// from 0 to 65535.
		os.Marshal( m_wVipLevel );
		return os_;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.UnMarshal( ref m_wVipLevel );
		return os_;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb_)
	{
		CStringBuilder sb=( CStringBuilder )sb_;
		sb.Marshal( "BuyVipWeekPackageArg{" );
		sb.Marshal( "m_wVipLevel = ");
		sb.Marshal( m_wVipLevel );
		sb.Marshal( "}" );
		return sb_;
	}
	
	
};

/// <summary>
/// 购买VIP周包的结果
/// </summary>
public class BuyVipWeekPackageRes:CData
{
	#region MemberList
	public ECliRetCode m_eResult;	/// 结果
	#endregion
	
	public BuyVipWeekPackageRes ()
	{
		// The result defaults to ECRC_SUCCESS, so a response whose result is never assigned
		// reports success.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override CData CreateData()
	{
		return new BuyVipWeekPackageRes();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal( this );
		os.UnMarshal( clone );
		return clone;
	}
	public override IOctetsStream Marshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.Marshal( m_eResult );
		return os_;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.UnMarshal( ref m_eResult );
		return os_;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb_)
	{
		CStringBuilder sb=( CStringBuilder )sb_;
		sb.Marshal( "BuyVipWeekPackageRes{" );
		sb.Marshal( "m_eResult = ");
		sb.Marshal( m_eResult.ToString() );
		sb.Marshal( "}" );
		return sb_;
	}
	
	
};

/// <summary>
/// 充值信息
/// </summary>
public class ChargeInfo:CData
{
	#region MemberList
	public ulong m_qwChargeFen;	/// 充值分
	public ulong m_qwNextChargeSn;	/// 下次充值的流水号
	public List<ChargeLog> m_oVecChargeLog;	/// 充值的记录
	public ulong m_qwFirstChargeTotalReward;	/// 首次充值总共的奖励比例
	public ulong m_qwFirstChargeHasReward;	/// 首次充值已领取的奖励比例
	public OBBENOR.SortedSet<uint> m_oSetFirstChargeRecord;	/// 首次充值已领取的记录
	public uint m_dwMonthCardEndTime;	/// 月卡结束的时间
	public uint m_dwLastGaveMonthCardPackageTime;	/// 上次领取月卡大礼包的时间
	public bool m_bHasForeverCard;	/// 是否拥有至尊月卡
	public uint m_dwLastGaveForeverCardPackageTime;	/// 上次领取至尊月卡奖励的时间
	public ulong m_qwChargeFenByPlam;	/// 通过软件方接入的充值分
	public uint m_dwFristChargeRewardTime;	/// 首冲活动领奖时间
	public uint m_dwTiliWeekCardEndTime;	/// 体力周卡的时间
	public uint m_dwLastTiliWeekCardGetTime;	/// 体力周卡的领奖时间
	#endregion
	
	/// <summary>
	/// Allocates the charge log list and the first-charge set here. Clear only empties them, and
	/// UnMarshal fills them in place, so both must exist before either call.
	/// </summary>
	public ChargeInfo ()
	{
		m_qwChargeFen = 0;
		m_qwNextChargeSn = 0;
		m_oVecChargeLog = new List<ChargeLog>();
		m_qwFirstChargeTotalReward = 0;
		m_qwFirstChargeHasReward = 0;
		m_oSetFirstChargeRecord = new OBBENOR.SortedSet<uint>();
		m_dwMonthCardEndTime = 0;
		m_dwLastGaveMonthCardPackageTime = 0;
		m_bHasForeverCard = false;
		m_dwLastGaveForeverCardPackageTime = 0;
		m_qwChargeFenByPlam = 0;
		m_dwFristChargeRewardTime = 0;
		m_dwTiliWeekCardEndTime = 0;
		m_dwLastTiliWeekCardGetTime = 0;
	}
	/// <summary>
	/// Resets all fourteen fields to their constructor values and keeps the two collection objects
	/// rather than replacing them.
	/// </summary>
	public override void Clear()
	{
		m_qwChargeFen = 0;
		m_qwNextChargeSn = 0;
		m_oVecChargeLog.Clear();
		m_qwFirstChargeTotalReward = 0;
		m_qwFirstChargeHasReward = 0;
		m_oSetFirstChargeRecord.Clear();
		m_dwMonthCardEndTime = 0;
		m_dwLastGaveMonthCardPackageTime = 0;
		m_bHasForeverCard = false;
		m_dwLastGaveForeverCardPackageTime = 0;
		m_qwChargeFenByPlam = 0;
		m_dwFristChargeRewardTime = 0;
		m_dwTiliWeekCardEndTime = 0;
		m_dwLastTiliWeekCardGetTime = 0;
	}
	public override CData CreateData()
	{
		return new ChargeInfo();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal( this );
		os.UnMarshal( clone );
		return clone;
	}
	/// <summary>
	/// Writes all fourteen fields in declaration order: ulong, uint and bool values, a ChargeLog
	/// list and a uint set. UnMarshal follows the same order. Adding a field to one method but not
	/// the other would shift every later value when it is read.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.Marshal( m_qwChargeFen );
		os.Marshal( m_qwNextChargeSn );
		// The whole log list is written inline, so the serialized size grows with each ChargeLog
		// entry it holds.
		os.Marshal( m_oVecChargeLog );
		os.Marshal( m_qwFirstChargeTotalReward );
		os.Marshal( m_qwFirstChargeHasReward );
		os.Marshal( m_oSetFirstChargeRecord );
		os.Marshal( m_dwMonthCardEndTime );
		os.Marshal( m_dwLastGaveMonthCardPackageTime );
		os.Marshal( m_bHasForeverCard );
		os.Marshal( m_dwLastGaveForeverCardPackageTime );
		os.Marshal( m_qwChargeFenByPlam );
		os.Marshal( m_dwFristChargeRewardTime );
		os.Marshal( m_dwTiliWeekCardEndTime );
		os.Marshal( m_dwLastTiliWeekCardGetTime );
		return os_;
	}
	/// <summary>
	/// Value fields are assigned through ref and both collections are filled in place, so the
	/// objects the constructor allocated must still be present when this runs.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.UnMarshal( ref m_qwChargeFen );
		os.UnMarshal( ref m_qwNextChargeSn );
		os.UnMarshal( m_oVecChargeLog );
		os.UnMarshal( ref m_qwFirstChargeTotalReward );
		os.UnMarshal( ref m_qwFirstChargeHasReward );
		os.UnMarshal( m_oSetFirstChargeRecord );
		os.UnMarshal( ref m_dwMonthCardEndTime );
		os.UnMarshal( ref m_dwLastGaveMonthCardPackageTime );
		os.UnMarshal( ref m_bHasForeverCard );
		os.UnMarshal( ref m_dwLastGaveForeverCardPackageTime );
		os.UnMarshal( ref m_qwChargeFenByPlam );
		os.UnMarshal( ref m_dwFristChargeRewardTime );
		os.UnMarshal( ref m_dwTiliWeekCardEndTime );
		os.UnMarshal( ref m_dwLastTiliWeekCardGetTime );
		return os_;
	}
	
	/// <summary>
	/// The log list and first-charge set are passed to the builder whole, and how their elements
	/// appear in the dump is left to the builder.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb_)
	{
		CStringBuilder sb=( CStringBuilder )sb_;
		sb.Marshal( "ChargeInfo{" );
		sb.Marshal( "m_qwChargeFen = ");
		sb.Marshal( m_qwChargeFen );
		sb.Marshal( ", m_qwNextChargeSn = ");
		sb.Marshal( m_qwNextChargeSn );
		sb.Marshal( ", m_oVecChargeLog = ");
		sb.Marshal( m_oVecChargeLog );
		sb.Marshal( ", m_qwFirstChargeTotalReward = ");
		sb.Marshal( m_qwFirstChargeTotalReward );
		sb.Marshal( ", m_qwFirstChargeHasReward = ");
		sb.Marshal( m_qwFirstChargeHasReward );
		sb.Marshal( ", m_oSetFirstChargeRecord = ");
		sb.Marshal( m_oSetFirstChargeRecord );
		sb.Marshal( ", m_dwMonthCardEndTime = ");
		sb.Marshal( m_dwMonthCardEndTime );
		sb.Marshal( ", m_dwLastGaveMonthCardPackageTime = ");
		sb.Marshal( m_dwLastGaveMonthCardPackageTime );
		sb.Marshal( ", m_bHasForeverCard = ");
		sb.Marshal( m_bHasForeverCard );
		sb.Marshal( ", m_dwLastGaveForeverCardPackageTime = ");
		sb.Marshal( m_dwLastGaveForeverCardPackageTime );
		sb.Marshal( ", m_qwChargeFenByPlam = ");
		sb.Marshal( m_qwChargeFenByPlam );
		sb.Marshal( ", m_dwFristChargeRewardTime = ");
		sb.Marshal( m_dwFristChargeRewardTime );
		sb.Marshal( ", m_dwTiliWeekCardEndTime = ");
		sb.Marshal( m_dwTiliWeekCardEndTime );
		sb.Marshal( ", m_dwLastTiliWeekCardGetTime = ");
		sb.Marshal( m_dwLastTiliWeekCardGetTime );
		sb.Marshal( "}" );
		return sb_;
	}
	
	
};

/// <summary>
/// 充值的记录
/// </summary>
public class ChargeLog:CData
{
	#region MemberList
	public str m_strAgentID;	/// 代理商id
	public str m_strGeneralOrder;	/// 平台唯一订单号
	public ulong m_qwChargeSn;	/// 充值的流水号，自动递增
	public ERMBChargeType m_eRMBChargeType;	/// 充值的类型
	public uint m_dwChargeFen;	/// 充值的价格，单位为分
	public uint m_dwChargeTime;	/// 充值的时间
	public str m_strAppOrder;	/// 应用方订单号
	public uint m_dwYuanBao;	/// 充值得到的元宝数
	#endregion
	
	/// <summary>
	/// The three strings start as empty strings rather than null, and the charge type starts at
	/// ECT_YUANBAO.
	/// </summary>
	public ChargeLog ()
	{
		m_strAgentID = "";
		m_strGeneralOrder = "";
		m_qwChargeSn = 0;
		m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
		m_dwChargeFen = 0;
		m_dwChargeTime = 0;
		m_strAppOrder = "";
		m_dwYuanBao = 0;
	}
	public override void Clear()
	{
		m_strAgentID = "";
		m_strGeneralOrder = "";
		m_qwChargeSn = 0;
		m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
		m_dwChargeFen = 0;
		m_dwChargeTime = 0;
		m_strAppOrder = "";
		m_dwYuanBao = 0;
	}
	public override CData CreateData()
	{
		return new ChargeLog();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal( this );
		os.UnMarshal( clone );
		return clone;
	}
	/// <summary>
	/// Writes the agent id and general order first, then the numeric fields, then the app order and
	/// the yuanbao count. UnMarshal reads each string through ref at the same position.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.Marshal( m_strAgentID );
		os.Marshal( m_strGeneralOrder );
		os.Marshal( m_qwChargeSn );
		os.Marshal( m_eRMBChargeType );
		os.Marshal( m_dwChargeFen );
		os.Marshal( m_dwChargeTime );
		os.Marshal( m_strAppOrder );
		os.Marshal( m_dwYuanBao );
		return os_;
	}
	/// <summary>
	/// Mirrors Marshal field for field. Reordering either method alone would make the strings and
	/// numbers be read into the wrong fields.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os_)
	{
		COctetsStream os=( COctetsStream )os_;
		os.UnMarshal( ref m_strAgentID );
		os.UnMarshal( ref m_strGeneralOrder );
		os.UnMarshal( ref m_qwChargeSn );
		os.UnMarshal( ref m_eRMBChargeType );
		os.UnMarshal( ref m_dwChargeFen );
		os.UnMarshal( ref m_dwChargeTime );
		os.UnMarshal( ref m_strAppOrder );
		os.UnMarshal( ref m_dwYuanBao );
		return os_;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb_)
	{
		CStringBuilder sb=( CStringBuilder )sb_;
		sb.Marshal( "ChargeLog{" );
		sb.Marshal( "m_strAgentID = ");
		sb.Marshal( m_strAgentID );
		sb.Marshal( ", m_strGeneralOrder = ");
		sb.Marshal( m_strGeneralOrder );
		sb.Marshal( ", m_qwChargeSn = ");
		sb.Marshal( m_qwChargeSn );
		sb.Marshal( ", m_eRMBChargeType = ");
		// The charge type is written by its enum name through ToString, while the fen amount, the
		// time and the yuanbao count stay numeric.
		sb.Marshal( m_eRMBChargeType.ToString() );
		sb.Marshal( ", m_dwChargeFen = ");
		sb.Marshal( m_dwChargeFen );
		sb.Marshal( ", m_dwChargeTime = ");
		sb.Marshal( m_dwChargeTime );
		sb.Marshal( ", m_strAppOrder = ");
		sb.Marshal( m_strAppOrder );
		sb.Marshal( ", m_dwYuanBao = ");
		sb.Marshal( m_dwYuanBao );
		sb.Marshal( "}" );
		return sb_;
	}
	
	
};
