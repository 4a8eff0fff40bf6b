/*
 * Shows server text over a unit. Process finds the unit by ID and passes m_strMsg to its AI
 * manager's on-screen text call, ignoring the notice when no unit is found. The ID and the string
 * are serialized in that order.
 */
using OBBENOR;
using GameCore;
using core.unit;



public class PtcG2CNtf_SystemMsg : CProtocol
{
	public const uint PROTOCOL_TYPE = 1108;

	public uint m_dwUnitID;
	public string m_strMsg;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore ptr = (CCore)pNetworkCallBack;
		CUnit unit = ptr.UnitFactory.GetUnit(m_dwUnitID);
		if (unit != null)
		{
			// The false flag is passed as is, and its effect is decided inside PlayTextOnScreen.
			unit.UnitAiMgr.PlayTextOnScreen(m_strMsg, false);
		}
	}

	public PtcG2CNtf_SystemMsg() : base(1108u)
	{
		m_dwUnitID = 0u;
		m_strMsg = "";
	}

	public override string GetName()
	{
		return "PtcG2CNtf_SystemMsg";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Matches the constructor: the ID goes to 0 and the text to empty.
	/// </summary>
	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_strMsg = "";
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_SystemMsg();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal((CData)this);
		// Fills the new instance from the stream just written, so the copy holds its own values.
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// The unit ID goes before the string, and UnMarshal reads in the same order.
		cOctetsStream.Marshal(m_dwUnitID);
		cOctetsStream.Marshal(m_strMsg);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwUnitID);
		cOctetsStream.UnMarshal(ref m_strMsg);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_SystemMsg{");
		cStringBuilder.Marshal("m_dwUnitID = ");
		cStringBuilder.Marshal(m_dwUnitID);
		cStringBuilder.Marshal(", m_strMsg = ");
		cStringBuilder.Marshal(m_strMsg);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
