/*
 * Pairs a champion ID with a list of ushort zone IDs as a CData record that can be reset,
 * stream-copied and printed, writing and reading the ID first and the list second.
 */
using System.Collections.Generic;
using OBBENOR;

public class ChampionZone : CData
{
  public uint m_dwChampionID = 0;
  /// <summary>
  /// Created once per instance and never reassigned here, so Clear and UnMarshal both work on this
  /// same list object.
  /// </summary>
  public List<ushort> m_oZoneIDList = new List<ushort>();

  public override void Clear()
  {
    this.m_dwChampionID = 0U;
    this.m_oZoneIDList.Clear();
  }

  public override CData CreateData()
  {
    return (CData) new ChampionZone();
  }

  /// <summary>
  /// A clone gets its own list from the new instance's field initializer, so changes to one
  /// object's zone list do not reach the other.
  /// </summary>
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
    cOctetsStream.Marshal(this.m_oZoneIDList);
    return os;
  }

  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream cOctetsStream = (COctetsStream) os;
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_dwChampionID);
    cOctetsStream.UnMarshal(this.m_oZoneIDList);
    return os;
  }

  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder cstringBuilder = (CStringBuilder) sb;
    ((IStringBuilder) cstringBuilder).Marshal("ChampionZone{");
    ((IStringBuilder) cstringBuilder).Marshal("m_dwChampionID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_dwChampionID);
    ((IStringBuilder) cstringBuilder).Marshal(", m_oZoneIDList = ");
    cstringBuilder.Marshal(this.m_oZoneIDList);
    ((IStringBuilder) cstringBuilder).Marshal("}");
    return sb;
  }
}
