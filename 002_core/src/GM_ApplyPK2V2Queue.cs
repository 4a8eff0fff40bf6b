/*
 * Defines the GM command named ApplyPK2V2Queue. _ParseParam reads one UInt16 queue config ID, and
 * _Execute hands it to the core's PK2V2Processor. pUserData must be a CCore, because the as cast
 * yields null for any other object.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_ApplyPK2V2Queue : CGMFunc
{
    UInt16 m_wQueueCfgID;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore core = pUserData as CCore;
        core.PK2V2Processor.ApplyPK2V2Queue(m_wQueueCfgID);
        return true;
    }
    public GM_ApplyPK2V2Queue()
    {
        m_wQueueCfgID = 0;
    }
    public override string GetGMFuncName() { return "ApplyPK2V2Queue"; }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wQueueCfgID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wQueueCfgID");
    }
}
