/*
 * Registers a "ChangeHero" command that switches the account's current hero to the ID in the first
 * raw argument. False is passed for both of ChangeHero's flags.
 */
using GameCore;
using OBBENOR;

public class GM_ChangeHero : CGMFunc
{
    private uint m_dwHeroID;

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        var core = pUserData as CCore;
        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        uint heroId = uint.Parse(oVecStringParam[0]);
        // Only EChangeHeroResult.Success counts as success, and every other result maps to false.
        // A non-numeric argument makes uint.Parse throw.
        return EChangeHeroResult.Success == core.Account.ChangeHero(heroId, false, false);
    }

    public GM_ChangeHero()
    {
        m_dwHeroID = 0;
    }

    public override string GetGMFuncName()
    {
        return "ChangeHero";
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
}
