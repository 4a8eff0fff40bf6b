/*
 * Holds one drop row: an int id, an int drop level, a 16-bit minimum and maximum level, and a list
 * of 16-bit bag ids. It converts that row to and from a COctetsStream and to text. Marshal and
 * UnMarshal handle the four scalars first and the list last, in matching order. Clone copies
 * through a round trip in a fresh stream.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

//General Table data structure
////////////////////////////////////////////////////////////////////////////////
//
//	CTaoHuaDrop
//
////////////////////////////////////////////////////////////////////////////////
public class TaoHuaDrop
  : CData
{
  public int m_nID;
  public int m_nDropLevel;
  /// <summary>
  /// The two UInt16 bounds each range from 0 to 65535; the class stores them as given and keeps no
  /// ordering between them.
  /// </summary>
  public UInt16 m_wMinLevel;
  public UInt16 m_wMaxLevel;
  public List<UInt16> m_oDropBagID;

  public TaoHuaDrop()
  {
    this.m_nID = 0;
    this.m_nDropLevel = 0;
    this.m_wMinLevel = (UInt16)0;
    this.m_wMaxLevel = (UInt16)0;
    this.m_oDropBagID = new List<UInt16>();
  }
  /// <summary>
  /// Empties the bag id list in place, so any other holder of that list sees it emptied too.
  /// </summary>
  public override void Clear()
  {
    this.m_nID = 0;
    this.m_nDropLevel = 0;
    this.m_wMinLevel = (UInt16)0;
    this.m_wMaxLevel = (UInt16)0;
    this.m_oDropBagID.Clear();
  }
  public override CData CreateData() { return new TaoHuaDrop(); }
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
    // Adding a scalar means inserting it here and in UnMarshal at the same spot; otherwise the
    // list, written last, would be read from the wrong offset.
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).Marshal((int)this.m_nID);
    ((IOctetsStream)_os_).Marshal((int)this.m_nDropLevel);
    ((IOctetsStream)_os_).Marshal((UInt16)this.m_wMinLevel);
    ((IOctetsStream)_os_).Marshal((UInt16)this.m_wMaxLevel);
    _os_.Marshal((List<UInt16>)this.m_oDropBagID);
    return os;
  }
  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).UnMarshal(ref this.m_nID);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_nDropLevel);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_wMinLevel);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_wMaxLevel);
    _os_.UnMarshal(this.m_oDropBagID);
    return os;
  }
  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder _sb_ = (CStringBuilder)(object)sb;
    ((IStringBuilder)_sb_).Marshal("TaoHuaDrop{");
    ((IStringBuilder)_sb_).Marshal("m_nID = ");
    ((IStringBuilder)_sb_).Marshal((int)this.m_nID);
    ((IStringBuilder)_sb_).Marshal(", m_nDropLevel = ");
    ((IStringBuilder)_sb_).Marshal((int)this.m_nDropLevel);
    ((IStringBuilder)_sb_).Marshal(", m_wMinLevel = ");
    ((IStringBuilder)_sb_).Marshal((UInt16)this.m_wMinLevel);
    ((IStringBuilder)_sb_).Marshal(", m_wMaxLevel = ");
    ((IStringBuilder)_sb_).Marshal((UInt16)this.m_wMaxLevel);
    ((IStringBuilder)_sb_).Marshal(", m_oDropBagID = ");
    _sb_.Marshal((List<UInt16>)this.m_oDropBagID);
    ((IStringBuilder)_sb_).Marshal("}");
    return sb;
  }
};
