/*
 * Defines messages between the game server and the client for skill mapping, cooldown
 * coefficients, skill levels, unit scale, SP, server-driven skill casts and summon-boss missions,
 * plus one RPC that starts a skill cast. Each CProtocol subclass passes its type number to the
 * base constructor and holds public fields. Marshal and UnMarshal write and read those fields in
 * one fixed order, and Clone copies a message by sending it through a fresh stream. MarshalString
 * renders the fields as text. Process casts the network callback to GameCore.CCore and applies the
 * data to a unit component. Where the unit lookup returns null, Process does nothing.
 */
using System.Collections.Generic;
using System.Diagnostics;
using OBBENOR;

/// <summary>
/// Carries a unit id and a pair of skill ids; Process hands both skill ids to that unit's
/// LearnedSkill component through MapSkill.
/// </summary>
public class PtcG2CNtf_MapSkill : CProtocol
{
	/// <summary>
	/// Equals the number passed to the base constructor below, so any change has to be made in both
	/// places.
	/// </summary>
	public const uint PROTOCOL_TYPE = 640u;

	public uint m_dwUnitID;
	public ushort m_wOldSkillID;
	public ushort m_wNewSkillID;

	public PtcG2CNtf_MapSkill()
	: base(640u)
	{
		m_dwUnitID = 0u;
		m_wOldSkillID = 0;
		m_wNewSkillID = 0;
	}

	/// <summary>
	/// The callback must really be a GameCore.CCore, or the cast throws. An id with no matching
	/// unit is ignored without error.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;

		GameCore.CUnit pUnit = pCore.UnitFactory.GetUnit(m_dwUnitID);
		if (pUnit != null)
		{
			core.skill.LearnedSkill ls = pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;

			ls.MapSkill(m_wOldSkillID, m_wNewSkillID);
		}
	}

	public override string GetName()
	{
		return "PtcG2CNtf_MapSkill";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	/// <summary>
	/// Restores the same values the constructor sets, so a cleared instance matches a freshly built
	/// one.
	/// </summary>
	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_wOldSkillID = 0;
		m_wNewSkillID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_MapSkill();
	}

	/// <summary>
	/// Copies by marshalling this object into a new stream and unmarshalling into a blank instance
	/// from CreateData. The copy therefore holds exactly what Marshal writes, and a field left out
	/// of Marshal and UnMarshal would come back at its default.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData v = CreateData();
		s.Marshal((CData)this);
		s.UnMarshal(v);
		return v;
	}

	/// <summary>
	/// Writes unit id, old skill id, then new skill id. The calls pass values only, with no field
	/// names, so UnMarshal must read the same types in the same order or every later field shifts.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_dwUnitID);
		oStream.Marshal(m_wOldSkillID);
		oStream.Marshal(m_wNewSkillID);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_dwUnitID);
		oStream.UnMarshal(ref m_wOldSkillID);
		oStream.UnMarshal(ref m_wNewSkillID);

		return os;
	}

	/// <summary>
	/// Produces text of the form PtcG2CNtf_MapSkill{m_dwUnitID = …, m_wOldSkillID = …,
	/// m_wNewSkillID = …}, with each value formatted by CStringBuilder.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbld = (CStringBuilder)sb;

		sbld.Marshal("PtcG2CNtf_MapSkill{");

		sbld.Marshal("m_dwUnitID = ");
		sbld.Marshal(m_dwUnitID);

		sbld.Marshal(", m_wOldSkillID = ");
		sbld.Marshal(m_wOldSkillID);

		sbld.Marshal(", m_wNewSkillID = ");
		sbld.Marshal(m_wNewSkillID);

		sbld.Marshal("}");

		return sb;
	}

}




/// <summary>
/// Carries a unit id and two float coefficients, which Process passes unchanged to the unit's
/// CoolDownList component through RemoveCoolDownCoef.
/// </summary>
public class PtcG2CNtf_RemoveCoolDownCoef : CProtocol
{
	public const uint PROTOCOL_TYPE = 1163u;

	public uint m_dwUnitID;
	public float m_fCoolDownCoef;
	public float m_fMinCoolDownCoef;

