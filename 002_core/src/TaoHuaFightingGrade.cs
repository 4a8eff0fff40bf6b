/*
 * Holds one grade row, an int level and two int lists, and converts it to and from a COctetsStream
 * and to text. Marshal writes the level then both lists, UnMarshal reads them back in that order
 * into the existing lists, and Clone copies through a fresh stream.
 */
using System.Collections.Generic;
using OBBENOR;

//General Table data structure
////////////////////////////////////////////////////////////////////////////////
//
//	CTaoHuaFightingGrade
//
////////////////////////////////////////////////////////////////////////////////
public class TaoHuaFightingGrade
  : CData
{
  public int m_nLevel;
  /// <summary>
  /// The two lists are stored independently and both start empty; the class keeps no length
  /// relation between them.
  /// </summary>
  public List<int> m_oAddPoint;
  public List<int> m_oPiPeiRate;

  public TaoHuaFightingGrade()
  {
    this.m_nLevel = 0;
    this.m_oAddPoint = new List<int>();
    this.m_oPiPeiRate = new List<int>();
  }
  /// <summary>
  /// Zeroes the level and empties both lists in place rather than replacing them.
  /// </summary>
  public override void Clear()
  {
    this.m_nLevel = 0;
    this.m_oAddPoint.Clear();
    this.m_oPiPeiRate.Clear();
  }
  public override CData CreateData() { return new TaoHuaFightingGrade(); }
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
    // The cast throws InvalidCastException unless os is a COctetsStream. os itself is returned, so
    // calls can be chained.
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).Marshal((int)this.m_nLevel);
    _os_.Marshal((List<int>)this.m_oAddPoint);
    _os_.Marshal((List<int>)this.m_oPiPeiRate);
    return os;
  }
  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).UnMarshal(ref this.m_nLevel);
    _os_.UnMarshal(this.m_oAddPoint);
    _os_.UnMarshal(this.m_oPiPeiRate);
    return os;
  }
  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder _sb_ = (CStringBuilder)(object)sb;
    ((IStringBuilder)_sb_).Marshal("TaoHuaFightingGrade{");
    ((IStringBuilder)_sb_).Marshal("m_nLevel = ");
    ((IStringBuilder)_sb_).Marshal((int)this.m_nLevel);
    ((IStringBuilder)_sb_).Marshal(", m_oAddPoint = ");
    _sb_.Marshal((List<int>)this.m_oAddPoint);
    ((IStringBuilder)_sb_).Marshal(", m_oPiPeiRate = ");
    _sb_.Marshal((List<int>)this.m_oPiPeiRate);
    ((IStringBuilder)_sb_).Marshal("}");
    return sb;
  }
};
