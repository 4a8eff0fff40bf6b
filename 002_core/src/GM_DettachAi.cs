/*
 * Registers a "DettachAi" command that removes the AI from the scene unit whose ID is the first
 * raw argument. It returns the AI manager's RemoveAi result.
 */
using GameCore;
using OBBENOR;

public class GM_DettachAi : CGMFunc
{
    private uint m_dwUnitID;

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        var core = pUserData as CCore;
        // A missing argument, no scene or an unknown unit gives false. A non-numeric ID makes
        // uint.Parse throw instead.
        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        uint unitID = uint.Parse(oVecStringParam[0]);
        if (core.Scene == null)
        {
            return false;
        }

        CUnit unit = core.Scene.GetUnit(unitID);
        if (unit == null)
        {
            return false;
        }

        return unit.UnitAiMgr.RemoveAi();
    }

    public GM_DettachAi()
    {
        m_dwUnitID = 0;
    }

    public override string GetGMFuncName()
    {
        return "DettachAi";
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
}
