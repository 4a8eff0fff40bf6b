/*
 * Client-side definitions for team-queue replies for map copies: creating a queue team, joining
 * one, and a start notice carrying hero ids. Each class follows the CProtocol pattern of a fixed
 * type number, field-by-field Marshal and UnMarshal in matching order, Clone by round trip through
 * a new COctetsStream, and Clear resetting to constructor defaults. Process in all three only
 * casts the callback to GameCore.CCore and does nothing further, so receiving these replies
 * changes no client state.
 */
using System.Collections.Generic;
using OBBENOR;

// 组队匹配副本请求应答, Req: PtcC2XReq_CreateMapCopyTeam
public class PtcX2CAck_CreateMapCopyTeam : CProtocol
{
    /// <summary>
    /// Same value as the 1068 given to the base constructor; both have to agree.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1068U; // 协议类型

    public ushort m_wQueueCfgID;
    public ECliRetCode m_eResult;

    /// <summary>
    /// The cast throws InvalidCastException when the callback is not a GameCore.CCore; nothing else
    /// happens on receipt.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
    }
	public PtcX2CAck_CreateMapCopyTeam()
		: base(1068)
	{
		m_wQueueCfgID = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override string GetName()
	{
		return "PtcX2CAck_CreateMapCopyTeam";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_wQueueCfgID = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	/// <summary>
	/// Returns true for this class and for JoinMapCopyTeam; TeamMapCopyHero does not override it.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcX2CAck_CreateMapCopyTeam();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pNewProtocol = this.CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(pNewProtocol);

		return pNewProtocol;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		// Queue config id before result; UnMarshal must read them in this same order.
		cs.Marshal(this.m_wQueueCfgID);
		cs.Marshal(this.m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.UnMarshal(ref this.m_wQueueCfgID);
		cs.UnMarshal(ref this.m_eResult);
		return os;
	}

// Utility/MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;

		// 封包头
		csb.Marshal("PtcX2CAck_CreateMapCopyTeam{");

		// 封包体
		csb.Marshal( "m_wQueueCfgID = " );
		csb.Marshal( this.m_wQueueCfgID );
		csb.Marshal(", m_eResult = ");
		csb.Marshal(m_eResult.ToString());
		
		// 封包尾
		csb.Marshal("}");

		return sb;
	}
}

// 组队匹配进入应答, Req: PtcC2XReq_JoinMapCopyTeam
public class PtcX2CAck_JoinMapCopyTeam : CProtocol
{
    public const uint PROTOCOL_TYPE = 1083U; // 协议类型

    public ushort m_wQueueCfgID;
    /// <summary>
    /// Team id sits between queue id and result on the wire; moving it on one side only shifts the
    /// result read on the other.
    /// </summary>
    public uint m_dwTeamID;
    public ECliRetCode m_eResult;
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
    }
	public PtcX2CAck_JoinMapCopyTeam()
		: base(1083)
	{
		m_wQueueCfgID = 0;
		m_dwTeamID = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override string GetName()
	{
		return "PtcX2CAck_JoinMapCopyTeam";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_wQueueCfgID = 0;
		m_dwTeamID = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcX2CAck_JoinMapCopyTeam();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pNewProtocol = this.CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(pNewProtocol);

		return pNewProtocol;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.Marshal(this.m_wQueueCfgID);
		cs.Marshal(this.m_dwTeamID);
		cs.Marshal(this.m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		// Reads mirror Marshal exactly: queue config id, team id, result.
		cs.UnMarshal(ref this.m_wQueueCfgID);
		cs.UnMarshal(ref this.m_dwTeamID);
		cs.UnMarshal(ref this.m_eResult);
		return os;
	}

// Utility/MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;

		// 封包头
		csb.Marshal("PtcX2CAck_JoinMapCopyTeam{");

		// 封包体
		csb.Marshal( "m_wQueueCfgID = " );
		csb.Marshal( this.m_wQueueCfgID );
		csb.Marshal(", m_dwTeamID = ");
		csb.Marshal(this.m_dwTeamID);
		csb.Marshal(", m_eResult = ");
		csb.Marshal(m_eResult.ToString());
		
		// 封包尾
		csb.Marshal("}");

		return sb;
	}
}

// 组队开始通知
public class PtcX2CAck_TeamMapCopyHero : CProtocol
{
    public const uint PROTOCOL_TYPE = 1094U; // 协议类型

    /// <summary>
    /// Created in the constructor and cleared, never replaced, so UnMarshal can fill it in place.
    /// </summary>
    public List<uint> m_oVecHeroID;
    public ECliRetCode m_eResult;
    /// <summary>
    /// Like the other two replies, only casts the callback; the hero list is not used here.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
    }
	public PtcX2CAck_TeamMapCopyHero()
		: base(1094)
	{
		m_oVecHeroID = new List<uint>();
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override string GetName()
	{
		return "PtcX2CAck_TeamMapCopyHero";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)(0);
	}

	public override void Clear()
	{
		m_oVecHeroID.Clear();
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{
		return new PtcX2CAck_TeamMapCopyHero();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pNewProtocol = this.CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(pNewProtocol);

		return pNewProtocol;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		cs.Marshal(this.m_oVecHeroID);
		cs.Marshal(this.m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cs = (COctetsStream)os;

		// List first, then result, matching Marshal; the list is filled without ref, so it has to
		// already exist.
		cs.UnMarshal(this.m_oVecHeroID);
		cs.UnMarshal(ref this.m_eResult);
		return os;
	}

// Utility/MarshalString
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;

		// 封包头
		csb.Marshal("PtcX2CAck_TeamMapCopyHero{");

		// 封包体
		csb.Marshal("m_oVecHeroID = ");
		csb.Marshal( this.m_oVecHeroID );
		csb.Marshal(", m_eResult = ");
		csb.Marshal(m_eResult.ToString());
		
		// 封包尾
		csb.Marshal("}");

		return sb;
	}
}
