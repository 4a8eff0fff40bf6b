/*
 * Defines GM console commands, each a subclass of OBBENOR.CGMFunc that follows the same shape:
 * GetGMFuncName gives the command name, _DefineParam declares each parameter's type name and field
 * name, _ParseParam fills the fields with PARSE_PARAM in that same order, and _Execute acts on
 * them. Until _ParseParam runs, the fields hold the zero or empty defaults set in the
 * constructors. _Execute treats pUserData as the game's CCore and passes the parsed values to the
 * account, the current scene, the hero's AI manager or a processor. Most commands report success
 * whatever the call does; a few fail when a scene, unit or processor lookup returns null, and
 * GM_Leave and GM_Logout return the result of their call.
 */
using System;
using GameCore;

/// <summary>
/// Command "AutoAddKungfu": takes one UInt32 hero ID and passes it to the account's
/// HeroDevelop.AutoAddKungfuReq.
/// </summary>
public class GM_AutoAddKungfu : OBBENOR.CGMFunc
{
    /// <summary>
    /// Hero ID from the first command parameter; 0 until parsed.
    /// </summary>
    uint m_dwHeroID;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        // An out parameter must be assigned before the method returns, so every _Execute in this
        // file sets the message to empty first.
        strReturnMessage = "";
        // pUserData must be a CCore; for any other object the `as` cast yields null and the next
        // member access throws NullReferenceException.
        CCore pCore = pUserData as CCore;
        pCore.GetAccount().HeroDevelop.AutoAddKungfuReq(m_dwHeroID);
        return true;
    }

	public GM_AutoAddKungfu()
	{
		m_dwHeroID = 0U;
	}

    public override string GetGMFuncName()
    {
        return "AutoAddKungfu";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwHeroID);
        return true;
    }
    protected override void _DefineParam()
    {
        // The declared type name "UInt32" matches the field's C# type, uint.
        DEFINE_PARAM("UInt32", "m_dwHeroID");
    }
};
/// <summary>
/// Command "AutoSkillLevelup": same flow as GM_AutoAddKungfu, but it calls AutoSkillLevelupReq and
/// passes false as the second argument.
/// </summary>
public class GM_AutoSkillLevelup : OBBENOR.CGMFunc
{
    uint m_dwHeroID;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = pUserData as CCore;
        pCore.GetAccount().HeroDevelop.AutoSkillLevelupReq(m_dwHeroID, false);
        return true;
    }

	public GM_AutoSkillLevelup()
	{
		m_dwHeroID = 0U;
	}

    public override string GetGMFuncName()
    {
        return "AutoSkillLevelup";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwHeroID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwHeroID");
    }
};
/// <summary>
/// Command "BuyVipPackage": parses a UInt16 VIP level and buys the matching VIP package on the
/// account.
/// </summary>
public class GM_BuyVipPackage : OBBENOR.CGMFunc
{
    UInt16 m_wVipLevel;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
		CCore pCore = pUserData as CCore;
		// The UInt16 level is narrowed to byte; in the default unchecked context only the low 8
		// bits remain, so 300 becomes 44 and 255 stays 255.
		pCore.Account.BuyVipPackage((byte)m_wVipLevel);
		return true;
    }

	public GM_BuyVipPackage()
	{
		m_wVipLevel = 0;
	}

    public override string GetGMFuncName()
    {
        return "BuyVipPackage";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wVipLevel);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wVipLevel");
    }
};
/// <summary>
/// Command "ChangeAI": switches the current hero's auto-play mode to the EAutoPlayState given as an
/// Int32 and records it as the core's current AI state.
/// </summary>
public class GM_ChangeAI : OBBENOR.CGMFunc
{
    int m_nState;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";

