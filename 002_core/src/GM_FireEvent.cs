/*
 * Registers a "FireEvent" command that fires a named AI event on a scene unit. The unit ID and
 * event name come from the first two raw arguments, and the AI manager's result is returned.
 */
using GameCore;
using OBBENOR;

public class GM_FireEvent : CGMFunc
{
    private uint m_dwUnitID;
    private string m_strEventName;

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        var core = pUserData as CCore;
        // Fewer than two arguments, no scene or an unknown unit gives false. For example,
        // "FireEvent 4 OnActivate", as AllNpcFollow issues it, fires OnActivate on unit 4.
        if (oVecStringParam.Length < 2)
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

        return unit.UnitAiMgr.FireEvent(oVecStringParam[1]);
    }

    public GM_FireEvent()
    {
        m_dwUnitID = 0;
        m_strEventName = "";
    }

    public override string GetGMFuncName()
    {
        return "FireEvent";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        PARSE_PARAM(out m_strEventName);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
        DEFINE_PARAM("string", "m_strEventName");
    }
}