	public PtcG2CNtf_RemoveCoolDownCoef()
	: base(1163u)
	{
		m_dwUnitID = 0u;
		m_fCoolDownCoef = 0;
		m_fMinCoolDownCoef = 0;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;

		// Unlike most handlers here, this one first checks that the factory exists and returns
		// quietly if it does not, before looking up the unit.
		if (pCore.UnitFactory == null)
		{
			return;
		}

		GameCore.CUnit pUnit = pCore.UnitFactory.GetUnit(m_dwUnitID);
		if (pUnit != null)
		{
			core.skill.CoolDownList cdl = pUnit.GetComponent(core.unit.EUnitComponentType.CoolDownList) as core.skill.CoolDownList;

			cdl.RemoveCoolDownCoef(m_fCoolDownCoef, m_fMinCoolDownCoef);
		}
	}

	public override string GetName()
	{
		return "PtcG2CNtf_RemoveCoolDownCoef";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_fCoolDownCoef = 0;
		m_fMinCoolDownCoef = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_RemoveCoolDownCoef();
	}

	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData v = CreateData();
		s.Marshal((CData)this);
		s.UnMarshal(v);
		return v;
	}

	/// <summary>
	/// The order is uint, float, float; UnMarshal below reads them back in that same order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_dwUnitID);
		oStream.Marshal(m_fCoolDownCoef);
		oStream.Marshal(m_fMinCoolDownCoef);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_dwUnitID);
		oStream.UnMarshal(ref m_fCoolDownCoef);
		oStream.UnMarshal(ref m_fMinCoolDownCoef);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbld = (CStringBuilder)sb;

		sbld.Marshal("PtcG2CNtf_RemoveCoolDownCoef{");

		sbld.Marshal("m_dwUnitID = ");
		sbld.Marshal(m_dwUnitID);

		sbld.Marshal(", m_fCoolDownCoef = ");
		sbld.Marshal(m_fCoolDownCoef);

		sbld.Marshal(", m_fMinCoolDownCoef = ");
		sbld.Marshal(m_fMinCoolDownCoef);

		sbld.Marshal("}");

		return sb;
	}

}




/// <summary>
/// Carries a unit id and a sorted map of ushort keys to ushort values, which Process gives to the
/// unit's LearnedSkill component through ResetSkillLevel.
/// </summary>
public class PtcG2CNtf_ResetSkillLevel : CProtocol
{
	public const uint PROTOCOL_TYPE = 1201u;

	public uint m_dwUnitID;
	/// <summary>
	/// Created once in the constructor and never replaced. Clear empties it and UnMarshal fills it
	/// in place, so both depend on it being non-null.
	/// </summary>
	public SortedDictionary<ushort, ushort> m_oLevels;

	public PtcG2CNtf_ResetSkillLevel()
	: base(1201u)
	{
		m_dwUnitID = 0u;
		m_oLevels = new SortedDictionary<ushort, ushort>();
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;

		GameCore.CUnit pUnit = pCore.UnitFactory.GetUnit(m_dwUnitID);
		if (pUnit != null)
		{
			core.skill.LearnedSkill ls = pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;

			if (ls != null)
			{
				SortedDictionary<ushort, ushort> changes = null;
				// The second argument is null, and one local receives both out parameters. It is
				// not read afterwards, so nothing the call reports back is used here.
				ls.ResetSkillLevel(m_oLevels, null, out changes, out changes);
			}
		}
	}

	public override string GetName()
	{
		return "PtcG2CNtf_ResetSkillLevel";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// This class has no IsCanCache override, so it keeps whatever CProtocol returns, unlike the
	/// classes around it that return true.
	/// </summary>
	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_oLevels.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_ResetSkillLevel();
	}

	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData v = CreateData();
		s.Marshal((CData)this);
		s.UnMarshal(v);
		return v;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_dwUnitID);
		oStream.Marshal(m_oLevels);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_dwUnitID);
		// The map is passed without ref, so the stream adds entries to the existing instance
		// rather than assigning a new one.
		oStream.UnMarshal(m_oLevels);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbld = (CStringBuilder)sb;

		sbld.Marshal("PtcG2CNtf_ResetSkillLevel{");

		sbld.Marshal("m_dwUnitID = ");
		sbld.Marshal(m_dwUnitID);

		sbld.Marshal(", m_oLevels = ");
		sbld.Marshal(m_oLevels);

		sbld.Marshal("}");

		return sb;
	}

}




