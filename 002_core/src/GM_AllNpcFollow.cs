/*
 * Registers a parameterless "AllNpcFollow" command that gives scene units a follow-hero AI. It
 * does this by re-issuing the AttachAi and FireEvent commands through the core's GM processor,
 * rather than calling the AI manager directly.
 */
using GameCore;
using OBBENOR;

public class GM_AllNpcFollow : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore core = pUserData as CCore;
        if (oVecStringParam.Length != 0)
        {
            return false;
        }

        // Only unit IDs 2 through 9 are tried, and missing units are skipped. The nested results
        // are discarded, so the command returns true even if nothing attached.
        for (uint i = 2; i < 10; i++)
        {
            CUnit unit = core.Scene.GetUnit(i);
            if (unit != null)
            {
                string str;
                core.GmProcessor.Execute(core, "AttachAi " + unit.UnitID + " followhero", out str);
                core.GmProcessor.Execute(core, "FireEvent " + unit.UnitID + " OnActivate", out str);
            }
        }

        return true;
    }

    public GM_AllNpcFollow()
    {
    }

    public override string GetGMFuncName()
    {
        return "AllNpcFollow";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }
}
