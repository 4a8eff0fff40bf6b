using System.Collections.Generic;
using OBBENOR;
using GameCore;

/// <summary>
/// B-&gt;C 获取精英赛排行榜信息成功
/// </summary>
public class PtcB2CAck_GetEliteMatchRankInfo : CProtocol
{
	/// <summary>
	/// 协议类型码
	/// </summary>
	public const uint PROTOCOL_TYPE = 1217;
		
	/// <summary>
	/// 协议处理过程
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) 
	{
	    // The ranking result is decoded but not applied anywhere in the client state.
	    CCore oCore = pNetworkCallBack as CCore;

	}

	public ECliRetCode m_eResult; // 协议结果 {type,default}
	/// <summary>
	/// Order of the list is kept as sent by the server; nothing here sorts it.
	/// </summary>
	public List<EliteWatchingBattleRankInfo> m_oInfos; // 排行榜信息 {type,default}

    /// <summary>
    /// 构造
    /// </summary>
	public PtcB2CAck_GetEliteMatchRankInfo() : 
	    base(PROTOCOL_TYPE)
	{
        // Defaults to success with an empty list, so an undecoded message looks like a successful
        // empty ranking.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oInfos = new List<EliteWatchingBattleRankInfo>();
    }
	/// <summary>
	/// 取得协议名
	/// </summary>
    /// <returns></returns>
	public override string GetName()
	{
		return "PtcB2CAck_GetEliteMatchRankInfo";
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
	    m_eResult = ECliRetCode.ECRC_SUCCESS;
	    // The list is cleared rather than replaced, keeping the same instance for UnMarshal to
	    // fill.
	    m_oInfos.Clear();
	}

    /// <summary>
    /// CreateData
    /// </summary>
    /// <returns></returns>
	public override CData CreateData()
	{
		return new PtcB2CAck_GetEliteMatchRankInfo();
	}
	
	/// <summary>
	/// Clone.This is a Deep Copy operation.
	/// </summary>
	/// <returns></returns>
	public override CData Clone()
	{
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
		// The result code is written before the list, and UnMarshal reads them in that same order.
		roOS.Marshal(m_eResult);
		roOS.Marshal(m_oInfos);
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
		roOS.UnMarshal(ref m_eResult);
		roOS.UnMarshal(m_oInfos);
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
	    roSb.Marshal("PtcB2CAck_GetEliteMatchRankInfo{");
		roSb.Marshal("m_eResult = ");
		roSb.Marshal(m_eResult.ToString());
		roSb.Marshal(", m_oInfos = ");
		roSb.Marshal(m_oInfos);
	    roSb.Marshal("}");
        return sb;
	}
}
