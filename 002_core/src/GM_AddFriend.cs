/*
 * Registers an "AddFriend" command that sends a friend application either by account ID or by
 * name. Both are declared and parsed as typed parameters, ID first.
 */
using GameCore;
using OBBENOR;

public class GM_AddFriend : CGMFunc
{
    private ulong m_qwFriendID;
    private string m_strFriendName;

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = "";
        var core = pUserData as CCore;
        // A nonzero ID takes precedence and the name is ignored. With an ID of 0, which is the
        // constructor default, the application goes out by name instead.
        if(0 != m_qwFriendID)
            core.FriendProcessor.ApplyForFriendByID(m_qwFriendID);
        else
            core.FriendProcessor.ApplyForFriend(m_strFriendName);
        return true;
    }

    public GM_AddFriend()
    {
        m_qwFriendID = 0;
        m_strFriendName = "";
    }

    public override string GetGMFuncName()
    {
        return "AddFriend";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwFriendID);
        PARSE_PARAM(out m_strFriendName);
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwFriendID");
        DEFINE_PARAM("string", "m_strFriendName");
    }
}
