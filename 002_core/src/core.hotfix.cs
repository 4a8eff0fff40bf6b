/*
 * Defines one request-and-reply call type (CRpc) and seven message types (CProtocol) that carry a
 * few fields and, in some cases, apply them to the client state held by CCore. Where Process acts,
 * it casts the callback to CCore and looks up a unit by ID through UnitFactory. It then either
 * changes that unit's BuffList component, posts a message through MessageDispatcher, or replaces
 * dictionaries in the account data. In every message class, Clear sets the same defaults as the
 * constructor, so a reused instance starts from the same state. Clone writes the object into a new
 * COctetsStream and reads it back into a fresh instance from CreateData, so Marshal and UnMarshal
 * must keep the same field order.
 */
using System.Collections.Generic;
using GameCore;
using OBBENOR;

/// <summary>
/// Call type 728. The base constructor receives the type number together with fresh argument and
/// result objects. Create returns a new instance instead of this one, so each call gets its own
/// pair of objects.
/// </summary>
public class RpcC2MReq_TakeGuildBossReward : CRpc
{
	/// <summary>
	/// Must stay equal to the 728u passed to the base constructor. Changing only one of them would
	/// make the stored type number differ from the declared constant.
	/// </summary>
	public const uint PROTOCOL_TYPE = 728u;

	/// <summary>
	/// Typed target of the CData OnReply override below. The body only casts the callback to CCore,
	/// which throws InvalidCastException if the callback is some other INetworkCallBack.
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildBossRewardArg roArg, TakeGuildBossRewardRes roRes)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildBossRewardArg roArg)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public RpcC2MReq_TakeGuildBossReward()
		: base(728u, new TakeGuildBossRewardArg(), new TakeGuildBossRewardRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_TakeGuildBossReward";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Reads the static sm_dwTimeout each time it is called, so a change to that field applies to
	/// calls whose timeout is read afterwards.
	/// </summary>
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_TakeGuildBossReward();
	}

	/// <summary>
	/// The CData overrides forward to the typed overloads with 'as'. An argument of the wrong
	/// runtime type therefore arrives there as null rather than throwing here.
	/// </summary>
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildBossRewardArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildBossRewardArg, roRes as TakeGuildBossRewardRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildBossRewardArg, roRes as TakeGuildBossRewardRes);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildBossRewardArg roArg, TakeGuildBossRewardRes roRes)
	{
	}

	/// <summary>
	/// Static, so one value is shared by every instance of this call type.
	/// </summary>
	public static uint sm_dwTimeout = 30000u;
}

/// <summary>
/// Message type 554. It reports damage from a buff already on a unit and optionally an absorb
/// event, both turned into dispatcher messages.
/// </summary>
public class PtcG2CNtf_BuffDOT : CProtocol
{
	public const uint PROTOCOL_TYPE = 554u;

	public uint m_dwUnitID;

	public ushort m_wBuffID;

	public int m_nDamage;

	public EDamageType m_eDamageType;

	public int m_nPresentID;

	public ESkillResult m_eResult;

	public bool m_bAbsorb;