        CCore pCore = pUserData as CCore;
        CUnit hero = pCore.Account.CurHero;
        // Any Int32 is cast to the enum without a range check; a value that matches no named state
        // falls into the default branch below.
        EAutoPlayState state = (EAutoPlayState)m_nState;
        // While the hero runs skill-charge AI with a controller present, the command leaves the AI
        // alone and still reports success.
        if(hero.UnitAiMgr.AiType == EAiType.EAT_SKILLCHARGE && hero.UnitAiMgr.SkillChargeAiCtrl != null)
            return true;
        // Asking for the state already in effect is a no-op, so StartAutoPlay is not called a
        // second time.
        if (pCore.GetCurAiState() == state)
            return true;
        switch ((EAutoPlayState)m_nState)
        {
            // The no-AI state stops auto play. The no-skill state starts it with true, and every
            // other state starts it with false. Each branch records the new state afterwards.
            case EAutoPlayState.EAPS_NOAI:
                hero.UnitAiMgr.StopAutoPlay();
                pCore.SetCurAiState((EAutoPlayState)m_nState);
                break;
            case EAutoPlayState.EAPS_NOSKILL:
                hero.UnitAiMgr.StartAutoPlay(true);
                pCore.SetCurAiState((EAutoPlayState)m_nState);
                break;
            default:
                hero.UnitAiMgr.StartAutoPlay(false);
                pCore.SetCurAiState((EAutoPlayState)m_nState);
                break;
        }
        return true;
    }

	public GM_ChangeAI()
	{
		m_nState = 0;
	}

    public override string GetGMFuncName()
    {
        return "ChangeAI";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nState);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nState");
    }
};
/// <summary>
/// Command "ChangeEnChou": takes no parameters and calls ChangeEnChouType on the core's
/// EnChouProcessor.
/// </summary>
public class GM_ChangeEnChou : OBBENOR.CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";

        CCore pCore = pUserData as CCore;
        EnChouProcessor enchou = pCore.GetEnChou();
        // Null from GetEnChou is the only failure path and makes the command return false.
        if (null == enchou)
            return false;
        enchou.ChangeEnChouType();
        return true;
    }

	public GM_ChangeEnChou()
	{
	}

    public override string GetGMFuncName()
    {
        return "ChangeEnChou";
    }

    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
};
/// <summary>
/// Command "changespecial": takes a unit ID, a status number and a value, and changes that special
/// status on the unit's AI manager.
/// </summary>
public class GM_changespecial : OBBENOR.CGMFunc
{
    uint m_dwUnitID;
    uint m_dwStatus;
    uint m_dwVal;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";

        CCore pCore = pUserData as CCore;
        // Fails when no scene is loaded or when the scene has no unit with the given ID.
        if (null == pCore.Scene)
            return false;

        CUnit pUnit = pCore.Scene.GetUnit(m_dwUnitID);
        if (null == pUnit)
            return false;
		// The status number is cast to EUnitStatus, and any nonzero value means on: 2 gives true,
		// 0 gives false. The third argument is always 0.
		pUnit.UnitAiMgr.ChangeSpecialStatus((EUnitStatus)m_dwStatus, m_dwVal != 0, 0);
		return true;
    }

	public GM_changespecial()
	{
		m_dwUnitID = 0U;
		m_dwStatus = 0U;
		m_dwVal = 0U;
	}

    public override string GetGMFuncName()
    {
        return "changespecial";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        PARSE_PARAM(out m_dwStatus);
        PARSE_PARAM(out m_dwVal);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
        DEFINE_PARAM("UInt32", "m_dwStatus");
        DEFINE_PARAM("UInt32", "m_dwVal");
    }
};
public class GM_DebugSkill : OBBENOR.CGMFunc
{
    bool m_bValue;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        return true;
    }

	public GM_DebugSkill()
	{
		m_bValue = false;
	}

    public override string GetGMFuncName()
    {
        return "DebugSkill";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_bValue);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("bool", "m_bValue");
    }
};
/// <summary>
/// Command "CloseSS": closes the core's session through CloseSession.
/// </summary>
public class GM_CloseSS : OBBENOR.CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = pUserData as CCore;
		pCore.CloseSession();
		return true;
    }

	public GM_CloseSS()
	{
	}

    public override string GetGMFuncName()
    {
        return "CloseSS";
    }

    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
};
/// <summary>
/// Command "DianJin": takes no parameters, and each DianJinProcessor call below uses a fixed
/// argument.
/// </summary>
public class GM_DianJin : OBBENOR.CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = pUserData as CCore;

        pCore.DianJinProcessor.GetDianJinGoldCount(1);
        pCore.DianJinProcessor.GetDianJinSpendYuanBaoCount(3);
        pCore.DianJinProcessor.GetMaxDianJinCount();
        pCore.DianJinProcessor.DianJin(1);
        return true;
    }

	public GM_DianJin()
	{
	}

    public override string GetGMFuncName()
    {
        return "DianJin";
    }

    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
};
/// <summary>
/// Command "dolua": takes one string parameter and hands it to the core's DoLuaString.
/// </summary>
public class GM_dolua : OBBENOR.CGMFunc
{
    string m_strlua;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";

