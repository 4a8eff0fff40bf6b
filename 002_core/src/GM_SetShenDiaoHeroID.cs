/*
 * GM command that takes one string of hero IDs. When run, it turns that string into a list of
 * UInt32 IDs and passes the list to the CCore's ShenDiaoProcessor.SelectHero.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class GM_SetShenDiaoHeroID : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";

        GameCore.CCore cCore = pUserData as GameCore.CCore;

        List<UInt32> heroeIDs = new List<uint>();
        // m_strHeroList is given as space-separated IDs such as "101 205", and ToArray is called
        // with ' ' as the separator to fill heroeIDs.
        StringUtility.ToArray(m_strHeroList, ' ', heroeIDs);
        cCore.ShenDiaoProcessor.SelectHero(heroeIDs);

        return true;
    }

    public override string GetGMFuncName()
    {
        return "SetShenDiaoHeroID";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_strHeroList);
        return true;
    }

    private string m_strHeroList = "";

    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strHeroList");
    }
}
