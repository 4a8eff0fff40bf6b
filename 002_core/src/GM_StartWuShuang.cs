/*
 * Starts a WuShuang session through the processor from GetWuShuang. It uses a type and up to four
 * hero IDs that _ParseParam reads into fields, and oVecStringParam is not read. It returns false
 * only when GetWuShuang returns null.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class GM_StartWuShuang : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;

        WuShuangProcessor ws = pCore.GetWuShuang();
        if (ws == null) return false;
        
        List<uint> setHero = new List<uint>();

        // A hero field of 0 marks an empty slot and is skipped, and slot order is kept. For
        // example, heroes 101, 0, 103, 0 give the list [101, 103], and all zeros give an empty
        // list.
        if (m_dwHero1 != 0)
        {
            setHero.Add(m_dwHero1);
        }
        if (m_dwHero2 != 0)
        {
            setHero.Add(m_dwHero2);
        }
        if (m_dwHero3 != 0)
        {
            setHero.Add(m_dwHero3);
        }
        if (m_dwHero4 != 0)
        {
            setHero.Add(m_dwHero4);
        }

        // The type is cast from uint to int, and the second argument is fixed at 0.
        ws.StartWuShuang((int)m_dwWSType, 0, setHero);
        return true;
    }

    uint m_dwWSType = 0;
    uint m_dwHero1 = 0;
    uint m_dwHero2 = 0;
    uint m_dwHero3 = 0;
    uint m_dwHero4 = 0;

    public GM_StartWuShuang()
    {

    }

    public override string GetGMFuncName()
    {
        return "StartWuShuang";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwWSType);
        PARSE_PARAM(out m_dwHero1);
        PARSE_PARAM(out m_dwHero2);
        PARSE_PARAM(out m_dwHero3);
        PARSE_PARAM(out m_dwHero4);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwWSType");
        DEFINE_PARAM("UInt32", "m_dwHero1");
        DEFINE_PARAM("UInt32", "m_dwHero2");
        DEFINE_PARAM("UInt32", "m_dwHero3");
        DEFINE_PARAM("UInt32", "m_dwHero4");
    }
}
