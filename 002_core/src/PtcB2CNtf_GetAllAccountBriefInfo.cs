/*
 * Delivers a list of account brief entries to the core: UnMarshal fills the list from the stream,
 * and Process hands it to CCore.OnReplyAccountBriefInfoList. Clone copies the object by
 * serializing it and reading it back into a fresh instance from CreateData.
 */
using OBBENOR;
using GameCore;

public class PtcB2CNtf_GetAllAccountBriefInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 398u;

	public System.Collections.Generic.List<AccountBriefInfo> m_oVecAccountBriefInfo;

	/// <summary>
	/// The core receives this object's own list instance, not a copy, so a later Clear on this
	/// object also empties the list the core holds if it keeps that reference.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		((CCore)pNetworkCallBack).OnReplyAccountBriefInfoList(m_oVecAccountBriefInfo);
	}

	public PtcB2CNtf_GetAllAccountBriefInfo()
		: base(PROTOCOL_TYPE)
	{
		m_oVecAccountBriefInfo = new System.Collections.Generic.List<AccountBriefInfo>();
	}

	public override string GetName()
	{
		return "PtcB2CNtf_GetAllAccountBriefInfo";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Empties the list rather than replacing it, which keeps the instance that UnMarshal
		// writes into.
		m_oVecAccountBriefInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcB2CNtf_GetAllAccountBriefInfo();
	}

	public override CData Clone()
	{
		COctetsStream oOs = new COctetsStream();
		CData oArg = CreateData();
		oOs.Marshal(this);
		oOs.UnMarshal(oArg);
		return oArg;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream OS = (COctetsStream)os;
		OS.Marshal(m_oVecAccountBriefInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream OS = (COctetsStream)os;
		OS.UnMarshal(m_oVecAccountBriefInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder SB = (CStringBuilder)sb;
		SB.Marshal("PtcB2CNtf_GetAllAccountBriefInfo{");
		SB.Marshal("m_oVecAccountBriefInfo = ");
		SB.Marshal(m_oVecAccountBriefInfo);
		SB.Marshal("}");
		return sb;
	}
}
