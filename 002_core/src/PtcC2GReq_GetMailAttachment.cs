/// protocol = PtcC2GReq_GetMailAttachment

using System.Collections.Generic;
using OBBENOR;
      
/// <summary>
/// C -> G 邮件 领取附件
/// 请求
/// M_PTC_BEGIN    = 173, 
/// </summary>
public class PtcC2GReq_GetMailAttachment : CProtocol
{
    // 协议ID
    public const uint PROTOCOL_TYPE = 173;
    /// <summary>
    /// Mail IDs whose attachments are requested, kept in list order; one request can carry several
    /// IDs, and duplicates are not filtered here.
    /// </summary>
    public List<uint> m_oMailIDList;
    
    /// <summary>
    /// Sets protocol ID 173 and allocates the list, which Clear and UnMarshal then reuse.
    /// </summary>
    public PtcC2GReq_GetMailAttachment()
        : base(PROTOCOL_TYPE)
    {
      m_oMailIDList = new List<uint>();
    }
    
    public override string GetName() { return  "PtcC2GReq_GetMailAttachment"; }
    public override ushort GetProfileLevel () { return 0; }

    /// <summary>
    /// Empties the list in place rather than replacing it.
    /// </summary>
    public override void Clear()
    {
      m_oMailIDList.Clear();
    }

    /// <summary>
    /// Unlike PtcC2GReq_ReadMail, PtcC2GReq_DeleteMail and PtcC2GReq_DeleteAllMail, this class does
    /// not override IsCanCache, so it keeps CProtocol's behaviour.
    /// </summary>
    public override CData CreateData()
    {
      return new PtcC2GReq_GetMailAttachment();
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
      // 如果抛异常说明你错误的继承了当前类
      COctetsStream real_os = (COctetsStream) (os);

      real_os.Marshal(m_oMailIDList);
      return os;
    }
        
    /// <summary>
    /// 解码
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
      // 如果抛异常说明你错误的继承了当前类
      COctetsStream real_os = (COctetsStream)(os);

      // Passed without ref, so the decoded IDs go into the existing list, which therefore must not
      // be null.
      real_os.UnMarshal(m_oMailIDList);
      return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
      CStringBuilder real_sb = (CStringBuilder)sb;

      real_sb.Marshal("PtcC2GReq_GetMailAttachment{");
      
      // append key-value of it's members
      
      real_sb.Marshal("m_oMailIDList = "); real_sb.Marshal(m_oMailIDList);

      real_sb.Marshal("}");

      return sb;
    }
}
