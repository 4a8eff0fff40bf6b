/*
 * Carries only a result code for a tower jump reply, written and read as a single field. Clone
 * copies the packet by marshalling it into a fresh stream and unmarshalling into a new instance
 * from CreateData.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_JumpTower : CProtocol
{
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var core = (CCore)pNetworkCallBack;
	}

	public const uint PROTOCOL_TYPE = 668;
	public PtcG2CAck_JumpTower() : base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	public override string GetName()
	{
		return "PtcG2CAck_JumpTower";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}


	/// proto中成员 
	public ECliRetCode m_eResult;
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	/// <summary>
	/// Overridden to true here, as in the reset reply, while the other tower replies in this set
	/// keep the base setting.
	/// </summary>
	public override bool IsCanCache() {

		return true;

	}
	public override CData CreateData()
	{
		return new PtcG2CAck_JumpTower();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);
		CData data = CreateData();
		os.UnMarshal(data);
		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream) os;
		cos.Marshal(m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream) os;
		cos.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("PtcG2CAck_JumpTower{");
		csb.Marshal("m_eResult = ");
		// Produces text such as PtcG2CAck_JumpTower{m_eResult = ECRC_SUCCESS}, since an enum's
		// ToString yields its member name.
		csb.Marshal(m_eResult.ToString());
		csb.Marshal("}");
		return sb;
	}
};