/// <summary>
/// Carries a unit id and a float scale. Process copies the scale into the unit's BoundingBox
/// component if the unit has one.
/// </summary>
public class PtcG2CNtf_ScaleUnit : CProtocol
{
	public const uint PROTOCOL_TYPE = 642u;

	public uint m_dwUnitID;
	public float m_fScale;

	public PtcG2CNtf_ScaleUnit()
	: base(642u)
	{
		m_dwUnitID = 0u;
		m_fScale = 0;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;

		GameCore.CUnit pUnit = pCore.UnitFactory.GetUnit(m_dwUnitID);
		if (pUnit != null)
		{
			core.unit.BoundingBox r = pUnit.GetComponent(core.unit.EUnitComponentType.BoundingBox) as core.unit.BoundingBox;
			if (r != null)
			{
				// The value is assigned as received, so a zero scale from a default or cleared
				// message would be applied as zero.
				r.Scale = m_fScale;
			}
		}
	}

	public override string GetName()
	{
		return "PtcG2CNtf_ScaleUnit";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_fScale = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_ScaleUnit();
	}

	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData v = CreateData();
		s.Marshal((CData)this);
		s.UnMarshal(v);
		return v;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_dwUnitID);
		oStream.Marshal(m_fScale);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_dwUnitID);
		oStream.UnMarshal(ref m_fScale);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbld = (CStringBuilder)sb;

		sbld.Marshal("PtcG2CNtf_ScaleUnit{");

		sbld.Marshal("m_dwUnitID = ");
		sbld.Marshal(m_dwUnitID);

		sbld.Marshal(", m_fScale = ");
		sbld.Marshal(m_fScale);

		sbld.Marshal("}");

		return sb;
	}

}




/// <summary>
/// Carries a unit id and an SP amount that Process passes to the unit's LearnedSkill component
/// through AddSPByServer. The amount is a uint, so the message cannot carry a negative value.
/// </summary>
public class PtcG2CNtf_SpChanged : CProtocol
{
	public const uint PROTOCOL_TYPE = 520u;

	public uint m_dwUnitID;
	public uint m_dwChangedValue;

	public PtcG2CNtf_SpChanged()
	: base(520u)
	{
		m_dwUnitID = 0u;
		m_dwChangedValue = 0u;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;

		GameCore.CUnit pUnit = pCore.UnitFactory.GetUnit(m_dwUnitID);
		if (pUnit != null)
		{
			core.skill.LearnedSkill ls = pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;
			// A unit with no LearnedSkill component is skipped rather than raising an error.
			if (ls != null)
			{
				ls.AddSPByServer(m_dwChangedValue);
			}
		}
	}

	public override string GetName()
	{
		return "PtcG2CNtf_SpChanged";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_dwChangedValue = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_SpChanged();
	}

	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData v = CreateData();
		s.Marshal((CData)this);
		s.UnMarshal(v);
		return v;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_dwUnitID);
		oStream.Marshal(m_dwChangedValue);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_dwUnitID);
		oStream.UnMarshal(ref m_dwChangedValue);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbld = (CStringBuilder)sb;

		sbld.Marshal("PtcG2CNtf_SpChanged{");

		sbld.Marshal("m_dwUnitID = ");
		sbld.Marshal(m_dwUnitID);

		sbld.Marshal(", m_dwChangedValue = ");
		sbld.Marshal(m_dwChangedValue);

		sbld.Marshal("}");

		return sb;
	}

}




/// <summary>
/// Carries a unit id and a single skill id, which Process passes to the unit's LearnedSkill
/// component through UnmapSkill.
/// </summary>
public class PtcG2CNtf_UnMapSkill : CProtocol
{
	public const uint PROTOCOL_TYPE = 641u;

	public uint m_dwUnitID;
	public ushort m_wOldSkillID;

