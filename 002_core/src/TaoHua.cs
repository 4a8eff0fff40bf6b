/*
 * Holds one configuration row: an int id, a list of 16-bit map ids, two int lists, an int cost and
 * two UInt32 values. It converts that row to and from a COctetsStream. Marshal writes the id, then
 * the three lists, then the three trailing numbers, and UnMarshal reads them in that same
 * sequence. MarshalString prints the fields in that order as text, and Clone builds its copy by a
 * round trip through a fresh stream.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

/*
  taohua

*/

//General Table data structure
////////////////////////////////////////////////////////////////////////////////
//
//	CTaoHua
//
////////////////////////////////////////////////////////////////////////////////
public class TaoHua
  : CData
{
  public int m_nID;
  /// <summary>
  /// The three lists are created once here and never reassigned; Clear and UnMarshal both work on
  /// these same instances.
  /// </summary>
  public List<UInt16> m_oMapID;
  public List<int> m_oDropAfterLevel;
  public List<int> m_oBigDropAfterLevel;
  public int m_nOpenHighLevelCost;
  public UInt32 m_dwEnemyBuffID;
  public UInt32 m_dwEnemyBuffLevel;

  public TaoHua()
  {
    this.m_nID = 0;
    this.m_oMapID = new List<UInt16>();
    this.m_oDropAfterLevel = new List<int>();
    this.m_oBigDropAfterLevel = new List<int>();
    this.m_nOpenHighLevelCost = 0;
    this.m_dwEnemyBuffID = (UInt32)0;
    this.m_dwEnemyBuffLevel = (UInt32)0;
  }
  /// <summary>
  /// Keeps the same list objects and only empties them, matching the state the constructor leaves.
  /// </summary>
  public override void Clear()
  {
    this.m_nID = 0;
    this.m_oMapID.Clear();
    this.m_oDropAfterLevel.Clear();
    this.m_oBigDropAfterLevel.Clear();
    this.m_nOpenHighLevelCost = 0;
    this.m_dwEnemyBuffID = (UInt32)0;
    this.m_dwEnemyBuffLevel = (UInt32)0;
  }
  public override CData CreateData() { return new TaoHua(); }
  /// <summary>
  /// The copy's lists are the ones its own constructor made, so none is shared with the source.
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
    // A new field must be added at the same position here and in UnMarshal, or each value after it
    // is read from another field's bytes.
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).Marshal((int)this.m_nID);
    _os_.Marshal((List<UInt16>)this.m_oMapID);
    _os_.Marshal((List<int>)this.m_oDropAfterLevel);
    _os_.Marshal((List<int>)this.m_oBigDropAfterLevel);
    ((IOctetsStream)_os_).Marshal((int)this.m_nOpenHighLevelCost);
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwEnemyBuffID);
    ((IOctetsStream)_os_).Marshal((UInt32)this.m_dwEnemyBuffLevel);
    return os;
  }
  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).UnMarshal(ref this.m_nID);
    _os_.UnMarshal(this.m_oMapID);
    _os_.UnMarshal(this.m_oDropAfterLevel);
    _os_.UnMarshal(this.m_oBigDropAfterLevel);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_nOpenHighLevelCost);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwEnemyBuffID);
    ((IOctetsStream)_os_).UnMarshal(ref this.m_dwEnemyBuffLevel);
    return os;
  }
  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder _sb_ = (CStringBuilder)(object)sb;
    ((IStringBuilder)_sb_).Marshal("TaoHua{");
    ((IStringBuilder)_sb_).Marshal("m_nID = ");
    ((IStringBuilder)_sb_).Marshal((int)this.m_nID);
    ((IStringBuilder)_sb_).Marshal(", m_oMapID = ");
    _sb_.Marshal((List<UInt16>)this.m_oMapID);
    ((IStringBuilder)_sb_).Marshal(", m_oDropAfterLevel = ");
    _sb_.Marshal((List<int>)this.m_oDropAfterLevel);
    ((IStringBuilder)_sb_).Marshal(", m_oBigDropAfterLevel = ");
    _sb_.Marshal((List<int>)this.m_oBigDropAfterLevel);
    ((IStringBuilder)_sb_).Marshal(", m_nOpenHighLevelCost = ");
    ((IStringBuilder)_sb_).Marshal((int)this.m_nOpenHighLevelCost);
    ((IStringBuilder)_sb_).Marshal(", m_dwEnemyBuffID = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwEnemyBuffID);
    ((IStringBuilder)_sb_).Marshal(", m_dwEnemyBuffLevel = ");
    ((IStringBuilder)_sb_).Marshal((UInt32)this.m_dwEnemyBuffLevel);
    ((IStringBuilder)_sb_).Marshal("}");
    return sb;
  }
};
