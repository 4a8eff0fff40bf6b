/*
 * Asks ChatProcessor for the messages of one channel, taken from m_nChannel, which _ParseParam
 * fills from its single Int32 parameter. Nothing is written to strReturnMessage, which stays
 * empty.
 */
using System;
using OBBENOR;
using GameCore;

//取聊天消息channel==0所有聊天消息information
public class GM_GetChatList : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore pCore = (CCore)pUserData;

        // m_nChannel keeps its initial 0 until _ParseParam sets it, so channel 0 is used by
        // default.
        pCore.ChatProcessor.GetMessages(m_nChannel);

        return true;
    }

    int m_nChannel = 0;

    public GM_GetChatList()
    {
    }

    public override string GetGMFuncName()
    {
        return "GetChatList";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nChannel);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nChannel");
    }
}