	public PtcG2CNtf_UnMapSkill()
	: base(641u)
	{
		m_dwUnitID = 0u;
		m_wOldSkillID = 0;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;

		GameCore.CUnit pUnit = pCore.UnitFactory.GetUnit(m_dwUnitID);
		if (pUnit != null)
		{
			core.skill.LearnedSkill ls = pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;
			ls.UnmapSkill(m_wOldSkillID);
		}
	}

	public override string GetName()
	{
		return "PtcG2CNtf_UnMapSkill";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_wOldSkillID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UnMapSkill();
	}

	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData v = CreateData();
		s.Marshal((CData)this);
		s.UnMarshal(v);
		return v;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_dwUnitID);
		oStream.Marshal(m_wOldSkillID);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_dwUnitID);
		oStream.UnMarshal(ref m_wOldSkillID);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbld = (CStringBuilder)sb;

		sbld.Marshal("PtcG2CNtf_UnMapSkill{");

		sbld.Marshal("m_dwUnitID = ");
		sbld.Marshal(m_dwUnitID);

		sbld.Marshal(", m_wOldSkillID = ");
		sbld.Marshal(m_wOldSkillID);

		sbld.Marshal("}");

		return sb;
	}

}




/// <summary>
/// Carries only a skill id, with no unit id. Process always applies it to the account's current
/// hero rather than to a unit looked up by id.
/// </summary>
public class PtcG2CReq_CastSkill : CProtocol
{
	public const uint PROTOCOL_TYPE = 634u;

	public ushort m_wSkillID;

	public PtcG2CReq_CastSkill()
	: base(634u)
	{
		m_wSkillID = 0;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;

		// If no hero is selected, the request is dropped without any reply from this handler.
		GameCore.CUnit pUnit = pCore.Account.CurHero;
		if (pUnit != null)
		{
			core.skill.LearnedSkill ls = pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;

			if (ls != null)
			{
				// The skill id is handed to ResponseServerRequest as received, and nothing here
				// checks that the hero knows that skill.
				ls.ResponseServerRequest(m_wSkillID);
			}
		}
	}

	public override string GetName()
	{
		return "PtcG2CReq_CastSkill";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_wSkillID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CReq_CastSkill();
	}

	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData v = CreateData();
		s.Marshal((CData)this);
		s.UnMarshal(v);
		return v;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_wSkillID);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_wSkillID);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbld = (CStringBuilder)sb;

		sbld.Marshal("PtcG2CReq_CastSkill{");

		sbld.Marshal("m_wSkillID = ");
		sbld.Marshal(m_wSkillID);

		sbld.Marshal("}");

		return sb;
	}

} //class end




/// <summary>
/// Builds the RPC around fresh SkillBeginArg and SkillBeginRes instances. The untyped overrides at
/// the bottom forward to the typed OnTimeOut, OnCall and OnReply methods.
/// </summary>
public class RpcC2GReq_CastSkillBegin : CRpc
{
	public const uint PROTOCOL_TYPE = 500u;

	public RpcC2GReq_CastSkillBegin()
	: base(500u, new SkillBeginArg(), new SkillBeginRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	/// <summary>
	/// On any result other than OK, and only while a current hero exists, this cancels the skill,
	/// may add SP, and then decrements the cast count. It uses the skill id from the original
	/// argument, since the reply does not carry one. An OK result changes nothing here.
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SkillBeginArg roArg, SkillBeginRes roRes)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;

