/*
 * Defines a set of GM commands, each a subclass of OBBENOR.CGMFunc that overrides the same four
 * hooks. _DefineParam declares typed parameter slots, and _ParseParam fills the matching private
 * fields with PARSE_PARAM in that same order. GetGMFuncName returns a fixed command name, and
 * _Execute acts on the game. _Execute casts pUserData to GameCore.CCore and reaches subsystems
 * through it: scene, campaign, towers, guild, account hero and others. Parsed values sit in
 * instance fields between parsing and execution. Where a command checks for a missing scene, unit
 * or subsystem it returns false, and otherwise it returns true.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using core.unit;

/// <summary>
/// Takes one UInt32 unit ID as its only argument; _Execute clears the message and returns true
/// without touching the game.
/// </summary>
public class GM_MeiHuo : OBBENOR.CGMFunc
{
	private UInt32 m_dwUnitID;

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";

		return true;
	}

	public GM_MeiHuo()
	{
		m_dwUnitID = 0;
	}

	public override string GetGMFuncName()
	{
		return "MeiHuo";
	}

	override protected bool _ParseParam()
	{
		// The single PARSE_PARAM call matches the single UInt32 slot declared in _DefineParam.
		PARSE_PARAM(out m_dwUnitID); 
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt32", "m_dwUnitID");
	}
}

/// <summary>
/// Looks up a notice node for a notice type and a hero ID, both taken from the command arguments.
/// </summary>
public class GM_Notice : OBBENOR.CGMFunc
{
	/// <summary>
	/// Kept as UInt16 on parse and cast to ENoticeType only at execution, so any number in range is
	/// accepted here.
	/// </summary>
	private UInt16 m_wNoticeType;
	private UInt32 m_dwHeroID;

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		// The cast reinterprets the raw number as the enum, so a value with no named member still
		// reaches GetNoticeNode3.
		var noticeNode = core.NoticeProcessor.GetNoticeNode3((ENoticeType)m_wNoticeType, m_dwHeroID);

		return true;
	}

	public GM_Notice()
	{
		m_wNoticeType = 0;
		m_dwHeroID = 0;
	}

	public override string GetGMFuncName()
	{
		return "Notice";
	}

	override protected bool _ParseParam()
	{
		// Read order must match _DefineParam: notice type first, then hero ID.
		PARSE_PARAM(out m_wNoticeType);
		PARSE_PARAM(out m_dwHeroID);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt16", "m_wNoticeType");
		DEFINE_PARAM("UInt32", "m_dwHeroID");
	}
}


/// <summary>
/// Opens a star treasure box in a campaign chapter, then reads the chapter grade and the next box
/// grade.
/// </summary>
public class GM_OpenStarBaoBox : OBBENOR.CGMFunc
{
	private UInt16 m_wChapterID;
	private UInt32 m_dwIndex;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		// The index arrives as UInt32 and is cast to int for the call; the second argument is
		// fixed at 1 in this and the grade lookup below.
		core.GetCampaign().OpenStarBaoBox(m_wChapterID, 1, (int)m_dwIndex);
		// The grade is read after the box is opened, so it reflects the campaign state following
		// the open.
		var nChapterGrade = core.GetCampaign().GetChapterGrade(m_wChapterID, 1);
		// The grade from the previous line feeds this lookup, so the two calls must stay in this
		// order.
		var dwNextBaoBoxGrade = core.GetCampaign().GetNextBaoBoxGrade(m_wChapterID, nChapterGrade);
		return true;
	}

	public GM_OpenStarBaoBox()
	{
		m_wChapterID = 0;
		m_dwIndex = 0;
	}

	public override string GetGMFuncName()
	{
		return "OpenStarBaoBox";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_wChapterID);
		PARSE_PARAM(out m_dwIndex);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt16", "m_wChapterID");
		DEFINE_PARAM("UInt32", "m_dwIndex");
	}
}

/// <summary>
/// Asks the current scene to print its dead NPCs; needs no arguments.
/// </summary>
public class GM_PrintDeadNpc : OBBENOR.CGMFunc
{

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;

		// With no active scene there is nothing to print, so the command reports failure.
		if (core.Scene == null)
		{
			return false;
		}

		core.Scene.PrintAllDeadNpc();

		return true;
	}

	public GM_PrintDeadNpc()
	{
	}

	public override string GetGMFuncName()
	{
		return "PrintDeadNpc";
	}

	override protected bool _ParseParam()
	{
		return true;
	}

	override protected void _DefineParam()
	{
	}
}

/// <summary>
/// Same shape as PrintDeadNpc, but prints every NPC in the current scene.
/// </summary>
public class GM_PrintNpc : OBBENOR.CGMFunc
{

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;

		if (core.Scene == null)
		{
			return false;
		}

		core.Scene.PrintAllNpc();

		return true;
	}

	public GM_PrintNpc()
	{
	}

	public override string GetGMFuncName()
	{
		return "PrintNpc";
	}

	override protected bool _ParseParam()
	{
		return true;
	}

	override protected void _DefineParam()
	{
	}
}

/// <summary>
/// Removes one buff by ID from the account's current hero and reports the outcome in the return
/// message.
/// </summary>
public class GM_RemoveBuffID : OBBENOR.CGMFunc
{
	private UInt16 m_wID;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		// Acts on the account's current hero rather than on a unit chosen by ID.
		var unit = core.Account.CurHero;

		// The buff list is fetched as a component of the hero and cast with as to
		// core.buff.BuffList.
		core.buff.BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as core.buff.BuffList;

		// RemoveBuffID's result only selects the message text; _Execute returns true either way,
		// so callers must read the message to learn the outcome.
		if (buffList.RemoveBuffID(m_wID))
		{
			strReturnMessage = "OK";
		}
		else
		{
			strReturnMessage = "Fail";
		}

		return true;
	}

	public GM_RemoveBuffID()
	{
		m_wID = 0;
	}

	public override string GetGMFuncName()
	{
		return "RemoveBuffID";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_wID);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt16", "m_wID");
	}
}


/// <summary>
/// Takes no arguments; _Execute clears the message and returns true.
/// </summary>
public class GM_ReoLoadCoreLua : OBBENOR.CGMFunc
{
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		return true;
	}

	public GM_ReoLoadCoreLua()
	{
	}

	public override string GetGMFuncName()
	{
		return "ReoLoadCoreLua";
	}

	override protected bool _ParseParam()
	{
		return true;
	}

	override protected void _DefineParam()
	{
	}
}


/// <summary>
/// Sends an account brief-info request using a user identity and token given as arguments.
/// </summary>
public class GM_ReqAccountBriefInfoList : OBBENOR.CGMFunc
{
	private string m_strUserIdentity;
	private string m_strToken;


	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;

		// Only the identity and token come from the command; the first and last arguments are
		// fixed at 0 and the two middle strings are empty.
		core.ReqAccountBriefInfoList(0, m_strUserIdentity, m_strToken, "", "", 0);

		return true;
	}

	public GM_ReqAccountBriefInfoList()
	{
		// Starts both strings as empty rather than null until parsing fills them.
		m_strUserIdentity = "";
		m_strToken = "";

	}

	public override string GetGMFuncName()
	{
		return "ReqAccountBriefInfoList";
	}

	override protected bool _ParseParam()
	{
		// Identity is read before token, matching the declaration order in _DefineParam.
		PARSE_PARAM(out m_strUserIdentity);
		PARSE_PARAM(out m_strToken);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("string", "m_strUserIdentity");
		DEFINE_PARAM("string", "m_strToken");
	}
}


/// <summary>
/// Resets the SaoDang count for one map, then reads the maximum reset count.
/// </summary>
public class GM_ResetSaoDang : OBBENOR.CGMFunc
{
	private UInt16 m_wMapID;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		core.GetCampaign().ResetSaoDangCount(m_wMapID);
		var nMax = core.GetCampaign().GetMaxResetSaoDangCount();
		return true;
	}

	public GM_ResetSaoDang()
	{
		m_wMapID = 0;
	}

	public override string GetGMFuncName()
	{
		return "ResetSaoDang";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_wMapID);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt16", "m_wMapID");
	}
}

/// <summary>
/// Resets the hundreds-towers state through CCore.GetHundredsTowers; takes no arguments.
/// </summary>
public class GM_ResetTowers : OBBENOR.CGMFunc
{
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		core.GetHundredsTowers().ResetHundredsTowers();
		return true;
	}

	public GM_ResetTowers()
	{
	}

	public override string GetGMFuncName()
	{
		return "ResetTowers";
	}

	override protected bool _ParseParam()
	{
		return true;
	}

	override protected void _DefineParam()
	{
	}
}

/// <summary>
/// Runs SaoDang on one map with a fixed second argument of 1.
/// </summary>
public class GM_SaoDang : OBBENOR.CGMFunc
{
	private UInt16 m_wMapID;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		core.GetCampaign().SaoDang(m_wMapID, 1);
		return true;
	}

	public GM_SaoDang()
	{
		m_wMapID = 0;
	}

	public override string GetGMFuncName()
	{
		return "SaoDang";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_wMapID);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt16", "m_wMapID");
	}
}
/// <summary>
/// Calls CCore.GetRoughCurrentServerDateTime; the result is not put into the return message, which
/// stays empty.
/// </summary>
public class GM_ServerTime : OBBENOR.CGMFunc
{

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		core.GetRoughCurrentServerDateTime();
		return true;
	}

	public GM_ServerTime()
	{
	}

	public override string GetGMFuncName()
	{
		return "ServerTime";
	}

	override protected bool _ParseParam()
	{
		return true;
	}

	override protected void _DefineParam()
	{
	}
}

/// <summary>
/// Takes one UInt32 frame ID as its only argument; _Execute clears the message and returns true.
/// </summary>
public class GM_SetHeadFrame : OBBENOR.CGMFunc
{
	private UInt32 m_dwFrameID;


	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		return true;
	}

	public GM_SetHeadFrame()
	{
		m_dwFrameID = 0;
	}

	public override string GetGMFuncName()
	{
		return "SetHeadFrame";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_dwFrameID);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt32", "m_dwFrameID");
	}
}

/// <summary>
/// Sets a scene unit's HP to a percentage of its max HP.
/// </summary>
public class GM_SetHP : OBBENOR.CGMFunc
{
	private UInt32 m_dwUnitID;
	/// <summary>
	/// Percentage of max HP, where 100 means full HP; a rate of 0 sets HP to 0.
	/// </summary>
	private UInt32 m_dwRate;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		// Units are looked up in the current scene, so the command fails when no scene is loaded.
		if (core.Scene == null)
		{
			return false;
		}
		var unit = core.Scene.GetUnit(m_dwUnitID);
		// An ID not present in the scene ends the command with false and changes nothing.
		if (unit == null)
		{
			return false;
		}
		core.unit.IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as core.unit.IAttributes;
		// Multiplies before dividing, so small rates are not lost to early division. For example,
		// max HP 2000 and rate 50 gives 2000*50/100 = 1000, and rate 150 gives 3000.
		attr[EAttribute.ATTR_HP] = attr[EAttribute.ATTR_MAX_HP] * (int)m_dwRate / 100;
		return true;
	}

	public GM_SetHP()
	{
		m_dwUnitID = 0;
		m_dwRate = 0;
	}

	public override string GetGMFuncName()
	{
		return "SetHP";
	}

	override protected bool _ParseParam()
	{
		// Unit ID is read first, then rate, in the order declared below.
		PARSE_PARAM(out m_dwUnitID);
		PARSE_PARAM(out m_dwRate);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt32", "m_dwUnitID");
		DEFINE_PARAM("UInt32", "m_dwRate");
	}
}

/// <summary>
/// Builds a text dump of one unit's attributes and buffs and returns it in strReturnMessage.
/// </summary>
public class GM_ShowAttr : OBBENOR.CGMFunc
{
	private UInt32 m_dwUnitID;

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;

		// Looks the unit up through UnitFactory rather than the scene; an unknown ID skips the
		// dump and returns true with an empty message.
		var unit = core.UnitFactory.GetUnit(m_dwUnitID);
		if (unit != null)
		{
			core.unit.IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as core.unit.IAttributes;
			var sb = new System.Text.StringBuilder();
			// Walks attribute indices 0 through 42 by casting each integer to EAttribute, so
			// attributes at higher indices are not listed.
			for (int nAttr = 0; nAttr < 43; ++nAttr)
			{
				var en = (EAttribute)nAttr;
				var nValue = attr[en];
				// Enum.GetName returns null for an index with no named member, and concatenation
				// then leaves the name part empty, so the line reads ":value".
				var strAttrName = System.Enum.GetName(typeof(EAttribute), en);
				// Each attribute becomes one line, for example "ATTR_HP:1000" followed by a
				// newline.
				sb.Append(strAttrName + ":" + nValue + "\n");
			}

			//UnitInfo
			core.buff.BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as core.buff.BuffList;
			sb.Append("Buff: ");
			// Each buff adds a line of "ID:level,left time"; with no buffs the dump ends with
			// "Buff: " and a newline.
			foreach (var buffWrapper in buffList)
			{
				sb.AppendFormat("{0}:{1},{2}\n", buffWrapper.Buff.ID, buffWrapper.Level, buffWrapper.LeftTime);
			}

			sb.Append("\n");
			strReturnMessage = sb.ToString();
		}

		return true;
	}

	public GM_ShowAttr()
	{
		m_dwUnitID = 0;
	}

	public override string GetGMFuncName()
	{
		return "ShowAttr";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_dwUnitID);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt32", "m_dwUnitID");
	}
}

/// <summary>
/// Lists the buffs on the account's current hero in one line.
/// </summary>
public class GM_ShowBuff : OBBENOR.CGMFunc
{

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;

		//UnitInfo
		var unit = core.Account.CurHero;
		core.buff.BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as core.buff.BuffList;
		var sb = new System.Text.StringBuilder();
		sb.Append("Buff: ");

		foreach (var buffWrapper in buffList)
		{
			// Each entry is "ID:level:type, ", so the text always ends with a trailing comma and
			// space when any buff is present.
			sb.AppendFormat("{0}:{1}:{2}, ", buffWrapper.Buff.ID, buffWrapper.Level, buffWrapper.Buff.Type);
		}

		strReturnMessage = sb.ToString();
		return true;
	}

	public GM_ShowBuff()
	{
	}

	public override string GetGMFuncName()
	{
		return "ShowBuff";
	}

	override protected bool _ParseParam()
	{
		return true;
	}

	override protected void _DefineParam()
	{
	}
}


/// <summary>
/// Starts an EnChou run of a given type with up to four hero IDs.
/// </summary>
public class GM_StartEnChou : OBBENOR.CGMFunc
{
	private UInt32 m_dwECType;
	private UInt32 m_dwHero1;
	private UInt32 m_dwHero2;
	private UInt32 m_dwHero3;
	private UInt32 m_dwHero4;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;

		// A null EnChou processor stops the command with false before any list is built.
		var encouProcessor = core.GetEnChou();
		if (encouProcessor == null)
		{
			return false;
		}

		// Hero ID 0 marks an empty slot and is skipped, and the remaining IDs keep their order.
		// For example, heroes 11, 0, 14, 0 give the list {11, 14}, and all zeros give an empty
		// list.
		List<UInt32> lsHeroID = new List<uint>();
		if (m_dwHero1 != 0)
		{
			lsHeroID.Add(m_dwHero1);
		}
		if (m_dwHero2 != 0)
		{
			lsHeroID.Add(m_dwHero2);
		}
		if (m_dwHero3 != 0)
		{
			lsHeroID.Add(m_dwHero3);
		}
		if (m_dwHero4 != 0)
		{
			lsHeroID.Add(m_dwHero4);
		}

		// The type is cast from UInt32 to int; the second argument is fixed at 0.
		encouProcessor.StartEnChou((int)m_dwECType, 0, lsHeroID);
		return true;
	}

	public GM_StartEnChou()
	{
		m_dwECType = 0;
		m_dwHero1 = 0;
		m_dwHero2 = 0;
		m_dwHero3 = 0;
		m_dwHero4 = 0;
	}

	public override string GetGMFuncName()
	{
		return "StartEnChou";
	}

	override protected bool _ParseParam()
	{
		// Five values in total: type first, then the four hero slots in order, matching
		// _DefineParam.
		PARSE_PARAM(out m_dwECType);
		PARSE_PARAM(out m_dwHero1);
		PARSE_PARAM(out m_dwHero2);
		PARSE_PARAM(out m_dwHero3);
		PARSE_PARAM(out m_dwHero4);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt32", "m_dwECType");
		DEFINE_PARAM("UInt32", "m_dwHero1");
		DEFINE_PARAM("UInt32", "m_dwHero2");
		DEFINE_PARAM("UInt32", "m_dwHero3");
		DEFINE_PARAM("UInt32", "m_dwHero4");
	}
}

/// <summary>
/// Starts a hundreds-towers run on a map with up to four heroes, using the same zero-skipping slot
/// rule as StartEnChou.
/// </summary>
public class GM_StartTowers : OBBENOR.CGMFunc
{
	private UInt16 m_wmapID;
	private UInt32 m_dwHero1;
	private UInt32 m_dwHero2;
	private UInt32 m_dwHero3;
	private UInt32 m_dwHero4;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;

		var hundredsTowers = core.GetHundredsTowers();
		if (hundredsTowers == null)
		{
			return false;
		}

		// Zero IDs are dropped, so heroes 3, 0, 0, 9 give the list {3, 9}.
		List<UInt32> lsHeroID = new List<uint>();
		if (m_dwHero1 != 0)
		{
			lsHeroID.Add(m_dwHero1);
		}
		if (m_dwHero2 != 0)
		{
			lsHeroID.Add(m_dwHero2);
		}
		if (m_dwHero3 != 0)
		{
			lsHeroID.Add(m_dwHero3);
		}
		if (m_dwHero4 != 0)
		{
			lsHeroID.Add(m_dwHero4);
		}

		// The map ID is passed through as UInt16 with no range check here.
		hundredsTowers.StartHundredsTowers(m_wmapID, lsHeroID);
		return true;
	}

	public GM_StartTowers()
	{
		m_wmapID = 0;
		m_dwHero1 = 0;
		m_dwHero2 = 0;
		m_dwHero3 = 0;
		m_dwHero4 = 0;
	}

	public override string GetGMFuncName()
	{
		return "StartTowers";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_wmapID);
		PARSE_PARAM(out m_dwHero1);
		PARSE_PARAM(out m_dwHero2);
		PARSE_PARAM(out m_dwHero3);
		PARSE_PARAM(out m_dwHero4);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt16", "m_wmapID");
		DEFINE_PARAM("UInt32", "m_dwHero1");
		DEFINE_PARAM("UInt32", "m_dwHero2");
		DEFINE_PARAM("UInt32", "m_dwHero3");
		DEFINE_PARAM("UInt32", "m_dwHero4");
	}
}

/// <summary>
/// Starts a free charge on the account's current hero with a length taken from the argument.
/// </summary>
public class GM_Stfree : OBBENOR.CGMFunc
{
	private float m_flen;

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		var curHero = core.Account.CurHero;
		// Without a current hero there is no AI manager to drive, so the command fails.
		if (curHero == null)
			return false;
		// Only the last argument comes from the command; the other three are fixed values.
		curHero.UnitAiMgr.StartFreeCharge(1, true, 3, m_flen);
		return true;
	}

	public GM_Stfree()
	{
		m_flen = 0;
	}

	public override string GetGMFuncName()
	{
		return "Stfree";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_flen);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("float", "m_flen");
	}
}


/// <summary>
/// Toggles the path manager's stop-all-NPC flag; takes no arguments.
/// </summary>
public class GM_StopNpc : OBBENOR.CGMFunc
{

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		var PathManager = core.PathMgr;
		// Each call flips the flag, so calling twice restores the earlier state.
		PathManager.IsStopAllNpc = !PathManager.IsStopAllNpc;
		return true;
	}

	public GM_StopNpc()
	{
	}

	public override string GetGMFuncName()
	{
		return "StopNpc";
	}

	override protected bool _ParseParam()
	{
		return true;
	}

	override protected void _DefineParam()
	{
	}
}

/// <summary>
/// Makes one scene unit walk to a point given by two float coordinates.
/// </summary>
public class GM_StPW : OBBENOR.CGMFunc
{
	private UInt32 m_dwUnitID;
	private float m_fPX;
	private float m_fPY;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		if (core.Scene == null)
		{
			return false;
		}
		var unit = core.Scene.GetUnit(m_dwUnitID);
		if (unit == null)
		{
			return false;
		}
		// The point is built from the parsed X and Y in that order, for example arguments 5, 12.5,
		// 30 send unit 5 to (12.5, 30).
		unit.UnitAiMgr.StartPointWalk(new GameCore.CGeometry2D.CPoint(m_fPX, m_fPY));
		return true;
	}

	public GM_StPW()
	{
		m_dwUnitID = 0;
		m_fPX = 0;
		m_fPY = 0;
	}

	public override string GetGMFuncName()
	{
		return "StPW";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_dwUnitID);
		PARSE_PARAM(out m_fPX);
		PARSE_PARAM(out m_fPY);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt32", "m_dwUnitID");
		DEFINE_PARAM("float", "m_fPX");
		DEFINE_PARAM("float", "m_fPY");
	}
}

/// <summary>
/// Picks a TaoHua treasure box at a given level.
/// </summary>
public class GM_thBaoBox : OBBENOR.CGMFunc
{
	private int m_nlevel;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		var taohua = core.GetTaoHua();
		taohua.PickBaoBox(m_nlevel);
		return true;
	}

	public GM_thBaoBox()
	{
		m_nlevel = 0;
	}

	public override string GetGMFuncName()
	{
		return "thBaoBox";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_nlevel);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("Int32", "m_nlevel");
	}
}

/// <summary>
/// Same as thBaoBox but calls PickBigBaoBox.
/// </summary>
public class GM_thBigBaoBox : OBBENOR.CGMFunc
{
	private int m_nlevel;

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		var taohua = core.GetTaoHua();
		taohua.PickBigBaoBox(m_nlevel);
		return true;
	}

	public GM_thBigBaoBox()
	{
		m_nlevel = 0;
	}

	public override string GetGMFuncName()
	{
		return "thBigBaoBox";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_nlevel);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("Int32", "m_nlevel");
	}
}

/// <summary>
/// Enters TaoHua through CCore.GetTaoHua; takes no arguments.
/// </summary>
public class GM_thenter : OBBENOR.CGMFunc
{

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		var taohua = core.GetTaoHua();
		taohua.EnterTaoHua();
		return true;
	}

	public GM_thenter()
	{
	}

	public override string GetGMFuncName()
	{
		return "thenter";
	}

	override protected bool _ParseParam()
	{
		return true;
	}

	override protected void _DefineParam()
	{
	}
}

/// <summary>
/// Starts a TaoHua fight at a level and index taken from the arguments.
/// </summary>
public class GM_thfight : OBBENOR.CGMFunc
{
	private int m_nlevel;
	private int m_nindex;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		var taohua = core.GetTaoHua();
		// The hero list is fixed to IDs 7, 8, 9 and 10 whatever arguments are given; only level
		// and index vary.
		List<UInt32> listhero = new List<uint>();
		listhero.Add(7);
		listhero.Add(8);
		listhero.Add(9);
		listhero.Add(10);
		taohua.StartTaoHua(m_nlevel, listhero, m_nindex);
		return true;
	}

	public GM_thfight()
	{
		m_nlevel = 0;
		m_nindex = 0;
	}

	public override string GetGMFuncName()
	{
		return "thfight";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_nlevel);
		PARSE_PARAM(out m_nindex);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("Int32", "m_nlevel");
		DEFINE_PARAM("Int32", "m_nindex");
	}
}

/// <summary>
/// Calls OpenHigh on the TaoHua subsystem; takes no arguments.
/// </summary>
public class GM_thOpenHigh : OBBENOR.CGMFunc
{

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		var taohua = core.GetTaoHua();
		taohua.OpenHigh();
		return true;
	}

	public GM_thOpenHigh()
	{
	}

	public override string GetGMFuncName()
	{
		return "thOpenHigh";
	}

	override protected bool _ParseParam()
	{
		return true;
	}

	override protected void _DefineParam()
	{
	}
}

/// <summary>
/// Moves the hundreds towers to the top tower.
/// </summary>
public class GM_ToTopTower : OBBENOR.CGMFunc
{

	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		var hundredsTower = core.GetHundredsTowers();
		if (hundredsTower == null)
		{
			return false;
		}

		// The only command here whose return value is the subsystem's own result, so a false from
		// ToTheTopTower reaches the caller.
		return hundredsTower.ToTheTopTower();
	}

	public GM_ToTopTower()
	{
	}

	public override string GetGMFuncName()
	{
		return "ToTopTower";
	}

	override protected bool _ParseParam()
	{
		return true;
	}

	override protected void _DefineParam()
	{
	}
}


/// <summary>
/// Forces a win in the current scene, choosing the path by map type.
/// </summary>
public class GM_WinScene : OBBENOR.CGMFunc
{
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		if (core.Scene == null)
		{
			return false;
		}
		// TaoHua maps do not go through the room scene controller. AI and keep-post are stopped
		// first, then a SuccessCampaignMessage is posted through the message dispatcher.
		if (core.Scene.MapCfg.MapType == EMapType.EMT_TAOHUA)
		{
			core.Scene.StopAllAi();
			core.Scene.StopSceneKeepPost();
			var message = new GameCore.SuccessCampaignMessage();
			core.MessageDispatcher.PostMessage(message);
		}
		else
		{
			// Other maps need a CRoomSceneController; the as cast yields null for any other
			// controller type, and the command then returns false.
			var sceneController = core.Scene.SceneController as GameCore.CRoomSceneController;
			if (sceneController == null)
			{
				return false;
			}
			sceneController.OnWinCampaign();
		}
		return true;
	}

	public GM_WinScene()
	{
	}

	public override string GetGMFuncName()
	{
		return "WinScene";
	}

	override protected bool _ParseParam()
	{
		return true;
	}

	override protected void _DefineParam()
	{
	}
}

/// <summary>
/// Runs a WuShuang SaoDang with type, level and repeat count from the arguments.
/// </summary>
public class GM_wssaodang : OBBENOR.CGMFunc
{
	private int m_nWSType;
	private int m_nLevel;
	private int m_nTimes;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";

		var core = pUserData as GameCore.CCore;
		var wushuang = core.GetWuShuang();

		if (wushuang == null)
		{
			return false;
		}

		// Arguments pass through unchanged in declaration order: type, level, times.
		wushuang.SaoDang(m_nWSType, m_nLevel
			, m_nTimes);
		return true;
	}

	public GM_wssaodang()
	{
		m_nWSType = 0;
		m_nLevel = 0;
		m_nTimes = 0;
	}

	public override string GetGMFuncName()
	{
		return "wssaodang";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_nWSType);
		PARSE_PARAM(out m_nLevel);
		PARSE_PARAM(out m_nTimes);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("Int32", "m_nWSType");
		DEFINE_PARAM("Int32", "m_nLevel");
		DEFINE_PARAM("Int32", "m_nTimes");
	}
}
/// <summary>
/// Accepts or rejects a guild application from one account, chosen by the bool argument.
/// </summary>
public class GM_AckApplyForGuild : OBBENOR.CGMFunc
{
	private UInt64 m_qwAccountID;
	private bool m_bAccept;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;
		core.GuildProcessor.ProcessApplicationForGuild(m_qwAccountID, m_bAccept);
		return true;
	}

	public GM_AckApplyForGuild()
	{
		m_qwAccountID = 0;
		m_bAccept = false;
	}

	public override string GetGMFuncName()
	{
		return "AckApplyForGuild";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_qwAccountID);
		// Account ID is parsed before the accept flag, matching the UInt64 then bool order
		// declared below.
		PARSE_PARAM(out m_bAccept);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt64", "m_qwAccountID");
		DEFINE_PARAM("bool", "m_bAccept");
	}
}

/// <summary>
/// Applies to the guild whose 64-bit ID is given as the single argument.
/// </summary>
public class GM_ApplyForGuild : OBBENOR.CGMFunc
{
	private UInt64 m_qwGuildID;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		var core = pUserData as GameCore.CCore;

		core.GuildProcessor.ApplyForGuild(m_qwGuildID);

		return true;
	}

	public GM_ApplyForGuild()
	{
		m_qwGuildID = 0;
	}

	public override string GetGMFuncName()
	{
		return "ApplyForGuild";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_qwGuildID);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt64", "m_qwGuildID");
	}
}

/// <summary>
/// Takes one Int32 type value; _Execute clears the message and returns true.
/// </summary>
public class GM_ChangeGuildAccessType : OBBENOR.CGMFunc
{
	private Int32 m_nNewType;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		return true;
	}

	public GM_ChangeGuildAccessType()
	{
		m_nNewType = 0;
	}

	public override string GetGMFuncName()
	{
		return "ChangeGuildAccessType";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_nNewType);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("Int32", "m_nNewType");
	}
}

/// <summary>
/// Takes one string argument parsed into m_strAd; _Execute clears the message and returns true.
/// </summary>
public class GM_ChangeGuildAd : OBBENOR.CGMFunc
{
	private string m_strAd;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		return true;
	}

	public GM_ChangeGuildAd()
	{
		m_strAd = "";
	}

	public override string GetGMFuncName()
	{
		return "ChangeGuildAd";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_strAd);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("string", "m_strAd");
	}
}

/// <summary>
/// Takes one UInt32 icon ID; _Execute clears the message and returns true.
/// </summary>
public class GM_ChangeGuildIcon : OBBENOR.CGMFunc
{
	private UInt32 m_dwIconID;
	override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";
		return true;
	}

	public GM_ChangeGuildIcon()
	{
		m_dwIconID = 0;
	}

	public override string GetGMFuncName()
	{
		return "ChangeGuildIcon";
	}

	override protected bool _ParseParam()
	{
		PARSE_PARAM(out m_dwIconID);
		return true;
	}

	override protected void _DefineParam()
	{
		DEFINE_PARAM("UInt32", "m_dwIconID");
	}
}