	/// <summary>
	/// If no unit has m_dwUnitID, nothing is posted at all. If the unit exists but lacks a BuffList
	/// component or the buff ID, the damage message is skipped, but the absorb message is still
	/// posted when m_bAbsorb is set.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		GameCore.CUnit unit = cCore.UnitFactory.GetUnit(m_dwUnitID);
		if (unit != null)
		{
			// 'as' yields null when the component is missing or of another type, which the next
			// check handles.
			core.buff.BuffList buffList = unit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
			if (buffList != null)
			{
				// The buff is searched in this unit's own list, so a buff ID the unit does not
				// currently carry produces no damage message.
				core.buff.IBuffWrapper iBuffWrapper = buffList.FindBuffByID(m_wBuffID);
				if (iBuffWrapper != null)
				{
					core.buff.BuffDOTMessage message = new core.buff.BuffDOTMessage(iBuffWrapper, m_nDamage, m_eDamageType, m_nPresentID, m_eResult);
					cCore.MessageDispatcher.PostMessage(message);
				}
			}
			// Sits outside the BuffList checks on purpose: the absorb message needs only the unit.
			if (m_bAbsorb)
			{
				core.skill.SkillAbsorbMessage message2 = new core.skill.SkillAbsorbMessage(unit);
				cCore.MessageDispatcher.PostMessage(message2);
			}
		}
	}

	/// <summary>
	/// These defaults are repeated in Clear. A field added to one place and not the other would
	/// leave reused instances with stale values.
	/// </summary>
	public PtcG2CNtf_BuffDOT()
		: base(554u)
	{
		m_dwUnitID = 0u;
		m_wBuffID = 0;
		m_nDamage = 0;
		m_eDamageType = EDamageType.Physical;
		m_nPresentID = 0;
		m_eResult = ESkillResult.Success;
		m_bAbsorb = false;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_BuffDOT";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_wBuffID = 0;
		m_nDamage = 0;
		m_eDamageType = EDamageType.Physical;
		m_nPresentID = 0;
		m_eResult = ESkillResult.Success;
		m_bAbsorb = false;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_BuffDOT();
	}

	/// <summary>
	/// The copy goes through a full marshal and unmarshal round trip, so it holds exactly what
	/// Marshal writes. A field left out of Marshal would come back at its constructor default.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	/// <summary>
	/// Wire order is unit ID, buff ID, damage, damage type, present ID, result, absorb flag.
	/// UnMarshal reads in the same order, and swapping any two fields on one side only would shift
	/// every later value.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_dwUnitID);
		cOctetsStream.Marshal(m_wBuffID);
		cOctetsStream.Marshal(m_nDamage);
		cOctetsStream.Marshal(m_eDamageType);
		cOctetsStream.Marshal(m_nPresentID);
		cOctetsStream.Marshal(m_eResult);
		cOctetsStream.Marshal(m_bAbsorb);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwUnitID);
		cOctetsStream.UnMarshal(ref m_wBuffID);
		cOctetsStream.UnMarshal(ref m_nDamage);
		cOctetsStream.UnMarshal(ref m_eDamageType);
		cOctetsStream.UnMarshal(ref m_nPresentID);
		cOctetsStream.UnMarshal(ref m_eResult);
		cOctetsStream.UnMarshal(ref m_bAbsorb);
		return os;
	}

	/// <summary>
	/// Builds a readable one-line dump. The enums go through ToString so their names appear instead
	/// of numbers.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_BuffDOT{");
		cStringBuilder.Marshal("m_dwUnitID = ");
		cStringBuilder.Marshal(m_dwUnitID);
		cStringBuilder.Marshal(", m_wBuffID = ");
		cStringBuilder.Marshal(m_wBuffID);
		cStringBuilder.Marshal(", m_nDamage = ");
		cStringBuilder.Marshal(m_nDamage);
		cStringBuilder.Marshal(", m_eDamageType = ");
		cStringBuilder.Marshal(m_eDamageType.ToString());
		cStringBuilder.Marshal(", m_nPresentID = ");
		cStringBuilder.Marshal(m_nPresentID);
		cStringBuilder.Marshal(", m_eResult = ");
		cStringBuilder.Marshal(m_eResult.ToString());
		cStringBuilder.Marshal(", m_bAbsorb = ");
		cStringBuilder.Marshal(m_bAbsorb);
		cStringBuilder.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Message type 630. It tells the client that a unit resisted a buff and forwards that as a
/// BuffImmunizeMessage.
/// </summary>
public class PtcG2CNtf_BuffImmunize : CProtocol
{
	public const uint PROTOCOL_TYPE = 630u;

	public uint m_dwUnitID;

	public ushort m_wBuffID;

	public ushort m_wBuffLevel;

