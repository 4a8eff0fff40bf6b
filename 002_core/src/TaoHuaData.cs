/*
 * Holds thirteen fields: six scalars (five UInt32 and one byte), six SortedDictionary maps and a
 * list of TaoHuaEnemyInfo. It converts them to and from a COctetsStream. Marshal writes them in
 * declaration order, interleaving scalars and collections, and UnMarshal reads the same sequence
 * back into the existing fields. MarshalString prints that sequence as text, and Clone makes a
 * copy with its own top-level collections by writing into a fresh stream and reading into a new
 * instance from CreateData.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

//General Table data structure
////////////////////////////////////////////////////////////////////////////////
//
//	CTaoHuaData
//
////////////////////////////////////////////////////////////////////////////////
public class TaoHuaData
  : CData
{
  public UInt32 m_dwRefreshTimes;
  public UInt32 m_dwFightBase;
  /// <summary>
  /// SortedDictionary keeps keys ascending, so enumeration order does not depend on insertion: byte
  /// keys added as 5, 2, 9 enumerate as 2, 5, 9. Byte keys and values here each fit in 0 to 255.
  /// </summary>
  public SortedDictionary<byte, byte> m_oBoxInfo;
  public SortedDictionary<byte, byte> m_oBigBoxInfo;
  /// <summary>
  /// Shares its UInt32-to-float shape with m_oSpInfo and with the two same-named maps in
  /// TaoHuaEnemyInfo.
  /// </summary>
  public SortedDictionary<UInt32, float> m_oHpInfo;
  public UInt32 m_dwPlayedCount;
  /// <summary>
  /// One byte, so 0 to 255; MarshalString widens it to int before printing.
  /// </summary>
  public byte m_btOpenHigh;
  public UInt32 m_dwMaxPlayedCount;
  /// <summary>
  /// Each element is a TaoHuaEnemyInfo with its own nested team list and four sorted maps.
  /// </summary>
  public List<TaoHuaEnemyInfo> m_oEnemys;
  public SortedDictionary<UInt32, float> m_oSpInfo;
  public SortedDictionary<UInt32, int> m_oUnitSP;
  public SortedDictionary<UInt16, int> m_oSkillCastCount;
  public UInt32 m_dwWeekPassTimes;

  public TaoHuaData()
  {
    this.m_dwRefreshTimes = (UInt32)0;
    this.m_dwFightBase = (UInt32)0;
    this.m_oBoxInfo = new SortedDictionary<byte, byte>();
    this.m_oBigBoxInfo = new SortedDictionary<byte, byte>();
    this.m_oHpInfo = new SortedDictionary<UInt32, float>();
    this.m_dwPlayedCount = (UInt32)0;
    this.m_btOpenHigh = (byte)0;
    this.m_dwMaxPlayedCount = (UInt32)0;
    this.m_oEnemys = new List<TaoHuaEnemyInfo>();
    this.m_oSpInfo = new SortedDictionary<UInt32, float>();
    this.m_oUnitSP = new SortedDictionary<UInt32, int>();
    this.m_oSkillCastCount = new SortedDictionary<UInt16, int>();
    this.m_dwWeekPassTimes = (UInt32)0;
  }
  /// <summary>
  /// Empties all six maps and the list in place and zeroes the scalars, reaching the constructor's
  /// state while keeping the same collection objects.
  /// </summary>
  public override void Clear()
  {
    this.m_dwRefreshTimes = (UInt32)0;
    this.m_dwFightBase = (UInt32)0;
    this.m_oBoxInfo.Clear();
    this.m_oBigBoxInfo.Clear();
    this.m_oHpInfo.Clear();
    this.m_dwPlayedCount = (UInt32)0;
    this.m_btOpenHigh = (byte)0;
    this.m_dwMaxPlayedCount = (UInt32)0;
    this.m_oEnemys.Clear();
    this.m_oSpInfo.Clear();
    this.m_oUnitSP.Clear();
    this.m_oSkillCastCount.Clear();
    this.m_dwWeekPassTimes = (UInt32)0;
  }
  public override CData CreateData() { return new TaoHuaData(); }
  public override CData Clone()
  {
    CData __data = (CData)this.CreateData();
    COctetsStream __os = new COctetsStream();
    ((IOctetsStream)__os).Marshal((CData)this);
    ((IOctetsStream)__os).UnMarshal(__data);
    return __data;
  }
  public override IOctetsStream Marshal(IOctetsStream os)
  {
    // Layout is two counters, three maps, three scalars, the enemy list, three maps, then the
    // final counter. A field inserted anywhere must go in the same place in UnMarshal, or every
    // later value is read from the wrong bytes. The cast throws if os is not a COctetsStream.
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwRefreshTimes);
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwFightBase);
    _os_.Marshal((SortedDictionary<byte, byte>)this.m_oBoxInfo);
    _os_.Marshal((SortedDictionary<byte, byte>)this.m_oBigBoxInfo);
    _os_.Marshal((SortedDictionary<UInt32, float>)this.m_oHpInfo);
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwPlayedCount);
    ((IOctetsStream)_os_).Marshal((byte)this.m_btOpenHigh);
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwMaxPlayedCount);
    _os_.Marshal((List<TaoHuaEnemyInfo>)this.m_oEnemys);
    _os_.Marshal((SortedDictionary<UInt32, float>)this.m_oSpInfo);
    _os_.Marshal((SortedDictionary<UInt32, int>)this.m_oUnitSP);
    _os_.Marshal((SortedDictionary<UInt16, int>)this.m_oSkillCastCount);
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwWeekPassTimes);
    return os;
  }
  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    // Collections are passed as the existing instances, not by ref, so after reading, each field
    // still points to the collection the constructor made.
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwRefreshTimes);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwFightBase);
    _os_.UnMarshal(this.m_oBoxInfo);
    _os_.UnMarshal(this.m_oBigBoxInfo);
    _os_.UnMarshal(this.m_oHpInfo);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwPlayedCount);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_btOpenHigh);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwMaxPlayedCount);
    _os_.UnMarshal(this.m_oEnemys);
    _os_.UnMarshal(this.m_oSpInfo);
    _os_.UnMarshal(this.m_oUnitSP);
    _os_.UnMarshal(this.m_oSkillCastCount);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwWeekPassTimes);
    return os;
  }
  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder _sb_ = (CStringBuilder)(object)sb;
    ((IStringBuilder)_sb_).Marshal("TaoHuaData{");
    ((IStringBuilder)_sb_).Marshal("m_dwRefreshTimes = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwRefreshTimes);
    ((IStringBuilder)_sb_).Marshal(", m_dwFightBase = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwFightBase);
    ((IStringBuilder)_sb_).Marshal(", m_oBoxInfo = ");
    _sb_.Marshal((SortedDictionary<byte, byte>)this.m_oBoxInfo);
    ((IStringBuilder)_sb_).Marshal(", m_oBigBoxInfo = ");
    _sb_.Marshal((SortedDictionary<byte, byte>)this.m_oBigBoxInfo);
    ((IStringBuilder)_sb_).Marshal(", m_oHpInfo = ");
    _sb_.Marshal((SortedDictionary<UInt32, float>)this.m_oHpInfo);
    ((IStringBuilder)_sb_).Marshal(", m_dwPlayedCount = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwPlayedCount);
    ((IStringBuilder)_sb_).Marshal(", m_btOpenHigh = ");
    ((IStringBuilder)_sb_).Marshal((int)(byte)this.m_btOpenHigh);
    ((IStringBuilder)_sb_).Marshal(", m_dwMaxPlayedCount = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwMaxPlayedCount);
    ((IStringBuilder)_sb_).Marshal(", m_oEnemys = ");
    _sb_.Marshal((List<TaoHuaEnemyInfo>)this.m_oEnemys);
    ((IStringBuilder)_sb_).Marshal(", m_oSpInfo = ");
    _sb_.Marshal((SortedDictionary<UInt32, float>)this.m_oSpInfo);
    ((IStringBuilder)_sb_).Marshal(", m_oUnitSP = ");
    _sb_.Marshal((SortedDictionary<UInt32, int>)this.m_oUnitSP);
    ((IStringBuilder)_sb_).Marshal(", m_oSkillCastCount = ");
    _sb_.Marshal((SortedDictionary<UInt16, int>)this.m_oSkillCastCount);
    ((IStringBuilder)_sb_).Marshal(", m_dwWeekPassTimes = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwWeekPassTimes);
    ((IStringBuilder)_sb_).Marshal("}");
    return sb;
  }
};
