/*
 * GM command "LoadTextBuff" that declares one bool parameter and parses it into m_bValue. Running
 * it returns success with an empty message.
 */
using OBBENOR;
using GameCore;

public class GM_LoadTextBuff : CGMFunc
{
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        return true;
    }

    public override string GetGMFuncName()
    {
        return "LoadTextBuff";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_bValue);
        return true;
    }

    private bool m_bValue;

    protected override void _DefineParam()
    {
        DEFINE_PARAM("bool", "m_bValue");
    }
   
}