	public uint m_dwAddByUnitID;

	/// <summary>
	/// Only the unit ID and buff ID are read here. m_wBuffLevel and m_dwAddByUnitID are carried and
	/// serialized but not used by Process.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		GameCore.CUnit unit = cCore.UnitFactory.GetUnit(m_dwUnitID);
		if (unit != null)
		{
			// The buff is taken from CCore.BuffManager by ID rather than from the unit's BuffList,
			// so the unit does not need to carry it. Whatever GetBuff returns is passed on
			// unchecked.
			core.buff.Buff buff = cCore.BuffManager.GetBuff(m_wBuffID);
			core.buff.BuffImmunizeMessage message = new core.buff.BuffImmunizeMessage(buff, unit);
			cCore.MessageDispatcher.PostMessage(message);
		}
	}

	public PtcG2CNtf_BuffImmunize()
		: base(630u)
	{
		m_dwUnitID = 0u;
		m_wBuffID = 0;
		m_wBuffLevel = 0;
		m_dwAddByUnitID = 0u;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_BuffImmunize";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_wBuffID = 0;
		m_wBuffLevel = 0;
		m_dwAddByUnitID = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_BuffImmunize();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_dwUnitID);
		cOctetsStream.Marshal(m_wBuffID);
		cOctetsStream.Marshal(m_wBuffLevel);
		cOctetsStream.Marshal(m_dwAddByUnitID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwUnitID);
		cOctetsStream.UnMarshal(ref m_wBuffID);
		cOctetsStream.UnMarshal(ref m_wBuffLevel);
		cOctetsStream.UnMarshal(ref m_dwAddByUnitID);
		return os;
	}

	/// <summary>
	/// Fields are written in the same order as Marshal, each preceded by its name.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_BuffImmunize{");
		cStringBuilder.Marshal("m_dwUnitID = ");
		cStringBuilder.Marshal(m_dwUnitID);
		cStringBuilder.Marshal(", m_wBuffID = ");
		cStringBuilder.Marshal(m_wBuffID);
		cStringBuilder.Marshal(", m_wBuffLevel = ");
		cStringBuilder.Marshal(m_wBuffLevel);
		cStringBuilder.Marshal(", m_dwAddByUnitID = ");
		cStringBuilder.Marshal(m_dwAddByUnitID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Message type 572. Its Process is the same as PtcG2CNtf_BuffStart: the carried BuffInfo is handed
/// to the unit's BuffList through AddBuff. It does not override IsCanCache, so the base-class
/// answer applies.
/// </summary>
public class PtcG2CNtf_BuffReset : CProtocol
{
	public const uint PROTOCOL_TYPE = 572u;

	public uint m_dwUnitID;

	public BuffInfo m_oBuff;

	/// <summary>
	/// Nothing happens when the unit or its BuffList component cannot be found.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		GameCore.CUnit unit = cCore.UnitFactory.GetUnit(m_dwUnitID);
		if (unit != null)
		{
			core.buff.BuffList buffList = unit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
			if (buffList != null)
			{
				buffList.AddBuff(m_oBuff);
			}
		}
	}

	public PtcG2CNtf_BuffReset()
		: base(572u)
	{
		m_dwUnitID = 0u;
		// The BuffInfo is created up front because Clear calls m_oBuff.Clear() and UnMarshal fills
		// the existing object. Both assume m_oBuff is never null.
		m_oBuff = new BuffInfo();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_BuffReset";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	/// <summary>
	/// The nested BuffInfo is reset in place rather than replaced, so the same object stays
	/// referenced by this message.
	/// </summary>
	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_oBuff.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_BuffReset();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_dwUnitID);
		cOctetsStream.Marshal(m_oBuff);
		return os;
	}

	/// <summary>
	/// Reference-type members are unmarshalled without ref, filling the existing m_oBuff. Value
	/// fields use ref so the stream can overwrite them.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwUnitID);
		cOctetsStream.UnMarshal(m_oBuff);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_BuffReset{");
		cStringBuilder.Marshal("m_dwUnitID = ");
		cStringBuilder.Marshal(m_dwUnitID);
		cStringBuilder.Marshal(", m_oBuff = ");
		cStringBuilder.Marshal(m_oBuff);
		cStringBuilder.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Message type 465. It adds the carried BuffInfo to a unit's BuffList through AddBuff, the same
/// call the reset message makes.
/// </summary>
public class PtcG2CNtf_BuffStart : CProtocol
{
	public const uint PROTOCOL_TYPE = 465u;

	public uint m_dwUnitID;

	public BuffInfo m_oBuff;

	/// <summary>
	/// Skips silently when the unit ID is unknown or the unit has no BuffList component.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		GameCore.CUnit unit = cCore.UnitFactory.GetUnit(m_dwUnitID);
		if (unit != null)
		{
			core.buff.BuffList buffList = unit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
			if (buffList != null)
			{
				buffList.AddBuff(m_oBuff);
			}
		}
	}

	public PtcG2CNtf_BuffStart()
		: base(465u)
	{
		m_dwUnitID = 0u;
		m_oBuff = new BuffInfo();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_BuffStart";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_oBuff.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_BuffStart();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_dwUnitID);
		cOctetsStream.Marshal(m_oBuff);
		return os;
	}

	/// <summary>
	/// The unit ID is read before the BuffInfo, matching Marshal.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwUnitID);
		cOctetsStream.UnMarshal(m_oBuff);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_BuffStart{");
		cStringBuilder.Marshal("m_dwUnitID = ");
		cStringBuilder.Marshal(m_dwUnitID);
		cStringBuilder.Marshal(", m_oBuff = ");
		cStringBuilder.Marshal(m_oBuff);
		cStringBuilder.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Message type 553. It removes a buff, identified only by its ID, from a unit's BuffList.
/// </summary>
public class PtcG2CNtf_BuffStop : CProtocol
{
	public const uint PROTOCOL_TYPE = 553u;

	public uint m_dwUnitID;

	public ushort m_wBuffID;

	/// <summary>
	/// RemoveBuffID receives just the ID. Nothing is done when the unit or its BuffList component
	/// is missing.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		GameCore.CUnit unit = cCore.UnitFactory.GetUnit(m_dwUnitID);
		if (unit != null)
		{
			core.buff.BuffList buffList = unit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
			if (buffList != null)
			{
				buffList.RemoveBuffID(m_wBuffID);
			}
		}
	}

	public PtcG2CNtf_BuffStop()
		: base(553u)
	{
		m_dwUnitID = 0u;
		m_wBuffID = 0;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_BuffStop";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_dwUnitID = 0u;
		m_wBuffID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_BuffStop();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_dwUnitID);
		cOctetsStream.Marshal(m_wBuffID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwUnitID);
		cOctetsStream.UnMarshal(ref m_wBuffID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_BuffStop{");
		cStringBuilder.Marshal("m_dwUnitID = ");
		cStringBuilder.Marshal(m_dwUnitID);
		cStringBuilder.Marshal(", m_wBuffID = ");
		cStringBuilder.Marshal(m_wBuffID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Message type 1495. It carries a result code and a BattleDropInfo. Process performs only the
/// CCore cast and stores nothing.
/// </summary>
public class PtcG2CAck_TakeCampWarReward : CProtocol
{
	public const uint PROTOCOL_TYPE = 1495u;

	public ECliRetCode m_eResult;

	public BattleDropInfo m_oDropInfo;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	/// <summary>
	/// The result defaults to ECRC_SUCCESS, so a freshly built or cleared instance reads as
	/// successful until UnMarshal overwrites it.
	/// </summary>
	public PtcG2CAck_TakeCampWarReward()
		: base(1495u)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oDropInfo = new BattleDropInfo();
	}

	public override string GetName()
	{
		return "PtcG2CAck_TakeCampWarReward";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oDropInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_TakeCampWarReward();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	/// <summary>
	/// The enum result comes first and the nested drop info second. UnMarshal fills the existing
	/// m_oDropInfo in place.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_eResult);
		cOctetsStream.Marshal(m_oDropInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eResult);
		cOctetsStream.UnMarshal(m_oDropInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CAck_TakeCampWarReward{");
		cStringBuilder.Marshal("m_eResult = ");
		cStringBuilder.Marshal(m_eResult.ToString());
		cStringBuilder.Marshal(", m_oDropInfo = ");
		cStringBuilder.Marshal(m_oDropInfo);
		cStringBuilder.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Message type 1518. It replaces the two uint-to-uint maps in the account's m_oCampBossHeroList
/// with the maps it carries. It does not override IsCanCache.
/// </summary>
public class PtcG2CNtf_CampHeroHp : CProtocol
{
	public const uint PROTOCOL_TYPE = 1518u;

	public SortedDictionary<uint, uint> m_oHP;

	public SortedDictionary<uint, uint> m_oMaxHP;

	/// <summary>
	/// The assignment stores references, not copies. Afterwards the account data and this message
	/// share the same two SortedDictionary objects, so a later Clear or UnMarshal on this instance
	/// also changes the account's maps.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		cCore.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_oHP = m_oHP;
		cCore.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_oMaxHP = m_oMaxHP;
	}

	public PtcG2CNtf_CampHeroHp()
		: base(1518u)
	{
		// Both maps exist from construction because Clear and UnMarshal work on the existing
		// objects. UnMarshal reads into them without ref.
		m_oHP = new SortedDictionary<uint, uint>();
		m_oMaxHP = new SortedDictionary<uint, uint>();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_CampHeroHp";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Empties the maps in place. If Process has already run, this also empties the account's
	/// copies, since the references are shared.
	/// </summary>
	public override void Clear()
	{
		m_oHP.Clear();
		m_oMaxHP.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_CampHeroHp();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	/// <summary>
	/// m_oHP is written before m_oMaxHP, and UnMarshal reads them back in that order. Because the
	/// maps are sorted, entries appear in ascending key order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_oHP);
		cOctetsStream.Marshal(m_oMaxHP);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(m_oHP);
		cOctetsStream.UnMarshal(m_oMaxHP);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_CampHeroHp{");
		cStringBuilder.Marshal("m_oHP = ");
		cStringBuilder.Marshal(m_oHP);
		cStringBuilder.Marshal(", m_oMaxHP = ");
		cStringBuilder.Marshal(m_oMaxHP);
		cStringBuilder.Marshal("}");
		return sb;
	}
}

/// <summary>
/// Message type 1468. It carries a result code and a cell ID as a ushort. Process performs only the
/// CCore cast.
/// </summary>
public class PtcM2CAck_EnterCellMap : CProtocol
{
	public const uint PROTOCOL_TYPE = 1468u;

	public ECliRetCode m_eResult;

	public ushort m_wCellID;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcM2CAck_EnterCellMap()
		: base(1468u)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_wCellID = 0;
	}

	public override string GetName()
	{
		return "PtcM2CAck_EnterCellMap";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Same defaults as the constructor: ECRC_SUCCESS and cell 0.
	/// </summary>
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_wCellID = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CAck_EnterCellMap();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	/// <summary>
	/// The result is written before the cell ID, and UnMarshal reads them back in that order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_eResult);
		cOctetsStream.Marshal(m_wCellID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_eResult);
		cOctetsStream.UnMarshal(ref m_wCellID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcM2CAck_EnterCellMap{");
		cStringBuilder.Marshal("m_eResult = ");
		cStringBuilder.Marshal(m_eResult.ToString());
		cStringBuilder.Marshal(", m_wCellID = ");
		cStringBuilder.Marshal(m_wCellID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
