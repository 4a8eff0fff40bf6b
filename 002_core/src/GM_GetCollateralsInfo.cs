/*
 * Defines the GM command named GetCollateralsInfo. _ParseParam reads one UInt32 role ID, and
 * _Execute runs six collateral queries on the account's HeroDevelop for that role, one after
 * another. The by-index queries always use index 1.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_GetCollateralsInfo : CGMFunc
{
    UInt32 m_dwRoleID;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore core = pUserData as CCore;
        core.Account.HeroDevelop.GetCurrentCollateralsIndex(m_dwRoleID);
        core.Account.HeroDevelop.GetCurrentCollateralsTotalCount(m_dwRoleID);
        // The index is fixed at 1 for both by-index queries. The two boolean arguments below are
        // also fixed.
        core.Account.HeroDevelop.GetCollateralsTotalCountByIndex(m_dwRoleID, 1);
        core.Account.HeroDevelop.GetCurrentCollateralsAttr(m_dwRoleID);
        core.Account.HeroDevelop.GetCurrentCollateralsMaxAttr(m_dwRoleID, false);
        core.Account.HeroDevelop.GetCollateralsAttrByIndex(m_dwRoleID, 1, true);
        return true;
    }
    public GM_GetCollateralsInfo()
    {
        m_dwRoleID = 0;
    }
    public override string GetGMFuncName() { return "GetCollateralsInfo"; }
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
