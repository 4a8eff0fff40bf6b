/*
 * Wraps a list of uint hero ids as a CData record that round-trips through a COctetsStream and
 * prints as HeroTeamInfo{m_oHeros = ...}. The list is created once in the constructor, Clear
 * empties it, and UnMarshal fills that same list, so it must stay non-null.
 */
using System.Collections.Generic;
using OBBENOR;

using System.Collections.Generic;

/// <summary>
/// 英雄队伍
/// </summary>
public class HeroTeamInfo : CData

{
    public List<uint> m_oHeros;  // 英雄
    public HeroTeamInfo()
  {
  m_oHeros=new List<uint>();
  }

  public override void Clear()
  {
  m_oHeros.Clear();
  }

  public override CData CreateData()
  {
    return new HeroTeamInfo();
  }

  /// <summary>
  /// Copies the team by writing it into a new stream and reading that back into a fresh instance.
  /// </summary>
  public override CData Clone()
  {
    COctetsStream os = new COctetsStream();
    CData ret = CreateData();
    os.Marshal(this);
    os.UnMarshal(ret);
    return ret;
  }

  public override IOctetsStream Marshal(IOctetsStream os)
  {
      COctetsStream o=(COctetsStream) os;
      o.Marshal(m_oHeros);
      return os;
  }

  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
      COctetsStream o=(COctetsStream) os;
      o.UnMarshal(m_oHeros);
      return os;
  }

  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
      CStringBuilder o=(CStringBuilder) sb;
      o.Marshal("HeroTeamInfo{");
        o.Marshal("m_oHeros = "); o.Marshal(m_oHeros);
      o.Marshal("}");
      return sb;
  }
};
