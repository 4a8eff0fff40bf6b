/*
 * Declares the network messages that CCore processes, each a CProtocol subclass. Every class
 * follows the same pattern. A constant type id is passed to the base constructor, and public
 * fields carry the payload. Marshal and UnMarshal write and read those fields in one fixed order
 * on a COctetsStream. Clear restores the constructor defaults, and Clone copies an instance by a
 * serialize-then-deserialize round trip. Process is where a received message takes effect: it
 * casts the callback to CCore, then calls a CCore service, posts a message to its
 * MessageDispatcher, or stops there.
 */
using GameCore;
using OBBENOR;

public class PtcG2CAck_BuyFestivalCampaign : CProtocol
{
	/// <summary>
	/// Must stay equal to the id passed to base(1058u) in the constructor; the two are written
	/// separately and nothing ties them together.
	/// </summary>
	public const uint PROTOCOL_TYPE = 1058u;
	/// <summary>
	/// Starts as ECRC_SUCCESS in both the constructor and Clear, so an instance whose stream never
	/// set this field reads as success.
	/// </summary>
	public ECliRetCode m_eErrCode;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// The cast throws InvalidCastException if the callback is not a CCore; after it nothing
		// else happens for this message.
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcG2CAck_BuyFestivalCampaign()
		: base(1058u)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override string GetName()
	{
		return "PtcG2CAck_BuyFestivalCampaign";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Resets to the same value the constructor sets, so a cleared instance is
		// indistinguishable from a new one.
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_BuyFestivalCampaign();
	}

