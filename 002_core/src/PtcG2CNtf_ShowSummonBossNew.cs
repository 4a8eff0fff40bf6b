/*
 * Notification with one flag, m_bShowNew, which is the only field written to and read from the
 * stream under type 1286. Clear restores the constructor default of false, and IsCanCache reports
 * true for this type.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_ShowSummonBossNew : CProtocol
{
	public const uint PROTOCOL_TYPE = 1286u;

	public bool m_bShowNew;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	/// <summary>
	/// The number passed to the base constructor equals PROTOCOL_TYPE, so keep the two equal if
	/// either one changes.
	/// </summary>
	public PtcG2CNtf_ShowSummonBossNew() : base(1286u)
	{
		m_bShowNew = false;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_ShowSummonBossNew";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_bShowNew = false;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_ShowSummonBossNew();
	}

	public override CData Clone()
	{
		COctetsStream oOctsTmp = new COctetsStream();

		CData oData = CreateData();

		oOctsTmp.Marshal(this);
		oOctsTmp.UnMarshal(oData);

		return oData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.Marshal(m_bShowNew);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		// The flag is read by ref straight into the field, so after UnMarshal it holds the
		// sender's value instead of the default false.
		osTmp.UnMarshal(ref m_bShowNew);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbTmp = (CStringBuilder)sb;

		// The text is the class name, then "{m_bShowNew = ", then the builder's rendering of the
		// flag, then "}".
		sbTmp.Marshal("PtcG2CNtf_ShowSummonBossNew{");
		sbTmp.Marshal("m_bShowNew = ");
		sbTmp.Marshal(m_bShowNew);
		sbTmp.Marshal("}");
		return sb;
	}

}
