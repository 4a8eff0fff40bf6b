/// protocol = PtcC2GReq_DeleteAllMail

using OBBENOR;
      
/// <summary>
/// C -> G 邮件 删除所有邮件
/// 请求
/// M_PTC_BEGIN    = 1290, 
/// </summary>
public class PtcC2GReq_DeleteAllMail : CProtocol
{
    // 协议ID
    public const uint PROTOCOL_TYPE = 1290;
    
    /// <summary>
    /// Passes the fixed protocol ID 1290 to the base CProtocol; the request carries no fields of
    /// its own.
    /// </summary>
    public PtcC2GReq_DeleteAllMail()
        : base(PROTOCOL_TYPE)
    {
    }
    
    public override string GetName() { return  "PtcC2GReq_DeleteAllMail"; }
    public override ushort GetProfileLevel () { return 0; }

    /// <summary>
    /// Left empty because the request has no fields to reset.
    /// </summary>
    public override void Clear()
    {
    }

    public override bool IsCanCache() { return true; }

    public override CData CreateData()
    {
      return new PtcC2GReq_DeleteAllMail();
    }

    public override CData Clone()
    {
      // With no fields, Clone round-trips an empty payload and returns a fresh instance from
      // CreateData.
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
            
      // Writes nothing to the stream, matching UnMarshal, which reads nothing.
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

      return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
      CStringBuilder real_sb = (CStringBuilder)sb;

      // The debug form is only the class name followed by empty braces.
      real_sb.Marshal("PtcC2GReq_DeleteAllMail{");

      real_sb.Marshal("}");

      return sb;
    }
}
