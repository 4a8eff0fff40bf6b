/*
 * Defines the GM command named FollowEliteMatch. _ParseParam reads a division ID and a match type,
 * both UInt16, and _Execute hands them to EliteProcessor.FollowMatch. The match type is cast to
 * EEliteMatchType there.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_FollowEliteMatch : CGMFunc
{
    ushort m_wDivisionID;
    ushort m_wMatchType;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        // The cast does no range check, so a number that matches no EEliteMatchType member is
        // passed on unchanged.
        EliteProcessor.FollowMatch(m_wDivisionID, (EEliteMatchType)m_wMatchType);
        return true;
    }
    public GM_FollowEliteMatch()
    {
        m_wDivisionID = 0;
        m_wMatchType = 0;
    }
    public override string GetGMFuncName() { return "FollowEliteMatch"; }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wDivisionID);
        PARSE_PARAM(out m_wMatchType);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wDivisionID");
        DEFINE_PARAM("UInt16", "m_wMatchType");
    }
}
