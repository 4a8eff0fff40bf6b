/*
 * Defines the GM command named CrazyOpenBoxGetGlobalReward. _ParseParam reads one UInt32 count,
 * and _Execute passes it to GetGlobalReward on the core's crazy-open-box object. pUserData must be
 * a CCore for that call to have a target.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_CrazyOpenBoxGetGlobalReward : CGMFunc
{
    UInt32 m_dwCount;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore core = pUserData as CCore;
        core.GetCrazyOpenBox().GetGlobalReward(m_dwCount);
        return true;
    }
    public GM_CrazyOpenBoxGetGlobalReward()
    {
        m_dwCount = 0;
    }
    public override string GetGMFuncName() { return "CrazyOpenBoxGetGlobalReward"; }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwCount);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwCount");
    }
}
