/*
 * Registers a "CreateNpc" command that spawns NPCs of one role ID into the current scene.
 * Position, facing and count come from the raw string arguments rather than the parsed fields.
 * Each NPC is built by the unit factory from table attributes, has its role's skills added to the
 * map's NPC waves, and is placed at one shared point.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_CreateNpc : CGMFunc
{
    private UInt32 m_dwRoleID;
    private Single m_fX;
    private Single m_fZ;
    private Single m_fFaceTo;

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        var core = pUserData as CCore;
        strReturnMessage = "";
        if (core.Scene == null)
        {
            return false;
        }

        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        Single x = 0;
        Single z = 0;
        Single faceTo = 0;
        UInt32 nRoleId = UInt32.Parse(oVecStringParam[0]);
        int nRoleCount = 1;                     //当用户指定了角色创建数量的时候，创建指定数量的用户，否则只创建一个。。
        // The argument count selects the form. Three or more arguments give role, x, z and an
        // optional facing with a count of 1, so "CreateNpc 7 10 20 90" makes one NPC at (10, 20)
        // facing 90. Two arguments give role and count at the hero's position, so "CreateNpc 7 5"
        // makes five. A single argument makes one NPC at the hero's position.
        if (oVecStringParam.Length >= 3)
        {
            x = Single.Parse(oVecStringParam[1]);
            z = Single.Parse(oVecStringParam[2]);
            if (oVecStringParam.Length >= 4)
            {
                faceTo = Single.Parse(oVecStringParam[3]);
            }
        }
        else if (oVecStringParam.Length == 2)
        {
            x = core.Account.CurHero.Position.Coordinate.m_fX;
            z = core.Account.CurHero.Position.Coordinate.m_fZ;
            faceTo = 0;
            nRoleCount = int.Parse(oVecStringParam[1]);
        }
        else
        {
            x = core.Account.CurHero.Position.Coordinate.m_fX;
            z = core.Account.CurHero.Position.Coordinate.m_fZ;
            faceTo = 0;
        }

        // The loop stops at the first NPC that fails to be created or added, returning false while
        // keeping those already placed. A count of 0 or less spawns nothing and returns true.
        for (int i = 0; i < nRoleCount; i++)
        {
            CUnit unit = core.UnitFactory.CreateNpc(nRoleId, false, EAttributeFrom.Table, null);
            CSingletonCore.Instance().Core.Scene.MapCfg.NpcWaves.AddRoleSkill(nRoleId);
            if (unit == null)
            {
                return false;
            }

            FloatVector3 v3 = new FloatVector3();
            v3.m_fX = x;
            v3.m_fZ = z;
            if (!core.Scene.AddUnit(unit, v3, faceTo, false))
            {
                return false;
            }
        }

        return true;
    }

    public GM_CreateNpc()
    {
        m_dwRoleID = 0;
        m_fX = 0f;
        m_fZ = 0f;
        m_fFaceTo = 0f;
    }

    public override string GetGMFuncName()
    {
        return "CreateNpc";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwRoleID);
        PARSE_PARAM(out m_fX);
        PARSE_PARAM(out m_fZ);
        PARSE_PARAM(out m_fFaceTo);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwRoleID");
        DEFINE_PARAM("float", "m_fX");
        DEFINE_PARAM("float", "m_fZ");
        DEFINE_PARAM("float", "m_fFaceTo");
    }
}
