/*
 * Registers an "AttachAi" command that creates a named AI on a scene unit and then starts it. The
 * unit ID and AI name come from the first two raw string arguments.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_AttachAi : CGMFunc
{
    private UInt32 m_dwUnitID;
    private string m_strAiName;

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        var core = pUserData as CCore;
        // Each step runs only if the one before succeeded, and any failure returns false: too few
        // arguments, no scene, an unknown unit, a failed CreateAi or a failed StartAi. For
        // example, "AttachAi 5 followhero" targets unit 5. A non-numeric ID makes UInt32.Parse
        // throw instead of returning false.
        if (oVecStringParam.Length < 2)
        {
            return false;
        }

        UInt32 unitID = UInt32.Parse(oVecStringParam[0]);
        if (core.Scene == null)
        {
            return false;
        }

        CUnit unit = core.Scene.GetUnit(unitID);
        if (unit == null)
        {
            return false;
        }

        if (!unit.UnitAiMgr.CreateAi(oVecStringParam[1]))
        {
            return false;
        }

        if (!unit.UnitAiMgr.StartAi())
        {
            return false;
        }

        return true;
    }

    public GM_AttachAi()
    {
        m_dwUnitID = 0;
        m_strAiName = "";
    }

    public override string GetGMFuncName()
    {
        return "AttachAi";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        PARSE_PARAM(out m_strAiName);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
        DEFINE_PARAM("string", "m_strAiName");
    }
}