		// 服务器返回Rpc结果
		if (roRes.m_eResult != ECastSkillResult.OK && pCore.Account.CurHero != null)
		{
			GameCore.CUnit pHero = pCore.Account.CurHero;

			core.skill.LearnedSkill ls = pHero.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;
			if (ls != null)
			{
				ls.CancelSkill(roArg.m_wSkillID);


				// Only NoEnoughSP skips the refund. For example, a NoEnoughSP reply calls
				// CancelSkill and DecCastCount only, while any other failure also adds back
				// TotalSP for that skill.
				if (roRes.m_eResult != ECastSkillResult.NoEnoughSP)
				{
					ls.AddSP(roArg.m_wSkillID, ls.TotalSP(roArg.m_wSkillID));
				}

				ls.DecCastCount(roArg.m_wSkillID);
			}
		}
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SkillBeginArg roArg)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SkillBeginArg roArg, SkillBeginRes roRes)
	{
	}

	public override string GetName()
	{
		return "RpcC2GReq_CastSkillBegin";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	/// <summary>
	/// Reads the shared static value at the time it is called, so changing sm_dwTimeout affects
	/// every instance, including ones already created.
	/// </summary>
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2GReq_CastSkillBegin();
	}

	/// <summary>
	/// These overrides down-cast with as, so an argument of another type reaches the typed handler
	/// as null instead of throwing here.
	/// </summary>
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SkillBeginArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SkillBeginArg, roRes as SkillBeginRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SkillBeginArg, roRes as SkillBeginRes);
	}
	/// <summary>
	/// A public mutable static shared by all instances of this RPC. Its unit is whatever the caller
	/// of GetTimeOut expects.
	/// </summary>
	public static uint sm_dwTimeout = 50000u;
} //class end

/// <summary>
/// Carries a ulong mission id and an ECliRetCode result, which both the constructor and Clear set
/// to ECRC_SUCCESS.
/// </summary>
public class PtcG2CNtf_EnterSummonBossMap : CProtocol
{
	public const uint PROTOCOL_TYPE = 1240u;

	public ulong m_qwMissionID;
	public ECliRetCode m_eResult;

	public PtcG2CNtf_EnterSummonBossMap()
	: base(1240u)
	{
		m_qwMissionID = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_EnterSummonBossMap";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwMissionID = 0;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_EnterSummonBossMap();
	}

	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData v = CreateData();
		s.Marshal((CData)this);
		s.UnMarshal(v);
		return v;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_qwMissionID);
		// The enum goes through the stream's own overload, and UnMarshal reads it back by ref in
		// the same position.
		oStream.Marshal(m_eResult);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.UnMarshal(ref m_qwMissionID);
		oStream.UnMarshal(ref m_eResult);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbld = (CStringBuilder)sb;

		sbld.Marshal("PtcG2CNtf_EnterSummonBossMap{");

		sbld.Marshal("m_qwMissionID = ");
		sbld.Marshal(m_qwMissionID);

		sbld.Marshal(", m_eResult = ");
		// ToString gives the enumerator name, such as ECRC_SUCCESS, instead of its number. A value
		// that matches no named member prints as digits.
		sbld.Marshal(m_eResult.ToString());

		sbld.Marshal("}");

		return sb;
	}

}




/// <summary>
/// Carries two lists of MissionDetail, written and read in this order: start list first, then enter
/// list.
/// </summary>
public class PtcG2CNtf_GetMySummonBoss : CProtocol
{
	public const uint PROTOCOL_TYPE = 1257u;

	public List<MissionDetail> m_oStartMission;
	public List<MissionDetail> m_oEnterMission;

	public PtcG2CNtf_GetMySummonBoss()
	: base(1257u)
	{
		m_oStartMission = new List<MissionDetail>();
		m_oEnterMission = new List<MissionDetail>();
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_GetMySummonBoss";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Empties both lists but keeps the same instances, which UnMarshal then fills.
	/// </summary>
	public override void Clear()
	{
		m_oStartMission.Clear();
		m_oEnterMission.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_GetMySummonBoss();
	}

	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData v = CreateData();
		s.Marshal((CData)this);
		s.UnMarshal(v);
		return v;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_oStartMission);
		oStream.Marshal(m_oEnterMission);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		// The lists are filled in place without ref, so the constructor must already have created
		// them. Reading into lists that are not empty would depend on how the stream handles
		// existing entries.
		oStream.UnMarshal(m_oStartMission);
		oStream.UnMarshal(m_oEnterMission);

		return os;
	}

	/// <summary>
	/// Each list is rendered by CStringBuilder's own list overload between the field labels.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbld = (CStringBuilder)sb;

		sbld.Marshal("PtcG2CNtf_GetMySummonBoss{");

		sbld.Marshal("m_oStartMission = ");
		sbld.Marshal(m_oStartMission);

		sbld.Marshal(", m_oEnterMission = ");
		sbld.Marshal(m_oEnterMission);

		sbld.Marshal("}");

		return sb;
	}

} //class end
