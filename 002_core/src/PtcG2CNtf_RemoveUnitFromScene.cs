/*
 * Tells the client to remove one unit, named by its uint ID, from the current scene. The ID goes
 * to the scene's RemoveUnit together with the fixed value -500. When no scene is loaded, the
 * message has no effect. The ID is the only field on the wire.
 */
using OBBENOR;

public class PtcG2CNtf_RemoveUnitFromScene : CProtocol
{
	public PtcG2CNtf_RemoveUnitFromScene() : base(125u)
	{
		this.m_dwUnitID = 0u;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
		// This guard means a removal that arrives with no scene loaded is dropped rather than held
		// for later.
		if (ccore.Scene != null)
		{
			ccore.Scene.RemoveUnit(this.m_dwUnitID, -500);
		}
	}

	public override string GetName()
	{
		return "PtcG2CNtf_RemoveUnitFromScene";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		// Resets to 0, the same value the constructor sets.
		this.m_dwUnitID = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_RemoveUnitFromScene();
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
		((IOctetsStream)coctetsStream).Marshal(this.m_dwUnitID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_dwUnitID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		 CStringBuilder stringBuilder = (CStringBuilder)sb;
		((IStringBuilder)stringBuilder).Marshal("PtcG2CNtf_RemoveUnitFromScene{");
		((IStringBuilder)stringBuilder).Marshal("m_dwUnitID = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_dwUnitID);
		((IStringBuilder)stringBuilder).Marshal("}");
		return sb;
	}

	public const uint PROTOCOL_TYPE = 125u;

	public uint m_dwUnitID;
}
