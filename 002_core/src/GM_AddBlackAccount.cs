/*
 * Registers an "AddBlackAccount" command that puts one account ID on the friend processor's black
 * list. The ID is declared and parsed as a UInt64 parameter, read from the field at execution, and
 * true is returned regardless of outcome.
 */
using GameCore;
using OBBENOR;

public class GM_AddBlackAccount : CGMFunc
{
    private ulong m_qwAccountID;

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        var core = pUserData as CCore;
        core.FriendProcessor.AddAccountToBlackList(m_qwAccountID);
        return true;
    }

    public GM_AddBlackAccount()
    {
        m_qwAccountID = 0;
    }

    public override string GetGMFuncName()
    {
        return "AddBlackAccount";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwAccountID);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwAccountID");
    }
}
