/*
 * Wraps one application record, which the server sends only to the team leader. If the team's
 * setting admits applicants automatically, no message is sent. The record is created in the
 * constructor, cleared in place by Clear and filled in place by UnMarshal. Process has an empty
 * body.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 有人申请(设置取决，如果自动进入则不会给协议) 只给队长协议
/// </summary>
public class PtcM2CNtf_TeamNewApplication : CProtocol
{
	// 协议
	public const uint PROTOCOL_TYPE = 258;
	public TeamApplyInfo m_oApplyInfo; // user_type 

	/// <summary>
    /// 使用接口传入INetworkCallBack处理
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
    }

	#region Unity
    public PtcM2CNtf_TeamNewApplication() : base(PROTOCOL_TYPE)
    {
		// Created here because Clear and UnMarshal both work on the existing object and would fail
		// on null.
		m_oApplyInfo = new TeamApplyInfo();
    }

    public override string GetName()
    {
		return "PtcM2CNtf_TeamNewApplication";
    }

	public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
    {
		m_oApplyInfo.Clear();
    }

	public override CData CreateData()
	{
		return new PtcM2CNtf_TeamNewApplication();
	}

	public override CData Clone()
	{
		// Clone serializes the record into a new stream and reads it back, so the copy holds a
		// separate TeamApplyInfo.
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
		stream.Marshal(m_oApplyInfo);
		return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
		COctetsStream stream = (COctetsStream)os;
		// The record is passed without ref and filled in place.
		stream.UnMarshal(m_oApplyInfo);
		return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("PtcM2CNtf_TeamNewApplication{");
		csb.Marshal("m_oApplyInfo = ");
		csb.Marshal(m_oApplyInfo);
		csb.Marshal("}");
		return sb;
    }
    #endregion
}
