/*
 * Defines the GM command named DemoteFriendship. _ParseParam reads a hero ID and a flag, in that
 * order, and _Execute passes both to the static CFriendship.DemoteFriendship. pUserData is not
 * read. The command reports success whatever that call returns.
 */
using System;
using GameCore;
using OBBENOR;
using core.unit.develop;

public class GM_DemoteFriendship : CGMFunc
{
    UInt32 m_dwHeroID;
    bool m_bUseItem;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CFriendship.DemoteFriendship(m_dwHeroID, m_bUseItem);
        return true;
    }
    public GM_DemoteFriendship()
    {
        m_dwHeroID = 0;
        m_bUseItem = false;
    }
    public override string GetGMFuncName() { return "DemoteFriendship"; }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwHeroID);
        PARSE_PARAM(out m_bUseItem);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwHeroID");
        DEFINE_PARAM("bool", "m_bUseItem");
    }
}
