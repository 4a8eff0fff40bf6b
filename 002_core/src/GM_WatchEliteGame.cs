/*
 * Defines the GM command named WatchEliteGame. _ParseParam reads a division, a match type and a
 * game index, in that order. _Execute sends them to EliteProcessor.WatchMatch together with the
 * current account's ID, which it takes from the CCore in pUserData.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_WatchEliteGame : CGMFunc
{
    ushort m_wDivision;
    ushort m_wType;
    byte m_btIndex;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore core = pUserData as CCore;
        // WatchMatch takes the game index before the match type, which is not the order the
        // parameters are parsed in. The UInt16 type is cast to EEliteMatchType without a range
        // check.
        EliteProcessor.WatchMatch(core.Account.GetAccountID(), m_wDivision, m_btIndex, (EEliteMatchType)m_wType);
        return true;
    }
    public GM_WatchEliteGame()
    {
        m_wDivision = 0;
        m_wType = 0;
        m_btIndex = 0;
    }
    public override string GetGMFuncName() { return "WatchEliteGame"; }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wDivision);
        PARSE_PARAM(out m_wType);
        PARSE_PARAM(out m_btIndex);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wDivision");
        DEFINE_PARAM("UInt16", "m_wType");
        DEFINE_PARAM("byte", "m_btIndex");
    }
}
