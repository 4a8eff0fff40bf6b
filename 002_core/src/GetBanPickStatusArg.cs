/*
 * Wraps a single account ID as a CData record that can be reset, copied through a byte stream and
 * printed as text.
 */
using OBBENOR;

public class GetBanPickStatusArg : CData
{
  /// <summary>
  /// The only field, so Marshal writes and UnMarshal reads only this ulong.
  /// </summary>
  public ulong m_qwAccountID = 0;

  public override void Clear()
  {
    this.m_qwAccountID = 0UL;
  }

  public override CData CreateData()
  {
    return (CData) new GetBanPickStatusArg();
  }

  /// <summary>
  /// Copies by marshalling into a new stream and unmarshalling into a fresh instance from
  /// CreateData.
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
    ((IOctetsStream) cOctetsStream).Marshal(this.m_qwAccountID);
    return os;
  }

  public override IOctetsStream UnMarshal(IOctetsStream os)
  {
    COctetsStream cOctetsStream = (COctetsStream) os;
    ((IOctetsStream) cOctetsStream).UnMarshal(ref this.m_qwAccountID);
    return os;
  }

  /// <summary>
  /// Output looks like GetBanPickStatusArg{m_qwAccountID = ...}.
  /// </summary>
  public override IStringBuilder MarshalString(IStringBuilder sb)
  {
    CStringBuilder cstringBuilder = (CStringBuilder) sb;
    ((IStringBuilder) cstringBuilder).Marshal("GetBanPickStatusArg{");
    ((IStringBuilder) cstringBuilder).Marshal("m_qwAccountID = ");
    ((IStringBuilder) cstringBuilder).Marshal(this.m_qwAccountID);
    ((IStringBuilder) cstringBuilder).Marshal("}");
    return sb;
  }
}
