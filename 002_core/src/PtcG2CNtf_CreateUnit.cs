/*
 * Delivers the full description of a new unit, which the core's unit factory turns into a unit.
 * After creation, the unit's account ID and name may also be recorded with the account. That
 * happens only when a scene is active, its map logic asks for account names, the ID is nonzero and
 * the name is non-empty. The single UnitInfo payload is marshalled as one nested object.
 */
using OBBENOR;

public class PtcG2CNtf_CreateUnit : CProtocol
{
	public PtcG2CNtf_CreateUnit() : base(131u)
	{
		this.m_oUnitInfo = new UnitInfo();
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CUnitFactory unitFactory = ((GameCore.CCore)pNetworkCallBack).UnitFactory;
		// Creation is unconditional and happens before the scene check below.
		unitFactory.CreateUnit(this.m_oUnitInfo);
		GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
		// All four conditions must hold; an account ID of 0 or an empty name skips the recording
		// even when the map logic flag is set.
		if (ccore.Scene != null && ccore.Scene.MapLogic.m_bUpdateUnitAccountName && this.m_oUnitInfo.m_qwAccountID != 0UL && this.m_oUnitInfo.m_strAccountName.Length > 0)
		{
			ccore.Account.AddAccountNameList(this.m_oUnitInfo.m_qwAccountID, this.m_oUnitInfo.m_strAccountName);
		}
	}

	public override string GetName()
	{
		return "PtcG2CNtf_CreateUnit";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		this.m_oUnitInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_CreateUnit();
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
		((IOctetsStream)coctetsStream).Marshal(this.m_oUnitInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).UnMarshal(this.m_oUnitInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		 CStringBuilder stringBuilder = (CStringBuilder)sb;
		((IStringBuilder)stringBuilder).Marshal("PtcG2CNtf_CreateUnit{");
		((IStringBuilder)stringBuilder).Marshal("m_oUnitInfo = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_oUnitInfo);
		((IStringBuilder)stringBuilder).Marshal("}");
		return sb;
	}

	public const uint PROTOCOL_TYPE = 131u;

	public UnitInfo m_oUnitInfo;
}
