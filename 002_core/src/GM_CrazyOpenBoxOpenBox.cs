/*
 * Defines the GM command named CrazyOpenBoxOpenBox. _ParseParam reads one UInt32 count, and
 * _Execute forwards it to OpenBox on the core's crazy-open-box object. The caller must supply a
 * CCore as pUserData.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_CrazyOpenBoxOpenBox : CGMFunc
{
    UInt32 m_dwCount;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore core = pUserData as CCore;
        core.GetCrazyOpenBox().OpenBox(m_dwCount);
        return true;
    }
    public GM_CrazyOpenBoxOpenBox()
    {
        m_dwCount = 0;
    }
    public override string GetGMFuncName() { return "CrazyOpenBoxOpenBox"; }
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
