/*
 * Bundles an account's ID, name, head image and frame IDs with its hero ID list as a CData record
 * that can be reset, copied, streamed and printed. Marshal writes the four scalar fields and then
 * the list, and UnMarshal reads them in that same order. Clone chains the two methods through a
 * temporary stream, so they must change together.
 */
using System.Collections.Generic;
using OBBENOR;

public class ClientHeroList : CData
{
  public ulong m_qwAccountID = 0;
  public string m_strAccountName = "";
  public uint m_dwHeadImageID = 0;
  public uint m_dwHeadFrameID = 0;
  public List<uint> m_oHeroList = new List<uint>();

  /// <summary>
  /// Resets the scalars to their initializer values and empties the hero list in place, keeping the
  /// same List object.
  /// </summary>
  public override void Clear()
  {
    this.m_qwAccountID = 0UL;
    this.m_strAccountName = "";
    this.m_dwHeadImageID = 0U;
    this.m_dwHeadFrameID = 0U;
    this.m_oHeroList.Clear();
  }

  public override CData CreateData()
  {
    return (CData) new ClientHeroList();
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
    ((IOctetsStream) cOctetsStream).Marshal(this.m_qwAccountID);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_strAccountName);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_dwHeadImageID);
    ((IOctetsStream) cOctetsStream).Marshal(this.m_dwHeadFrameID);
    // The list is written last using the COctetsStream class overload, after the interface-typed
    // calls for the scalars.
    cOctetsStream.Marshal(this.m_oHeroList);
    return os;
  }

  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream cOctetsStream = (COctetsStream) os;
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_qwAccountID);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_strAccountName);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_dwHeadImageID);
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_dwHeadFrameID);
    // Reads into the existing list object rather than assigning a new one.
    cOctetsStream.UnMarshal(this.m_oHeroList);
    return os;
  }

  /// <summary>
  /// Builds text of the form ClientHeroList{m_qwAccountID = ..., ..., m_oHeroList = ...}, with the
  /// list formatted by the CStringBuilder overload.
  /// </summary>
  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder cstringBuilder = (CStringBuilder) sb;
    ((IStringBuilder) cstringBuilder).Marshal("ClientHeroList{");
    ((IStringBuilder) cstringBuilder).Marshal("m_qwAccountID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_qwAccountID);
    ((IStringBuilder) cstringBuilder).Marshal(", m_strAccountName = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_strAccountName);
    ((IStringBuilder) cstringBuilder).Marshal(", m_dwHeadImageID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_dwHeadImageID);
    ((IStringBuilder) cstringBuilder).Marshal(", m_dwHeadFrameID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_dwHeadFrameID);
    ((IStringBuilder) cstringBuilder).Marshal(", m_oHeroList = ");
    cstringBuilder.Marshal(this.m_oHeroList);
    ((IStringBuilder) cstringBuilder).Marshal("}");
    return sb;
  }
}
