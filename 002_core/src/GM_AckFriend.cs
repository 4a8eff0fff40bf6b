/*
 * Registers an "AckFriend" command that answers a pending friend application. The applier ID and
 * accept flag are declared and parsed as typed parameters in that order, then handed to the friend
 * processor of the CCore passed as user data.
 */
using GameCore;
using OBBENOR;

public class GM_AckFriend : CGMFunc
{
    private ulong m_qwApplierID;
    private bool m_bAccept;

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        // The return message is always empty, and true is returned whatever the friend processor
        // does with the answer.
        strReturnMessage = "";
        var core = pUserData as CCore;
        core.FriendProcessor.AckForApplication(m_qwApplierID, m_bAccept);
        return true;
    }

    public GM_AckFriend()
    {
        m_qwApplierID = 0;
        m_bAccept = false;
    }

    public override string GetGMFuncName()
    {
        return "AckFriend";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwApplierID);
        PARSE_PARAM(out m_bAccept);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwApplierID");
        DEFINE_PARAM("bool", "m_bAccept");
    }
}
