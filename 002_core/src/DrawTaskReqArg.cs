/*
 * Carries one 16-bit task id: Marshal writes it as a single UInt16, UnMarshal reads it back by
 * ref, Clone copies it through a fresh COctetsStream, and MarshalString prints it as text.
 */
using System;
using OBBENOR;

//General Table data structure
////////////////////////////////////////////////////////////////////////////////
//
//	CDrawTaskReqArg
//
////////////////////////////////////////////////////////////////////////////////
public class DrawTaskReqArg
  : CData
{
  /// <summary>
  /// As a UInt16 the id can only range from 0 to 65535, and zero is what the constructor and Clear
  /// leave in it.
  /// </summary>
  public UInt16 m_wTaskID;

  public DrawTaskReqArg()
  {
    this.m_wTaskID = (UInt16)0;
  }
  public override void Clear()
  {
    this.m_wTaskID = (UInt16)0;
  }
  public override CData CreateData() { return new DrawTaskReqArg(); }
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
    // Requires a COctetsStream behind os, or the cast throws InvalidCastException.
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).Marshal((UInt16)this.m_wTaskID);
    return os;
  }
  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream _os_ = (COctetsStream)(object)os;
    ((IOctetsStream)_os_).UnMarshal(ref this.m_wTaskID);
    return os;
  }
  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder _sb_ = (CStringBuilder)(object)sb;
    ((IStringBuilder)_sb_).Marshal("DrawTaskReqArg{");
    ((IStringBuilder)_sb_).Marshal("m_wTaskID = ");
    ((IStringBuilder)_sb_).Marshal((UInt16)this.m_wTaskID);
    ((IStringBuilder)_sb_).Marshal("}");
    return sb;
  }
};