        CCore pCore = pUserData as CCore;
        pCore.DoLuaString(m_strlua);

        return true;
    }

    public GM_dolua()
    {
        m_strlua = "";
    }

    public override string GetGMFuncName()
    {
        return "dolua";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_strlua);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strlua");
    }
};
/// <summary>
/// Command "ecsaodang": takes three Int32 values and passes them, in parse order, to
/// EnChouProcessor.SaoDang.
/// </summary>
public class GM_ecsaodang : OBBENOR.CGMFunc
{
	int m_nECType;
	int m_nLevel;
	int m_nTimes;
	protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
	{
		strReturnMessage = "";

		CCore pCore = pUserData as CCore;
		EnChouProcessor xecs = pCore.GetEnChou();
		// Null from GetEnChou makes the command return false before SaoDang is reached.
		if (null == xecs)
			return false;
		xecs.SaoDang(m_nECType, m_nLevel, m_nTimes);
		return true;
	}

	public GM_ecsaodang()
	{
		m_nECType = 0;
		m_nLevel = 0;
		m_nTimes = 0;
	}

	public override string GetGMFuncName()
	{
		return "ecsaodang";
	}

	protected override bool _ParseParam()
	{
		PARSE_PARAM(out m_nECType);
		PARSE_PARAM(out m_nLevel);
		PARSE_PARAM(out m_nTimes);
		return true;
	}
	protected override void _DefineParam()
	{
		DEFINE_PARAM("Int32", "m_nECType");
		DEFINE_PARAM("Int32", "m_nLevel");
		DEFINE_PARAM("Int32", "m_nTimes");
	}
};

public class GM_edfree : OBBENOR.CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";

        return true;
    }

	public GM_edfree()
	{
	}

    public override string GetGMFuncName()
    {
        return "edfree";
    }

    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
};
/// <summary>
/// Command "edPW": looks up a unit by ID in the current scene and calls ReturnNpcAi on its AI
/// manager.
/// </summary>
public class GM_edPW : OBBENOR.CGMFunc
{
    uint m_dwUnitID;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";

        CCore pCore = pUserData as CCore;
        // Returns false when no scene is loaded or when no unit has the ID.
        if (null == pCore.Scene)
            return false;

        CUnit pUnit = pCore.Scene.GetUnit(m_dwUnitID);
		if (null == pUnit)
			return false;

        pUnit.UnitAiMgr.ReturnNpcAi();
        return true;
    }

	public GM_edPW()
	{
		m_dwUnitID = 0U;
	}

    public override string GetGMFuncName()
    {
        return "edPW";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
    }
};
/// <summary>
/// Command "GiveChargePackage": takes no parameters and calls GiveChargePackage on the account.
/// </summary>
public class GM_GiveChargePackage : OBBENOR.CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";

		CCore pCore = pUserData as CCore;
		pCore.Account.GiveChargePackage();
		return true;
    }

	public GM_GiveChargePackage()
	{
	}

    public override string GetGMFuncName()
    {
        return "GiveChargePackage";
    }

    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
};
/// <summary>
/// Command "GiveForeverPackage": makes the same two CanUse calls as GM_GiveMonthCardPackage, then
/// calls GiveForeverCardPackage.
/// </summary>
public class GM_GiveForeverPackage : OBBENOR.CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";

		CCore pCore = pUserData as CCore;
		pCore.Account.CanUseForeverCard();
		pCore.Account.CanUseMonthCard();
		pCore.Account.GiveForeverCardPackage();
		return true;
    }

	public GM_GiveForeverPackage()
	{
	}

    public override string GetGMFuncName()
    {
        return "GiveForeverPackage";
    }

    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
};
/// <summary>
/// Command "GiveMonthCardPackage": the same call sequence as GM_GiveForeverPackage, except that the
/// last call is GiveMonthCardPackage.
/// </summary>
public class GM_GiveMonthCardPackage : OBBENOR.CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";

		CCore pCore = pUserData as CCore;
		pCore.Account.CanUseForeverCard();
		pCore.Account.CanUseMonthCard();
		pCore.Account.GiveMonthCardPackage();
		return true;
    }

	public GM_GiveMonthCardPackage()
	{
	}

    public override string GetGMFuncName()
    {
        return "GiveMonthCardPackage";
    }

    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
};
/// <summary>
/// Command "GiveSumChargePackage": takes a UInt32 index and passes it to GiveSumChargePackage after
/// calling GetNextChargePackageFen(false).
/// </summary>
public class GM_GiveSumChargePackage : OBBENOR.CGMFunc
{
    uint m_dwIndex;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";

