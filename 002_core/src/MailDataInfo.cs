/*
 * Describes one mail: header text, a send time, byte flags, an item attachment map, several
 * currency and resource amounts, and an index tied to global mail. The constructor and Clear set
 * the same defaults (zeros, empty strings and an empty attachment map), so a cleared object
 * matches a new one. Marshal and UnMarshal walk the sixteen fields in one fixed order, and that
 * order is the wire layout. Clone round-trips through a fresh stream into a CreateData instance,
 * and MailBagDBData holds these objects as the values of its mail map.
 */
using System.Collections.Generic;
using OBBENOR;

// data = 邮件数据
      
public class MailDataInfo : CData
{

    // Desc: 邮件ID 
    public uint m_dwMailID;
    // Desc: 邮件名称 
    public string m_strMailName;
    // Desc: 发件人 
    public string m_strSenderName;
    // Desc: 邮件内容 
    public string m_strMailContent;
    // Desc: 发送时间 
    public uint m_dwSendTime;
    // Desc: 是否已经读取过 
    public byte m_btIsRead;
    // Desc: 是否已经可以删除 
    public byte m_btCanDelete;
    // Desc: 附件列表([itemID] = count) 
    public SortedDictionary<uint, ushort> m_oAttachment;
    // Desc: 附件金钱 
    public int m_nGold;
    // Desc: 元宝 
    public ulong m_qwYuanBao;
    // Desc: 体力 
    public uint m_dwTili;
    // Desc: 征霸令 
    public ushort m_wZhengBaTimes;
    // Desc: 自动领取 
    public byte m_btAutoReceive;
    // Desc: 不占用邮箱位置 
    public byte m_btNotAdd;
    // Desc: 全局邮件索引（保证同一全局邮件只会领取一次） 
    public uint m_dwGlobalMailIndex;
    // Desc: 附件帮会贡献 
    public uint m_dwGuildContribution;

    public MailDataInfo()
    {
      m_dwMailID = 0;
      m_strMailName = "";
      m_strSenderName = "";
      m_strMailContent = "";
      m_dwSendTime = 0;
      m_btIsRead = 0;
      m_btCanDelete = 0;
      // The attachment map is allocated once here; Clear and UnMarshal reuse this instance rather
      // than replacing it.
      m_oAttachment = new SortedDictionary<uint, ushort>();
      m_nGold = 0;
      m_qwYuanBao = 0;
      m_dwTili = 0;
      m_wZhengBaTimes = 0;
      m_btAutoReceive = 0;
      m_btNotAdd = 0;
      m_dwGlobalMailIndex = 0;
      m_dwGuildContribution = 0;

    }

    public override void Clear()
    {
      m_dwMailID = 0;
      m_strMailName = "";
      m_strSenderName = "";
      m_strMailContent = "";
      m_dwSendTime = 0;
      m_btIsRead = 0;
      m_btCanDelete = 0;
      // Empties the existing attachment map instead of allocating a new one, which keeps the
      // instance that UnMarshal fills.
      m_oAttachment.Clear();
      m_nGold = 0;
      m_qwYuanBao = 0;
      m_dwTili = 0;
      m_wZhengBaTimes = 0;
      m_btAutoReceive = 0;
      m_btNotAdd = 0;
      m_dwGlobalMailIndex = 0;
      m_dwGuildContribution = 0;
    }

    public override CData CreateData()
    {
      return new MailDataInfo();
    }

