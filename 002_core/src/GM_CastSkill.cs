/*
 * Registers a "CastSkill" command that makes the account's current hero cast one of its learned
 * skills. The skill is chosen by an index taken from the first raw string argument.
 */
using core.process;
using core.skill;
using core.unit;
using GameCore;
using OBBENOR;

public class GM_CastSkill : CGMFunc
{
    private uint m_dwSkillID;

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        var core = pUserData as CCore;
        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        ushort skillIdx = 0;
        // A non-numeric index, or one outside 0 to 65535, fails here with false instead of
        // throwing.
        if (!ushort.TryParse(oVecStringParam[0], out skillIdx))
        {
            return false;
        }

        CUnit hero = core.Account.CurHero;
        if (hero == null)
        {
            return false;
        }
        LearnedSkill learnedSkill = hero.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
        CastSkillProcess pCastSkillProcess = learnedSkill.CastSkill(skillIdx);
        // Success means the LearnedSkill component returned a cast process; a null result gives
        // false.
        return (pCastSkillProcess != null);
    }

    public GM_CastSkill()
    {
        m_dwSkillID = 0;
    }

    public override string GetGMFuncName()
    {
        return "CastSkill";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwSkillID);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwSkillID");
    }
}
