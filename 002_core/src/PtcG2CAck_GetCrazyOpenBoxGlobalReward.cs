using OBBENOR;
using GameCore;

/// <summary>
/// G2C 获取全体开转盘奖励成功
/// </summary>
public class PtcG2CAck_GetCrazyOpenBoxGlobalReward : CProtocol
{
	/// <summary>
	/// 协议类型码
	/// </summary>
	public const uint PROTOCOL_TYPE = 1463;
		
	/// <summary>
	/// 协议处理过程
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) 
	{
	    CCore oCore = pNetworkCallBack as CCore;
        // The drop info is decoded but not passed on; only the result, season and the set of
        // claimed entries reach the wheel state.
        oCore.GetCrazyOpenBox().UpdateGlobalRewardInfo(m_eResult, m_dwSeasonID, m_oHasGotOpenBoxGlobalRewardSet);

	}

	public ECliRetCode m_eResult; // 结果状态码 {type,default}
	public uint m_dwSeasonID; // 赛季ID {type,default}
	public BattleDropInfo m_oDropInfo; // 战斗掉落信息 {type,default}
	/// <summary>
	/// A sorted set, so duplicate entries from the server collapse to one and iteration order is
	/// ascending.
	/// </summary>
	public SortedSet<uint> m_oHasGotOpenBoxGlobalRewardSet; // 全服抽过奖励的玩家数 {type,default}

    /// <summary>
    /// 构造
    /// </summary>
	public PtcG2CAck_GetCrazyOpenBoxGlobalReward() : 
	    base(PROTOCOL_TYPE)
	{
        // Defaults to success, so an object that was never decoded reads as a successful result.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwSeasonID = 0;
        m_oDropInfo = new BattleDropInfo();
        m_oHasGotOpenBoxGlobalRewardSet = new SortedSet<uint>();
    }
	/// <summary>
	/// 取得协议名
	/// </summary>
    /// <returns></returns>
	public override string GetName()
	{
		return "PtcG2CAck_GetCrazyOpenBoxGlobalReward";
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
	    m_dwSeasonID = 0;
	    // Nested objects are cleared in place so the instances made in the constructor are reused
	    // between messages.
	    m_oDropInfo.Clear();
	    m_oHasGotOpenBoxGlobalRewardSet.Clear();
	}

    /// <summary>
    /// CreateData
    /// </summary>
    /// <returns></returns>
	public override CData CreateData()
	{
		return new PtcG2CAck_GetCrazyOpenBoxGlobalReward();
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
		// Field order here must match UnMarshal exactly; reordering either side breaks decoding.
		roOS.Marshal(m_eResult);
		roOS.Marshal(m_dwSeasonID);
		roOS.Marshal(m_oDropInfo);
		roOS.Marshal(m_oHasGotOpenBoxGlobalRewardSet);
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
		// Value fields use ref, while reference fields are filled in place in the objects that
		// already exist.
		roOS.UnMarshal(ref m_eResult);
		roOS.UnMarshal(ref m_dwSeasonID);
		roOS.UnMarshal(m_oDropInfo);
		roOS.UnMarshal(m_oHasGotOpenBoxGlobalRewardSet);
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
	    roSb.Marshal("PtcG2CAck_GetCrazyOpenBoxGlobalReward{");
		roSb.Marshal("m_eResult = ");
		roSb.Marshal(m_eResult.ToString());
		roSb.Marshal(", m_dwSeasonID = ");
		roSb.Marshal(m_dwSeasonID);
		roSb.Marshal(", m_oDropInfo = ");
		roSb.Marshal(m_oDropInfo);
		roSb.Marshal(", m_oHasGotOpenBoxGlobalRewardSet = ");
		roSb.Marshal(m_oHasGotOpenBoxGlobalRewardSet);
	    roSb.Marshal("}");
        return sb;
	}
}