        CCore pCore = pUserData as CCore;
        pCore.Account.GetNextChargePackageFen(false);
        pCore.Account.GiveSumChargePackage(m_dwIndex);

        return true;
    }

	public GM_GiveSumChargePackage()
	{
		m_dwIndex = 0U;
	}

    public override string GetGMFuncName()
    {
        return "GiveSumChargePackage";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwIndex);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwIndex");
    }
};
/// <summary>
/// Command "Leave": makes the core leave the current scene.
/// </summary>
public class GM_Leave : OBBENOR.CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = pUserData as CCore;
        // Unlike most commands here, the result of LeaveScene becomes the command's result, so its
        // failure reaches the caller.
        return pCore.LeaveScene();
    }

	public GM_Leave()
	{
	}

    public override string GetGMFuncName()
    {
        return "Leave";
    }

    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
};
public class GM_LoadTextSkill : OBBENOR.CGMFunc
{
    bool m_bValue;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        return true;
    }

	public GM_LoadTextSkill()
	{
		m_bValue = false;
	}

    public override string GetGMFuncName()
    {
        return "LoadTextSkill";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_bValue);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("bool", "m_bValue");
    }
};
/// <summary>
/// Command "Login": takes a UInt16 zone ID and a user identity string and logs the account in.
/// </summary>
public class GM_Login : OBBENOR.CGMFunc
{
    UInt16 m_wZoneID;
    string m_strUserIdentity;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = pUserData as CCore;
        // Apart from the zone and the identity, every argument is fixed: empty strings, the
        // literal "gmlogin" in fifth place, and 0 last.
        pCore.LoginAccount(m_wZoneID, m_strUserIdentity, "", "", "gmlogin", "", 0);
        return true;
    }

	public GM_Login()
	{
		m_wZoneID = 0;
		m_strUserIdentity = "";
	}

    public override string GetGMFuncName()
    {
        return "Login";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wZoneID);
        PARSE_PARAM(out m_strUserIdentity);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wZoneID");
        DEFINE_PARAM("string", "m_strUserIdentity");
    }
};
/// <summary>
/// Command "LoginByID": logs in using a UInt16 zone ID and a UInt64 account ID in place of a user
/// identity.
/// </summary>
public class GM_LoginByID : OBBENOR.CGMFunc
{
    UInt16 m_wZoneID;
    UInt64 m_qwAccountID;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = pUserData as CCore;

        pCore.LoginAccountByAccountID(m_wZoneID, m_qwAccountID);

        return true;
    }

	public GM_LoginByID()
	{
		m_wZoneID = 0;
		m_qwAccountID = 0UL;
	}

    public override string GetGMFuncName()
    {
        return "LoginByID";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wZoneID);
        PARSE_PARAM(out m_qwAccountID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wZoneID");
        DEFINE_PARAM("UInt64", "m_qwAccountID");
    }
};
/// <summary>
/// Command "Logout": the result of the core's Logout becomes the command's result.
/// </summary>
public class GM_Logout : OBBENOR.CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = pUserData as CCore;
        return pCore.Logout();
    }

	public GM_Logout()
	{
	}

    public override string GetGMFuncName()
    {
        return "Logout";
    }

    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
};