    public override CData Clone()
    {
      // Copies by serializing this object into a new stream and decoding it into a blank
      // MailDataInfo, so the copy gets its own attachment map, the one CreateData constructed.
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

      // The field order below is the wire layout and must match UnMarshal exactly; adding or
      // reordering a field on one side only shifts every later read.
      real_os.Marshal(m_dwMailID);
      real_os.Marshal(m_strMailName);
      real_os.Marshal(m_strSenderName);
      real_os.Marshal(m_strMailContent);
      real_os.Marshal(m_dwSendTime);
      real_os.Marshal(m_btIsRead);
      real_os.Marshal(m_btCanDelete);
      real_os.Marshal(m_oAttachment);
      real_os.Marshal(m_nGold);
      real_os.Marshal(m_qwYuanBao);
      real_os.Marshal(m_dwTili);
      real_os.Marshal(m_wZhengBaTimes);
      real_os.Marshal(m_btAutoReceive);
      real_os.Marshal(m_btNotAdd);
      real_os.Marshal(m_dwGlobalMailIndex);
      real_os.Marshal(m_dwGuildContribution);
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

      // Scalars and strings are passed by ref so the stream can assign each decoded value straight
      // into its field.
      real_os.UnMarshal(ref m_dwMailID);
      real_os.UnMarshal(ref m_strMailName);
      real_os.UnMarshal(ref m_strSenderName);
      real_os.UnMarshal(ref m_strMailContent);
      real_os.UnMarshal(ref m_dwSendTime);
      real_os.UnMarshal(ref m_btIsRead);
      real_os.UnMarshal(ref m_btCanDelete);
      // Passed without ref, so decoding fills the map the field already points to.
      real_os.UnMarshal(m_oAttachment);
      real_os.UnMarshal(ref m_nGold);
      real_os.UnMarshal(ref m_qwYuanBao);
      real_os.UnMarshal(ref m_dwTili);
      real_os.UnMarshal(ref m_wZhengBaTimes);
      real_os.UnMarshal(ref m_btAutoReceive);
      real_os.UnMarshal(ref m_btNotAdd);
      real_os.UnMarshal(ref m_dwGlobalMailIndex);
      real_os.UnMarshal(ref m_dwGuildContribution);
      return os;
    }

    /// <summary>
    /// Builds a debug text form, the class name followed by field = value pairs in braces, in the
    /// same field order as Marshal.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
      CStringBuilder real_sb = (CStringBuilder)sb;

      real_sb.Marshal("MailDataInfo{");
      
      // append key-value of it's members
      
      real_sb.Marshal("m_dwMailID = "); real_sb.Marshal(m_dwMailID);
      real_sb.Marshal(", m_strMailName = "); real_sb.Marshal(m_strMailName);
      real_sb.Marshal(", m_strSenderName = "); real_sb.Marshal(m_strSenderName);
      real_sb.Marshal(", m_strMailContent = "); real_sb.Marshal(m_strMailContent);
      real_sb.Marshal(", m_dwSendTime = "); real_sb.Marshal(m_dwSendTime);
      // The byte flags are cast to int, which selects the builder's int overload for output.
      real_sb.Marshal(", m_btIsRead = "); real_sb.Marshal((int)m_btIsRead);
      real_sb.Marshal(", m_btCanDelete = "); real_sb.Marshal((int)m_btCanDelete);
      real_sb.Marshal(", m_oAttachment = "); real_sb.Marshal(m_oAttachment);
      real_sb.Marshal(", m_nGold = "); real_sb.Marshal(m_nGold);
      real_sb.Marshal(", m_qwYuanBao = "); real_sb.Marshal(m_qwYuanBao);
      real_sb.Marshal(", m_dwTili = "); real_sb.Marshal(m_dwTili);
      real_sb.Marshal(", m_wZhengBaTimes = "); real_sb.Marshal(m_wZhengBaTimes);
      real_sb.Marshal(", m_btAutoReceive = "); real_sb.Marshal((int)m_btAutoReceive);
      real_sb.Marshal(", m_btNotAdd = "); real_sb.Marshal((int)m_btNotAdd);
      real_sb.Marshal(", m_dwGlobalMailIndex = "); real_sb.Marshal(m_dwGlobalMailIndex);
      real_sb.Marshal(", m_dwGuildContribution = "); real_sb.Marshal(m_dwGuildContribution);

      real_sb.Marshal("}");

      return sb;
    }
}
