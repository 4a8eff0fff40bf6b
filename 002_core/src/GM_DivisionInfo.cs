/*
 * Defines the GM command named DivisionInfo. _ParseParam reads one UInt16 division ID, and
 * _Execute passes it to EliteProcessor.GetDivisionInfo, which sends it as an RPC. No CCore is
 * needed from pUserData.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_DivisionInfo : CGMFunc
{
    UInt16 m_wDivisionID;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        EliteProcessor.GetDivisionInfo(m_wDivisionID);
        return true;
    }
    public GM_DivisionInfo()
    {
        m_wDivisionID = 0;
    }
    public override string GetGMFuncName() { return "DivisionInfo"; }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wDivisionID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wDivisionID");
    }
}
