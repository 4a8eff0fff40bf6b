/*
 * Carries an account id, a name and two 16-bit placements, each from 0 to 65535, as a CData
 * record. The four fields go through a COctetsStream in a fixed order that UnMarshal must mirror.
 * Clone copies the record by writing it and reading it back through a new stream, and
 * MarshalString prints all four fields.
 */
using System;
using OBBENOR;




public class HistoryRankRewardInfo : CData

{
    public UInt64 m_qwAccountID; //账户ID
    public String m_strName;    //名称
    public UInt16 m_wFirstCount;    //亚瑟排行榜名次
    public UInt16 m_wSecondCount;    //法师排行榜名次
    /// <summary>
    /// The name starts as the empty string, not null, and both placements start at 0. Clear resets
    /// every field to these same values.
    /// </summary>
    public HistoryRankRewardInfo()
  {
  m_qwAccountID=0;
  m_strName="";
  m_wFirstCount=0;
  m_wSecondCount=0;
  }

  public override void Clear()
  {
  m_qwAccountID=0;
  m_strName="";
  m_wFirstCount=0;
  m_wSecondCount=0;
  }

  public override CData CreateData()
  {
    return new HistoryRankRewardInfo();
  }

  public override CData Clone()
  {
    COctetsStream os = new COctetsStream();
    CData ret = CreateData();
    os.Marshal(this);
    os.UnMarshal(ret);
    return ret;
  }

  /// <summary>
  /// The order here, account id, name, first count, then second count, is the byte layout that
  /// UnMarshal reads back, so the two methods must change together.
  /// </summary>
  public override IOctetsStream Marshal(IOctetsStream os)
  {
      COctetsStream o=(COctetsStream) os;
      o.Marshal(m_qwAccountID);
      o.Marshal(m_strName);
      o.Marshal(m_wFirstCount);
      o.Marshal(m_wSecondCount);
      return os;
  }

  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
      COctetsStream o=(COctetsStream) os;
      o.UnMarshal(ref m_qwAccountID);
      o.UnMarshal(ref m_strName);
      o.UnMarshal(ref m_wFirstCount);
      o.UnMarshal(ref m_wSecondCount);
      return os;
  }

  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
      CStringBuilder o=(CStringBuilder) sb;
      o.Marshal("HistoryRankRewardInfo{");
        o.Marshal("m_qwAccountID = "); o.Marshal(m_qwAccountID);
        o.Marshal(", m_strName = "); o.Marshal(m_strName);
        o.Marshal(", m_wFirstCount = "); o.Marshal(m_wFirstCount);
        o.Marshal(", m_wSecondCount = "); o.Marshal(m_wSecondCount);
      o.Marshal("}");
      return sb;
  }
};
