/*
 * Pairs a champion ID with a list of hero IDs as a CData record that can be reset, copied through
 * a byte stream and printed as text. The ID goes to the stream before the list and must be read
 * back in that order.
 */
using System.Collections.Generic;
using OBBENOR;

public class ChampionHero : CData
{
  public uint m_dwChampionID = 0;
  public List<uint> m_oHeroList = new List<uint>();

  public override void Clear()
  {
    this.m_dwChampionID = 0U;
    // Empties the list in place instead of replacing it, so any other holder of this list
    // reference sees it emptied too.
    this.m_oHeroList.Clear();
  }

  public override CData CreateData()
  {
    return (CData) new ChampionHero();
  }

  public override CData Clone()
  {
    COctetsStream cOctetsStream = new COctetsStream();
    CData cdata = this.CreateData();
    ((IOctetsStream) cOctetsStream).Marshal((CData) this);
    ((IOctetsStream) cOctetsStream).UnMarshal(cdata);
    return cdata;
  }

  public override IOctetsStream Marshal(IOctetsStream os)
  {
    COctetsStream cOctetsStream = (COctetsStream) os;
    ((IOctetsStream) cOctetsStream).Marshal(this.m_dwChampionID);
    // The list goes through a COctetsStream overload called on the class, not through the
    // IOctetsStream interface.
    cOctetsStream.Marshal(this.m_oHeroList);
    return os;
  }

  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream cOctetsStream = (COctetsStream) os;
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_dwChampionID);
    cOctetsStream.UnMarshal(this.m_oHeroList);
    return os;
  }

  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder cstringBuilder = (CStringBuilder) sb;
    ((IStringBuilder) cstringBuilder).Marshal("ChampionHero{");
    ((IStringBuilder) cstringBuilder).Marshal("m_dwChampionID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_dwChampionID);
    ((IStringBuilder) cstringBuilder).Marshal(", m_oHeroList = ");
    cstringBuilder.Marshal(this.m_oHeroList);
    ((IStringBuilder) cstringBuilder).Marshal("}");
    return sb;
  }
}
