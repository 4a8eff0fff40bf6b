/*
 * GM command "DoMeridian": it parses a UInt32 role ID and a UInt16 m_wAirNumber, then passes both
 * to Account.HeroDevelop.DoMeridian on the CCore given as user data. It returns success with an
 * empty message.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_DoMeridian : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        GameCore.CCore cCore = pUserData as GameCore.CCore;
        cCore.Account.HeroDevelop.DoMeridian(m_dwRoleID, m_wAirNumber);

        return true;
    }

    public override string GetGMFuncName()
    {
        return "DoMeridian";
    }

    protected override bool _ParseParam()
    {
        // Values are read in the order _DefineParam declares them: the role ID first, then the air
        // number.
        PARSE_PARAM(out m_dwRoleID);
        PARSE_PARAM(out m_wAirNumber);
        return true;
    }

    private UInt32 m_dwRoleID;                                 // 觉脉脉主角色

	private UInt16 m_wAirNumber;

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwRoleID");
        DEFINE_PARAM("UInt16", "m_wAirNumber");
    }
}
