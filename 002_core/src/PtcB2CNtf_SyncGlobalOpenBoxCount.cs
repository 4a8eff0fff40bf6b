using OBBENOR;
using GameCore;

/// <summary>
/// B-&gt;C 全局转盘奖励配置
/// </summary>
public class PtcB2CNtf_SyncGlobalOpenBoxCount : CProtocol
{
	/// <summary>
	/// 协议类型码
	/// </summary>
	public const uint PROTOCOL_TYPE = 1485;
		
	/// <summary>
	/// 协议处理过程
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) 
	{
	    // Processing takes no action, so the received global info is decoded but not applied to
	    // the wheel state.
	    CCore oCore = pNetworkCallBack as CCore;

	}

	/// <summary>
	/// Payload reuses the response type of the global info RPC, so both arrive with the same wire
	/// layout.
	/// </summary>
	public GetCrazyOpenBoxGlobalInfoRes m_oGetCrazyOpenBoxGlobalInfoRes;

    /// <summary>
    /// 构造
    /// </summary>
	public PtcB2CNtf_SyncGlobalOpenBoxCount() : 
	    base(PROTOCOL_TYPE)
	{
        m_oGetCrazyOpenBoxGlobalInfoRes = new GetCrazyOpenBoxGlobalInfoRes();
    }
	/// <summary>
	/// 取得协议名
	/// </summary>
    /// <returns></returns>
	public override string GetName()
	{
		return "PtcB2CNtf_SyncGlobalOpenBoxCount";
	}
	/// <summary>
	/// profile显示级别
	/// </summary>
    /// <returns></returns>
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Clear.
	/// </summary>
	public override void Clear()
	{
	    // Clears the nested object in place instead of replacing it, so the reference made in the
	    // constructor stays valid.
	    m_oGetCrazyOpenBoxGlobalInfoRes.Clear();
	}

    /// <summary>
    /// CreateData
    /// </summary>
    /// <returns></returns>
	public override CData CreateData()
	{
		return new PtcB2CNtf_SyncGlobalOpenBoxCount();
	}
	
	/// <summary>
	/// Clone.This is a Deep Copy operation.
	/// </summary>
	/// <returns></returns>
	public override CData Clone()
	{
		// Deep copy through a serialise and deserialise round trip; any field left out of Marshal
		// or UnMarshal is lost in the copy.
		COctetsStream os = new COctetsStream();
		CData roD = CreateData();
		os.Marshal(this);
		os.UnMarshal(roD);
		return roD;
	}
	
	/// <summary>
	/// Marshal
	/// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
	    COctetsStream roOS = os as COctetsStream;
		roOS.Marshal(m_oGetCrazyOpenBoxGlobalInfoRes);
		return os;
	}

    /// <summary>
    /// UnMarshal
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
	    COctetsStream roOS = os as COctetsStream;
		roOS.UnMarshal(m_oGetCrazyOpenBoxGlobalInfoRes);
		return os;
	}
    
    /// <summary>
    /// MarshalString
    /// </summary>
    /// <param name="sb"></param>
    /// <returns></returns>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
	    CStringBuilder roSb = sb as CStringBuilder;
	    roSb.Marshal("PtcB2CNtf_SyncGlobalOpenBoxCount{");
		roSb.Marshal("m_oGetCrazyOpenBoxGlobalInfoRes = ");
		roSb.Marshal(m_oGetCrazyOpenBoxGlobalInfoRes);
	    roSb.Marshal("}");
        return sb;
	}
}