	public override CData Clone()
	{
		// Copies by round trip: this instance is marshalled into a new stream, and the stream is
		// unmarshalled into a blank instance from CreateData. The copy gets only what Marshal
		// writes, in the order UnMarshal reads it.
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal(this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// The only field on the wire for this message; UnMarshal reads it back with the same call
		// shape.
		cOctetsStream.Marshal(m_eErrCode);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eErrCode);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// With default fields the text is PtcG2CAck_BuyFestivalCampaign{m_eErrCode =
		// ECRC_SUCCESS}, since the enum prints by name via ToString.
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CAck_BuyFestivalCampaign{");
		((IStringBuilder)cStringBuilder).Marshal("m_eErrCode = ");
		((IStringBuilder)cStringBuilder).Marshal(m_eErrCode.ToString());
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
public class PtcG2CAck_ChangeEnChouType : CProtocol
{
	public const uint PROTOCOL_TYPE = 397u;
	public bool m_bSuccess;
	/// <summary>
	/// Defaults to EECT_YYL in the constructor and Clear; only UnMarshal gives it any other value.
	/// </summary>
	public EEnChouType m_eEnChouType;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		// The enum is passed to ChangeEnChouMessage as its int value, together with the success
		// flag.
		core.scene.ChangeEnChouMessage message = new core.scene.ChangeEnChouMessage((int)m_eEnChouType, m_bSuccess);
		// The message is handed to CCore's MessageDispatcher.
		cCore.MessageDispatcher.PostMessage(message);
	}

	public PtcG2CAck_ChangeEnChouType()
		: base(397u)
	{
		m_bSuccess = false;
		m_eEnChouType = EEnChouType.EECT_YYL;
	}

	public override string GetName()
	{
		return "PtcG2CAck_ChangeEnChouType";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_bSuccess = false;
		m_eEnChouType = EEnChouType.EECT_YYL;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_ChangeEnChouType();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal(this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).Marshal(m_bSuccess);
		cOctetsStream.Marshal(m_eEnChouType);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).UnMarshal(ref m_bSuccess);
		cOctetsStream.UnMarshal(ref m_eEnChouType);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// Prints both fields, comma separated, with the enum shown by its name through ToString.
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CAck_ChangeEnChouType{");
		((IStringBuilder)cStringBuilder).Marshal("m_bSuccess = ");
		((IStringBuilder)cStringBuilder).Marshal(m_bSuccess);
		((IStringBuilder)cStringBuilder).Marshal(", m_eEnChouType = ");
		((IStringBuilder)cStringBuilder).Marshal(m_eEnChouType.ToString());
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
public class PtcG2CAck_ResetSaoDang : CProtocol
{
	public const uint PROTOCOL_TYPE = 483u;
	/// <summary>
	/// A 16-bit map id, so it can hold 0 to 65535.
	/// </summary>
	public ushort m_wMapID;
	public ECliRetCode m_eResult;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// Process ends after the cast, so receiving this message only decodes it.
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcG2CAck_ResetSaoDang()
		: base(483u)
	{
		m_wMapID = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override string GetName()
	{
		return "PtcG2CAck_ResetSaoDang";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_wMapID = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_ResetSaoDang();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal(this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).Marshal(m_wMapID);
		cOctetsStream.Marshal(m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).UnMarshal(ref m_wMapID);
		// Reads the result code after the map id, matching Marshal.
		cOctetsStream.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CAck_ResetSaoDang{");
		((IStringBuilder)cStringBuilder).Marshal("m_wMapID = ");
		((IStringBuilder)cStringBuilder).Marshal(m_wMapID);
		((IStringBuilder)cStringBuilder).Marshal(", m_eResult = ");
		((IStringBuilder)cStringBuilder).Marshal(m_eResult.ToString());
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
public class PtcG2CAck_SaoDangEnChou : CProtocol
{
	public const uint PROTOCOL_TYPE = 429u;
	/// <summary>
	/// Allocated once in the constructor and filled in place by UnMarshal, which takes it without
	/// ref. It must therefore never be set to null.
	/// </summary>
	public SaoDangRes m_oSaoDangRes;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		// The message is built around this field's own SaoDangRes object, after it has been filled
		// by UnMarshal.
		core.scene.SaoDangEnChouMessage message = new core.scene.SaoDangEnChouMessage(m_oSaoDangRes);
		cCore.MessageDispatcher.PostMessage(message);
	}

	public PtcG2CAck_SaoDangEnChou()
		: base(429u)
	{
		m_oSaoDangRes = new SaoDangRes();
	}

	public override string GetName()
	{
		return "PtcG2CAck_SaoDangEnChou";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Clears the nested object in place instead of replacing it, so the instance allocated by
		// the constructor is kept.
		m_oSaoDangRes.Clear();
	}

	/// <summary>
	/// Unlike the acknowledgements above, this class does not override IsCanCache and keeps
	/// CProtocol's own answer.
	/// </summary>
	public override CData CreateData()
	{
		return new PtcG2CAck_SaoDangEnChou();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal(this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).Marshal(m_oSaoDangRes);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).UnMarshal(m_oSaoDangRes);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CAck_SaoDangEnChou{");
		((IStringBuilder)cStringBuilder).Marshal("m_oSaoDangRes = ");
		((IStringBuilder)cStringBuilder).Marshal(m_oSaoDangRes);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
/// <summary>
/// Carries the same SaoDangRes payload as PtcG2CAck_SaoDangEnChou under type id 497, but Process
/// stops after the cast instead of posting a message.
/// </summary>
public class PtcG2CAck_SaoDangWuShuang : CProtocol
{
	public const uint PROTOCOL_TYPE = 497u;
	public SaoDangRes m_oSaoDangRes;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcG2CAck_SaoDangWuShuang()
		: base(497u)
	{
		// Needed because UnMarshal fills this object in place and would fail on null.
		m_oSaoDangRes = new SaoDangRes();
	}

	public override string GetName()
	{
		return "PtcG2CAck_SaoDangWuShuang";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Delegates to SaoDangRes.Clear, keeping the constructor's object.
		m_oSaoDangRes.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_SaoDangWuShuang();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal(this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).Marshal(m_oSaoDangRes);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).UnMarshal(m_oSaoDangRes);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CAck_SaoDangWuShuang{");
		((IStringBuilder)cStringBuilder).Marshal("m_oSaoDangRes = ");
		((IStringBuilder)cStringBuilder).Marshal(m_oSaoDangRes);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
public class PtcG2CNtf_AddStarBaoBoxInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 417u;
	public ushort m_wChapterID;
	public ushort m_wDifficult;
	public StarBaoBoxInfo m_oStarBaoBoxInfo;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		// Hands chapter, difficulty and box info to the object returned by GetCampaign; the work
		// for this notification happens there.
		cCore.GetCampaign().OnAddStarBaoBoxInfo(m_wChapterID, m_wDifficult, m_oStarBaoBoxInfo);
	}

	public PtcG2CNtf_AddStarBaoBoxInfo()
		: base(417u)
	{
		m_wChapterID = 0;
		m_wDifficult = 0;
		// Allocated here because UnMarshal fills the nested object in place rather than creating
		// it.
		m_oStarBaoBoxInfo = new StarBaoBoxInfo();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_AddStarBaoBoxInfo";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_wChapterID = 0;
		m_wDifficult = 0;
		// The two ids go back to 0 and the nested box info is cleared in place.
		m_oStarBaoBoxInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_AddStarBaoBoxInfo();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal(this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).Marshal(m_wChapterID);
		((IOctetsStream)cOctetsStream).Marshal(m_wDifficult);
		((IOctetsStream)cOctetsStream).Marshal(m_oStarBaoBoxInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).UnMarshal(ref m_wChapterID);
		((IOctetsStream)cOctetsStream).UnMarshal(ref m_wDifficult);
		((IOctetsStream)cOctetsStream).UnMarshal(m_oStarBaoBoxInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_AddStarBaoBoxInfo{");
		((IStringBuilder)cStringBuilder).Marshal("m_wChapterID = ");
		((IStringBuilder)cStringBuilder).Marshal(m_wChapterID);
		((IStringBuilder)cStringBuilder).Marshal(", m_wDifficult = ");
		((IStringBuilder)cStringBuilder).Marshal(m_wDifficult);
		((IStringBuilder)cStringBuilder).Marshal(", m_oStarBaoBoxInfo = ");
		((IStringBuilder)cStringBuilder).Marshal(m_oStarBaoBoxInfo);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
public class PtcG2CNtf_AddUnitToScene : CProtocol
{
	public const uint PROTOCOL_TYPE = 124u;
	public uint m_dwUnitID;
	public FloatVector3 m_oPos;
	public float m_fFaceTo;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		// Resolves the unit by id through the UnitFactory; the message itself carries only the id.
		CUnit unit = cCore.UnitFactory.GetUnit(m_dwUnitID);
		// If the id matches no unit, or no scene is present, the notification is dropped without
		// any other effect.
		if (unit != null && cCore.Scene != null)
		{
			// Places the unit at the received position and facing.
			cCore.Scene.AddUnit(unit, m_oPos, m_fFaceTo, true);
		}
	}

	public PtcG2CNtf_AddUnitToScene()
		: base(124u)
	{
		m_dwUnitID = 0u;
		m_oPos = new FloatVector3();
		m_fFaceTo = 0f;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_AddUnitToScene";
	}

	public override ushort GetProfileLevel()
	{
		// Returns 3, where every other message here returns 0.
		return 3;
	}

	public override void Clear()
	{
		m_dwUnitID = 0u;
		// The position object is cleared rather than replaced, because UnMarshal writes into the
		// existing FloatVector3.
		m_oPos.Clear();
		m_fFaceTo = 0f;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_AddUnitToScene();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal(this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).Marshal(m_dwUnitID);
		((IOctetsStream)cOctetsStream).Marshal(m_oPos);
		((IOctetsStream)cOctetsStream).Marshal(m_fFaceTo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).UnMarshal(ref m_dwUnitID);
		((IOctetsStream)cOctetsStream).UnMarshal(m_oPos);
		((IOctetsStream)cOctetsStream).UnMarshal(ref m_fFaceTo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_AddUnitToScene{");
		((IStringBuilder)cStringBuilder).Marshal("m_dwUnitID = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwUnitID);
		((IStringBuilder)cStringBuilder).Marshal(", m_oPos = ");
		((IStringBuilder)cStringBuilder).Marshal(m_oPos);
		((IStringBuilder)cStringBuilder).Marshal(", m_fFaceTo = ");
		((IStringBuilder)cStringBuilder).Marshal(m_fFaceTo);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
public class PtcG2CNtf_AfterEnterScene : CProtocol
{
	public const uint PROTOCOL_TYPE = 639u;
	/// <summary>
	/// A 64-bit scene id, read before the 16-bit map id on the wire.
	/// </summary>
	public ulong m_qwSceneID;
	public ushort m_wMapID;
	public NtfEnterSceneInfo m_oNtfEnterSceneInfo;
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		// Passes all three fields to CCore.OnAfterEnterScene.
		cCore.OnAfterEnterScene(m_qwSceneID, m_wMapID, m_oNtfEnterSceneInfo);
	}

	public PtcG2CNtf_AfterEnterScene()
		: base(639u)
	{
		m_qwSceneID = 0uL;
		m_wMapID = 0;
		// Created here so UnMarshal has an object to fill.
		m_oNtfEnterSceneInfo = new NtfEnterSceneInfo();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_AfterEnterScene";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwSceneID = 0uL;
		m_wMapID = 0;
		m_oNtfEnterSceneInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_AfterEnterScene();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal(this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).Marshal(m_qwSceneID);
		((IOctetsStream)cOctetsStream).Marshal(m_wMapID);
		((IOctetsStream)cOctetsStream).Marshal(m_oNtfEnterSceneInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).UnMarshal(ref m_qwSceneID);
		((IOctetsStream)cOctetsStream).UnMarshal(ref m_wMapID);
		((IOctetsStream)cOctetsStream).UnMarshal(m_oNtfEnterSceneInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// The text form lists only m_wMapID; the scene id and enter-scene info are not printed.
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_AfterEnterScene{");
		((IStringBuilder)cStringBuilder).Marshal("m_wMapID = ");
		((IStringBuilder)cStringBuilder).Marshal(m_wMapID);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
