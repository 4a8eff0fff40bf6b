/*
 * Carries a rank, three drop IDs (personal, server, gamble) and two match-name strings as a CData
 * record that can be reset, copied, written to or read from a byte stream, and printed. Marshal
 * and UnMarshal both walk the six fields in declaration order, four uints then two strings, and
 * Clone relies on that match. Reordering the fields in one method alone corrupts every field read
 * after the change.
 */
using OBBENOR;

public class ChampionReward : CData
{
  public uint m_dwRank = 0;
  public uint m_dwPersonalDropID = 0;
  public uint m_dwServerDropID = 0;
  public uint m_dwGambleDropID = 0;
  public string m_strMatchName = "";
  public string m_strClientMatchName = "";

  public override void Clear()
  {
    this.m_dwRank = 0U;
    this.m_dwPersonalDropID = 0U;
    this.m_dwServerDropID = 0U;
    this.m_dwGambleDropID = 0U;
    this.m_strMatchName = "";
    this.m_strClientMatchName = "";
  }

  public override CData CreateData()
  {
    return (CData) new ChampionReward();
  }

  /// <summary>
  /// Produces an independent copy by writing this object into a new stream and reading it straight
  /// back into a fresh instance from CreateData.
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
    ((IOctetsStream) cOctetsStream).Marshal(this.m_dwRank);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_dwPersonalDropID);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_dwServerDropID);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_dwGambleDropID);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_strMatchName);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_strClientMatchName);
    return os;
  }

  /// <summary>
  /// Fills this object's fields from the stream in the exact order Marshal writes them; the cast
  /// throws InvalidCastException when the stream is not a COctetsStream.
  /// </summary>
  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream cOctetsStream = (COctetsStream) os;
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_dwRank);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_dwPersonalDropID);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_dwServerDropID);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_dwGambleDropID);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_strMatchName);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_strClientMatchName);
    return os;
  }

  /// <summary>
  /// Appends the type name and each field as name = value, comma-separated inside braces, for
  /// example ChampionReward{m_dwRank = ..., m_strClientMatchName = ...}; the cast throws if sb is
  /// not a CStringBuilder.
  /// </summary>
  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder cstringBuilder = (CStringBuilder) sb;
    ((IStringBuilder) cstringBuilder).Marshal("ChampionReward{");
    ((IStringBuilder) cstringBuilder).Marshal("m_dwRank = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_dwRank);
    ((IStringBuilder) cstringBuilder).Marshal(", m_dwPersonalDropID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_dwPersonalDropID);
    ((IStringBuilder) cstringBuilder).Marshal(", m_dwServerDropID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_dwServerDropID);
    ((IStringBuilder) cstringBuilder).Marshal(", m_dwGambleDropID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_dwGambleDropID);
    ((IStringBuilder) cstringBuilder).Marshal(", m_strMatchName = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_strMatchName);
    ((IStringBuilder) cstringBuilder).Marshal(", m_strClientMatchName = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_strClientMatchName);
    ((IStringBuilder) cstringBuilder).Marshal("}");
    return sb;
  }
}
