/*
 * Holds the role name and return code the server sends to an inviter whose invite failed. Process
 * has an empty body. The fields are filled by UnMarshal, name first, then reason.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
/// 通知邀请者失败原因
/// </summary>
public class PtcM2CNtf_TeamInviteFailReason : CProtocol
{
	// 协议
	public const uint PROTOCOL_TYPE = 264;
	public string m_strRoleName; // String 1 
	public ECliRetCode m_eReason; // Enum 1 

	/// <summary>
    /// 使用接口传入INetworkCallBack处理
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
    }

	#region Unity
    public PtcM2CNtf_TeamInviteFailReason() : base(PROTOCOL_TYPE)
    {
		m_strRoleName = "";
		// The reason defaults to the success code, so a fresh or cleared message reads as no
		// failure until UnMarshal sets it.
		m_eReason = ECliRetCode.ECRC_SUCCESS;
    }

    public override string GetName()
    {
		return "PtcM2CNtf_TeamInviteFailReason";
    }

	public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
    {
		m_strRoleName = "";
		m_eReason = ECliRetCode.ECRC_SUCCESS;
    }

	/// <summary>
	/// Returns true here; the config, full-data, member-join, application and update messages in
	/// this document do not override it.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcM2CNtf_TeamInviteFailReason();
	}

	public override CData Clone()
	{
		// Copies through a fresh stream, using the same round trip as the other messages.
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
		stream.Marshal(m_strRoleName);
		stream.Marshal(m_eReason);
		return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
		COctetsStream stream = (COctetsStream)os;
		// The read order must match Marshal exactly; a string read in the wrong slot would shift
		// every later field.
		stream.UnMarshal(ref m_strRoleName);
		stream.UnMarshal(ref m_eReason);
		return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("PtcM2CNtf_TeamInviteFailReason{");
		csb.Marshal("m_strRoleName = ");
		csb.Marshal(m_strRoleName);
		csb.Marshal(", m_eReason = ");
		csb.Marshal(m_eReason.ToString());
		csb.Marshal("}");
		return sb;
    }
    #endregion
}
