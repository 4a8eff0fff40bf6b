/*
 * Receives a team type, a team ID and a team setting from the server, and hands the setting to the
 * team manager for that type when processed. Marshal and UnMarshal both use the order type, ID,
 * setting, so the two methods must change together. The setting object is created once and then
 * reused by Clear and UnMarshal, which fill it in place.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 服务器返回序列化的设置数据，用于刚入队或设置变更
/// </summary>
public class PtcM2CNtf_TeamConfig : CProtocol
{
	// 协议
	public const uint PROTOCOL_TYPE = 260;
	public ETeamType m_eTeamType; // public Int 1 
	public uint m_dwTeamID; // uint32 1 
	public TeamSetting m_oTeamSetting; // user_type 

	/// <summary>
    /// 使用接口传入INetworkCallBack处理
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		// The callback is cast straight to CCore, so Process expects the core instance; any other
		// INetworkCallBack throws InvalidCastException.
		CCore core = (CCore)pNetworkCallBack;
		// The manager is picked by m_eTeamType, so a config for one team type changes only that
		// type's team state.
		core.RelationProcessor.GetTeamInfoMgr(m_eTeamType).SetTeamSetting(m_dwTeamID, m_oTeamSetting);
    }

	#region Unity
    public PtcM2CNtf_TeamConfig() : base(PROTOCOL_TYPE)
    {
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_dwTeamID = 0;
		m_oTeamSetting = new TeamSetting();
    }

    public override string GetName()
    {
		return "PtcM2CNtf_TeamConfig";
    }

	public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
    {
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_dwTeamID = 0;
		// The setting is cleared in place, not replaced, because UnMarshal fills this same object
		// without ref.
		m_oTeamSetting.Clear();
    }

	public override CData CreateData()
	{
		return new PtcM2CNtf_TeamConfig();
	}

	public override CData Clone()
	{
		// Clone deep-copies by marshalling this object into a fresh stream and unmarshalling it
		// into a new instance, so the clone shares no TeamSetting reference.
		COctetsStream stream = new COctetsStream();
		CData clone = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(clone);
		return clone;
	}
	#endregion

    #region Marshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_eTeamType);
		stream.Marshal(m_dwTeamID);
		stream.Marshal(m_oTeamSetting);
		return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eTeamType);
		stream.UnMarshal(ref m_dwTeamID);
		stream.UnMarshal(m_oTeamSetting);
		return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("PtcM2CNtf_TeamConfig{");
		csb.Marshal("m_eTeamType = ");
		csb.Marshal(m_eTeamType.ToString());
		csb.Marshal(", m_dwTeamID = ");
		csb.Marshal(m_dwTeamID);
		csb.Marshal(", m_oTeamSetting = ");
		csb.Marshal(m_oTeamSetting);
		csb.Marshal("}");
		return sb;
    }
    #endregion
}
