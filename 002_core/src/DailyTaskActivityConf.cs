/*
 * Holds one row of daily task activity data: a box id, a needed activity count, three numeric
 * amounts and a list of LevelItems. It converts that row to and from a COctetsStream. Marshal and
 * UnMarshal walk the six fields in the same fixed order, with the list last, and MarshalString
 * prints them in that order as text. Clone writes into a fresh stream and reads back into a new
 * instance from CreateData.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

//General Table data structure
////////////////////////////////////////////////////////////////////////////////
//
//	CDailyTaskActivityConf
//
////////////////////////////////////////////////////////////////////////////////
public class DailyTaskActivityConf
  : CData
{
  public UInt16 m_wBoxID;
  public UInt16 m_wNeedActivity;
  public UInt32 m_dwExp;
  public int m_nGold;
  public UInt32 m_dwYuanBao;
  public List<LevelItems> m_oLevelItems;

  /// <summary>
  /// Every number starts at zero and the list starts empty rather than null, so Clear's call on the
  /// list cannot hit a null reference.
  /// </summary>
  public DailyTaskActivityConf()
  {
    this.m_wBoxID = (UInt16)0;
    this.m_wNeedActivity = (UInt16)0;
    this.m_dwExp = (UInt32)0;
    this.m_nGold = 0;
    this.m_dwYuanBao = (UInt32)0;
    this.m_oLevelItems = new List<LevelItems>();
  }
  /// <summary>
  /// Empties the existing list in place instead of replacing it, so any code holding a reference to
  /// that list sees it emptied too.
  /// </summary>
  public override void Clear()
  {
    this.m_wBoxID = (UInt16)0;
    this.m_wNeedActivity = (UInt16)0;
    this.m_dwExp = (UInt32)0;
    this.m_nGold = 0;
    this.m_dwYuanBao = (UInt32)0;
    this.m_oLevelItems.Clear();
  }
  public override CData CreateData() { return new DailyTaskActivityConf(); }
  /// <summary>
  /// UnMarshal fills the copy's list without reassigning the field, so the copy keeps the list its
  /// own constructor made and shares no list object with the source.
  /// </summary>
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
    // The cast throws InvalidCastException if os is any IOctetsStream other than a COctetsStream.
    // The original os is returned, so calls can be chained.
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).Marshal((UInt16)this.m_wBoxID);
    ((IOctetsStream)_os_).Marshal((UInt16)this.m_wNeedActivity);
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwExp);
    ((IOctetsStream)_os_).Marshal((int)this.m_nGold);
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwYuanBao);
    _os_.Marshal((List<LevelItems>)this.m_oLevelItems);
    return os;
  }
  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    // Must read the fields in exactly the order Marshal writes them; moving one shifts every later
    // value onto the wrong bytes.
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).UnMarshal(ref this.m_wBoxID);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_wNeedActivity);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwExp);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_nGold);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwYuanBao);
    _os_.UnMarshal(this.m_oLevelItems);
    return os;
  }
  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder _sb_ = (CStringBuilder)(object)sb;
    ((IStringBuilder)_sb_).Marshal("DailyTaskActivityConf{");
    ((IStringBuilder)_sb_).Marshal("m_wBoxID = ");
    ((IStringBuilder)_sb_).Marshal((UInt16)this.m_wBoxID);
    ((IStringBuilder)_sb_).Marshal(", m_wNeedActivity = ");
    ((IStringBuilder)_sb_).Marshal((UInt16)this.m_wNeedActivity);
    ((IStringBuilder)_sb_).Marshal(", m_dwExp = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwExp);
    ((IStringBuilder)_sb_).Marshal(", m_nGold = ");
    ((IStringBuilder)_sb_).Marshal((int)this.m_nGold);
    ((IStringBuilder)_sb_).Marshal(", m_dwYuanBao = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwYuanBao);
    ((IStringBuilder)_sb_).Marshal(", m_oLevelItems = ");
    _sb_.Marshal((List<LevelItems>)this.m_oLevelItems);
    ((IStringBuilder)_sb_).Marshal("}");
    return sb;
  }
};
