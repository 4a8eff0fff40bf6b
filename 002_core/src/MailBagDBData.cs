/*
 * Holds a mailbox's mails in a key-sorted map, a stored max-ID counter and a sorted set of reward
 * serial strings, and moves all three through the stream codec. Marshal writes the members in a
 * fixed order that UnMarshal reads back in the same order. Clone relies on that pairing: it writes
 * this object into a fresh stream and reads the result into a blank instance from CreateData.
 */
using System.Collections.Generic;
using OBBENOR;

// data = MailBagDBData
      
public class MailBagDBData : CData
{

    public SortedDictionary<uint, MailDataInfo> m_oMailList;
    // Desc: 邮箱最大ID 
    public uint m_dwMaxMailID;
    /// <summary>
    /// Qualified with OBBENOR because System.Collections.Generic, also imported here, has its own
    /// SortedSet, so the unqualified name would be ambiguous.
    /// </summary>
    public OBBENOR.SortedSet<string> m_oRewardSerialNo;

    public MailBagDBData()
    {
      m_oMailList = new SortedDictionary<uint, MailDataInfo>();
      m_dwMaxMailID = 0;
      m_oRewardSerialNo = new OBBENOR.SortedSet<string>();

    }

    public override void Clear()
    {
      m_oMailList.Clear();
      m_dwMaxMailID = 0;
      m_oRewardSerialNo.Clear();
    }

    public override CData CreateData()
    {
      return new MailBagDBData();
    }

    public override CData Clone()
    {
      COctetsStream os = new COctetsStream();
      CData data = this.CreateData();
      os.Marshal(this);
      os.UnMarshal(data);
      return data;
    }

    /// <summary>
    /// 编码
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
      COctetsStream real_os = (COctetsStream) (os);

      real_os.Marshal(m_oMailList);
      real_os.Marshal(m_dwMaxMailID);
      real_os.Marshal(m_oRewardSerialNo);
      return os;
    }

    /// <summary>
    /// 解码
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
      COctetsStream real_os = (COctetsStream) (os);

      // The two collections are filled in place rather than passed by ref, so they must already
      // exist, which the constructor guarantees.
      real_os.UnMarshal(m_oMailList);
      real_os.UnMarshal(ref m_dwMaxMailID);
      real_os.UnMarshal(m_oRewardSerialNo);
      return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
      CStringBuilder real_sb = (CStringBuilder)sb;

      real_sb.Marshal("MailBagDBData{");
      
      // append key-value of it's members
      
      real_sb.Marshal("m_oMailList = "); real_sb.Marshal(m_oMailList);
      real_sb.Marshal(", m_dwMaxMailID = "); real_sb.Marshal(m_dwMaxMailID);
      real_sb.Marshal(", m_oRewardSerialNo = "); real_sb.Marshal(m_oRewardSerialNo);

      real_sb.Marshal("}");

      return sb;
    }
}
