/// protocol = PtcC2GReq_ReadMail

using OBBENOR;
      
/// <summary>
/// C -> G 邮件 阅读邮件
/// 请求
/// M_PTC_BEGIN    = 168, 
/// </summary>
public class PtcC2GReq_ReadMail : CProtocol
{
    // 协议ID
    public const uint PROTOCOL_TYPE = 168;
    /// <summary>
    /// ID of the mail being opened; it is the only payload field and is 0 when the object is new or
    /// cleared.
    /// </summary>
    public uint m_dwMailID;
    
    /// <summary>
    /// Hands protocol ID 168 to the base class.
    /// </summary>
    public PtcC2GReq_ReadMail()
        : base(PROTOCOL_TYPE)
    {
      m_dwMailID = 0;
    }
    
    public override string GetName() { return  "PtcC2GReq_ReadMail"; }
    public override ushort GetProfileLevel () { return 0; }

    public override void Clear()
    {
      m_dwMailID = 0;
    }

    /// <summary>
    /// Returns true, as the two delete requests do, while PtcC2GReq_GetMailAttachment leaves
    /// IsCanCache at the base behaviour.
    /// </summary>
    public override bool IsCanCache() { return true; }

    public override CData CreateData()
    {
      return new PtcC2GReq_ReadMail();
    }

    public override CData Clone()
    {
      // Copying runs through Marshal and UnMarshal, so any field added later must be handled in
      // both, or Clone drops it.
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

      // Writes the one uint that UnMarshal reads back by ref.
      real_os.Marshal(m_dwMailID);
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

      real_os.UnMarshal(ref m_dwMailID);
      return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
      CStringBuilder real_sb = (CStringBuilder)sb;

      // The debug text lists only m_dwMailID inside the named braces.
      real_sb.Marshal("PtcC2GReq_ReadMail{");
      
      // append key-value of it's members
      
      real_sb.Marshal("m_dwMailID = "); real_sb.Marshal(m_dwMailID);

      real_sb.Marshal("}");

      return sb;
    }
}
