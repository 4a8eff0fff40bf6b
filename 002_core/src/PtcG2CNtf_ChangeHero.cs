/*
 * Tells the client to switch hero by forwarding the role template ID and the system flag to the
 * account's ChangeHero, with true as the third argument. The two fields go on the wire as a bool
 * followed by a uint, and UnMarshal reads them back in that order. When the core has no account,
 * the message has no effect.
 */
using OBBENOR;

public class PtcG2CNtf_ChangeHero : CProtocol
{
	public PtcG2CNtf_ChangeHero() : base(132u)
	{
		this.m_bIsSystem = false;
		this.m_dwRoleTemplateID = 0u;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
		// With no account loaded, the notification is ignored.
		if (ccore.Account != null)
		{
			ccore.Account.ChangeHero(this.m_dwRoleTemplateID, this.m_bIsSystem, true);
		}
	}

	public override string GetName()
	{
		return "PtcG2CNtf_ChangeHero";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		this.m_bIsSystem = false;
		this.m_dwRoleTemplateID = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_ChangeHero();
	}

	public override CData Clone()
	{
		COctetsStream coctetsStream = new COctetsStream();
		CData cdata = this.CreateData();
		((IOctetsStream)coctetsStream).Marshal(this);
		((IOctetsStream)coctetsStream).UnMarshal(cdata);
		return cdata;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The wire order is m_bIsSystem then m_dwRoleTemplateID, and UnMarshal must match it or
		// each field would read the other's bytes.
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).Marshal(this.m_bIsSystem);
		((IOctetsStream)coctetsStream).Marshal(this.m_dwRoleTemplateID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_bIsSystem);
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_dwRoleTemplateID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		 // Appends text of the form PtcG2CNtf_ChangeHero{m_bIsSystem = ..., m_dwRoleTemplateID =
		 // ...}.
		 CStringBuilder stringBuilder = (CStringBuilder)sb;
		((IStringBuilder)stringBuilder).Marshal("PtcG2CNtf_ChangeHero{");
		((IStringBuilder)stringBuilder).Marshal("m_bIsSystem = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_bIsSystem);
		((IStringBuilder)stringBuilder).Marshal(", m_dwRoleTemplateID = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_dwRoleTemplateID);
		((IStringBuilder)stringBuilder).Marshal("}");
		return sb;
	}

	public const uint PROTOCOL_TYPE = 132u;

	public bool m_bIsSystem;

	public uint m_dwRoleTemplateID;
}
