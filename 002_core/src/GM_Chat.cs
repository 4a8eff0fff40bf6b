/*
 * Registers a "Chat" command that sends text on a numeric channel through the chat processor, with
 * no voice data. It uses the channel, text and target ID that _ParseParam reads into fields, in
 * that order.
 */
using GameCore;
using OBBENOR;

public class GM_Chat : CGMFunc
{
    private int m_nChannel;
    private string m_strText;
    private ulong m_qwTargetID;

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        CCore core = pUserData as CCore;
        // Because voice is passed as null with length 0, SendMessage substitutes an empty voice
        // list. The channel is validated and routed there as well.
        core.ChatProcessor.SendMessage(m_nChannel, m_strText, null, m_qwTargetID, 0);
        return true;
    }

    public GM_Chat()
    {
        m_nChannel = 0;
        m_strText = "";
        m_qwTargetID = 0;
    }

    public override string GetGMFuncName()
    {
        return "Chat";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nChannel);
        PARSE_PARAM(out m_strText);
        //可选参数
        PARSE_PARAM(out m_qwTargetID);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nChannel");
        DEFINE_PARAM("string", "m_strText");
        DEFINE_PARAM("UInt64", "m_qwTargetID");
    }
}
