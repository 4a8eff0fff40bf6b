/*
 * Defines the GM command named DoCollateralsUp. _ParseParam reads one UInt32 role ID, and _Execute
 * forwards it to the account's HeroDevelop.DoCollateralsUp. pUserData must be a CCore whose
 * Account is set.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_DoCollateralsUp : CGMFunc
{
    UInt32 m_dwRoleID;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore core = pUserData as CCore;
        core.Account.HeroDevelop.DoCollateralsUp(m_dwRoleID);
        return true;
    }
    public GM_DoCollateralsUp()
    {
        m_dwRoleID = 0;
    }
    public override string GetGMFuncName() { return "DoCollateralsUp"; }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwRoleID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwRoleID");
    }
}
