/*
 * Holds one candidate's account ID, name, head image and frame IDs and TianTi score as a CData
 * record that can be reset, copied, written to and read from a byte stream, and rendered as text.
 * Marshal and UnMarshal visit the five fields in the same fixed order, and Clone chains them
 * through a temporary stream. Any field added must therefore sit at the same position in both
 * methods, or every value read after it comes back misaligned.
 */
using OBBENOR;

public class ChampionCandidate : CData
{
  public ulong m_qwAccountID = 0;
  public string m_strAccountName = "";
  public uint m_dwHeadImageID = 0;
  public uint m_dwHeadFrameID = 0;
  public uint m_dwTianTiScore = 0;

  /// <summary>
  /// Sets every field back to the value its initializer gives, so a cleared object matches a
  /// freshly created one.
  /// </summary>
  public override void Clear()
  {
    this.m_qwAccountID = 0UL;
    this.m_strAccountName = "";
    this.m_dwHeadImageID = 0U;
    this.m_dwHeadFrameID = 0U;
    this.m_dwTianTiScore = 0U;
  }

  public override CData CreateData()
  {
    return (CData) new ChampionCandidate();
  }

  /// <summary>
  /// Deep-copies by round-tripping: it writes this object into a new stream, then reads that stream
  /// into a blank instance from CreateData, so the copy is only correct while Marshal and UnMarshal
  /// stay in step.
  /// </summary>
  public override CData Clone()
  {
    COctetsStream cOctetsStream = new COctetsStream();
    CData cdata = this.CreateData();
    ((IOctetsStream) cOctetsStream).Marshal((CData) this);
    ((IOctetsStream) cOctetsStream).UnMarshal(cdata);
    return cdata;
  }

  /// <summary>
  /// Casting to COctetsStream throws InvalidCastException if another IOctetsStream implementation
  /// is passed; the same stream is returned so calls can be chained.
  /// </summary>
  public override IOctetsStream Marshal(IOctetsStream os)
  {
    COctetsStream cOctetsStream = (COctetsStream) os;
    ((IOctetsStream) cOctetsStream).Marshal(this.m_qwAccountID);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_strAccountName);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_dwHeadImageID);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_dwHeadFrameID);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_dwTianTiScore);
    return os;
  }

  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream cOctetsStream = (COctetsStream) os;
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_qwAccountID);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_strAccountName);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_dwHeadImageID);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_dwHeadFrameID);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_dwTianTiScore);
    return os;
  }

  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder cstringBuilder = (CStringBuilder) sb;
    ((IStringBuilder) cstringBuilder).Marshal("ChampionCandidate{");
    ((IStringBuilder) cstringBuilder).Marshal("m_qwAccountID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_qwAccountID);
    ((IStringBuilder) cstringBuilder).Marshal(", m_strAccountName = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_strAccountName);
    ((IStringBuilder) cstringBuilder).Marshal(", m_dwHeadImageID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_dwHeadImageID);
    ((IStringBuilder) cstringBuilder).Marshal(", m_dwHeadFrameID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_dwHeadFrameID);
    ((IStringBuilder) cstringBuilder).Marshal(", m_dwTianTiScore = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_dwTianTiScore);
    ((IStringBuilder) cstringBuilder).Marshal("}");
    return sb;
  }
}
