/*
 * Defines the GM command named AddEliteMatchPlayer. It takes a byte and a string parameter.
 * _DefineParam declares them and _ParseParam reads them, both in the same order. _Execute reports
 * success with an empty return message.
 */
using GameCore;
using OBBENOR;

public class GM_AddEliteMatchPlayer : CGMFunc
{
    byte m_btIndex;
    string m_strHeros;
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        return true;
    }
    public GM_AddEliteMatchPlayer()
    {
        m_btIndex = 0;
        m_strHeros = "";
    }
    public override string GetGMFuncName() { return "AddEliteMatchPlayer"; }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_btIndex);
        PARSE_PARAM(out m_strHeros);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("byte", "m_btIndex");
        DEFINE_PARAM("string", "m_strHeros");
    }
}
