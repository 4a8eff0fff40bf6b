/*
 * Registers an "FSkill" command that starts a timed skill charge on the current hero through its
 * AI manager. An ID, a skill slot index and a cross flag come from up to three raw arguments, and
 * each defaults to 0 when absent.
 */
using GameCore;
using OBBENOR;

public class GM_FSkill : CGMFunc
{
    private uint m_dwID;
    private int m_nIdx;
    private int m_nCross;

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        var core = pUserData as CCore;
        strReturnMessage = "";
        CUnit hero = core.Account.CurHero;
        if (hero == null)
        {
            return false;
        }

        uint id = 0;
        int skillIdx = 0;
        int nCross = 0;
        if (oVecStringParam.Length > 0)
        {
            // Every argument that is present must parse, or the command returns false before
            // anything starts.
            if (!uint.TryParse(oVecStringParam[0], out id))
            {
                return false;
            }
        }

        if (oVecStringParam.Length > 1)
        {
            if (!int.TryParse(oVecStringParam[1], out skillIdx))
            {
                return false;
            }
        }

        if (oVecStringParam.Length > 2)
        {
            if (!int.TryParse(oVecStringParam[2], out nCross))
            {
                return false;
            }
        }

        // For example, "FSkill 3 1 1" charges with ID 3 and the skill from RoleItem.Skill[1] cast
        // to ushort. Any nonzero third argument turns the cross flag on.
        hero.UnitAiMgr.StartSkillCharge(id, (ushort)hero.RoleItem.Skill[skillIdx], nCross != 0, 100f, ESkillChargeType.ESCT_TIME, 300000f);
        return true;
    }

    public GM_FSkill()
    {
        m_dwID = 0;
        m_nIdx = 0;
        m_nCross = 0;
    }

    public override string GetGMFuncName()
    {
        return "FSkill";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwID);
        PARSE_PARAM(out m_nIdx);
        PARSE_PARAM(out m_nCross);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwID");
        DEFINE_PARAM("Int32", "m_nIdx");
        DEFINE_PARAM("Int32", "m_nCross");
    }
}
