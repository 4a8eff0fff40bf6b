/*
 * Passes a keep time from the server to the current scene through SetSceneKeepTime. The value is a
 * single uint on the wire, and the message does nothing when no scene exists. Clear and the
 * constructor both leave it at 0.
 */
using OBBENOR;

public class PtcG2CNtf_SetSceneKeepTime : CProtocol
{
	public PtcG2CNtf_SetSceneKeepTime() : base(794u)
	{
		this.m_dwKeepTime = 0u;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
		// Returning early means a keep time received with no scene is not forwarded anywhere.
		if (ccore.Scene == null)
		{
			return;
		}
		ccore.Scene.SetSceneKeepTime(this.m_dwKeepTime);
	}

	public override string GetName()
	{
		return "PtcG2CNtf_SetSceneKeepTime";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		this.m_dwKeepTime = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_SetSceneKeepTime();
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
		// With a single uint field, Marshal and UnMarshal stay in step as long as both handle only
		// m_dwKeepTime.
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).Marshal(this.m_dwKeepTime);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_dwKeepTime);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		 CStringBuilder stringBuilder = (CStringBuilder)sb;
		((IStringBuilder)stringBuilder).Marshal("PtcG2CNtf_SetSceneKeepTime{");
		((IStringBuilder)stringBuilder).Marshal("m_dwKeepTime = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_dwKeepTime);
		((IStringBuilder)stringBuilder).Marshal("}");
		return sb;
	}

	public const uint PROTOCOL_TYPE = 794u;

	public uint m_dwKeepTime;
}
