/*
 * Carries a list of mail ids and deletes all of them from the account's MailBag through
 * CSingletonCore. It uses the same list overload of DeleteMail that PtcG2CNtf_DeleteAllMail calls.
 */
using GameCore;
using System.Collections.Generic;
using OBBENOR;

public class PtcG2CNtf_DeleteMail : CProtocol
{

    public const uint PROTOCOL_TYPE = 172;

    public System.Collections.Generic.List<uint> m_oMailIDList;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        // No message is posted and the mail notice is not refreshed here, so only the bag itself
        // changes.
        CSingletonCore.Instance().Core.GetAccount().MailBag.DeleteMail(m_oMailIDList);

    }

    public PtcG2CNtf_DeleteMail()
        : base(PROTOCOL_TYPE)
    {
        // The list is created here once and is never replaced; Clear empties it and UnMarshal
        // reads into it.
        m_oMailIDList = new System.Collections.Generic.List<uint>();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_DeleteMail";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_oMailIDList.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_DeleteMail();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    /// <summary>
    /// The list is the only field, so the wire form is just the list as COctetsStream writes it.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_oMailIDList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(m_oMailIDList);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal(@"PtcG2CNtf_DeleteMail{");
        o.Marshal(@"m_oMailIDList = ");
        o.Marshal(this.m_oMailIDList);

        o.Marshal(@"}");
        return sb;
    }

}
