/*
 * Turns attacking on or off in the current scene by copying the received flag into the scene's
 * m_bCanAttack, so true enables attacking and false disables it. The flag is a single bool on the
 * wire.
 */
using OBBENOR;

public class PtcG2CNtf_StartAttack : CProtocol
{
	public PtcG2CNtf_StartAttack() : base(1167u)
	{
		this.m_bStartAttack = false;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
		// Scene is dereferenced directly, so a scene must be loaded when this is processed; a null
		// Scene throws NullReferenceException.
		ccore.Scene.m_bCanAttack = this.m_bStartAttack;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_StartAttack";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		// Resets to the constructor's false, so a cleared message would disable attacking if it
		// were processed.
		this.m_bStartAttack = false;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_StartAttack();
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
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).Marshal(this.m_bStartAttack);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_bStartAttack);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		 CStringBuilder stringBuilder = (CStringBuilder)sb;
		((IStringBuilder)stringBuilder).Marshal("PtcG2CNtf_StartAttack{");
		((IStringBuilder)stringBuilder).Marshal("m_bStartAttack = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_bStartAttack);
		((IStringBuilder)stringBuilder).Marshal("}");
		return sb;
	}

	public const uint PROTOCOL_TYPE = 1167u;

	public bool m_bStartAttack;
}
