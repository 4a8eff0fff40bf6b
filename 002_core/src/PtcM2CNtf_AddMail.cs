/*
 * Carries one new mail and a max mail id. On receipt, Process adds the mail to the account's
 * MailBag together with that id, clears the bag's auto-receive state, posts an AddMailMessage
 * carrying the id and refreshes the mail notice, in that order. The mail object is created once in
 * the constructor, and Clear and UnMarshal work on that same object.
 */
using GameCore;
using OBBENOR;

public class PtcM2CNtf_AddMail : CProtocol
{

    public const uint PROTOCOL_TYPE = 167;

    public MailDataInfo m_oNewMail;

    public uint m_dwMaxMailID;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        CCore core = (CCore)pNetworkCallBack;

        core.Account.MailBag.AddMail(m_dwMaxMailID, m_oNewMail);

        // ClearAutoReceive runs after AddMail, so it sees the bag with the new mail already added.
        core.Account.MailBag.ClearAutoReceive();

        core.MessageDispatcher.PostMessage(new AddMailMessage(m_dwMaxMailID));

        // The notice is refreshed last, after the bag change and the posted message.
        core.NoticeProcessor.UpdateMailNotice();

    }

    public PtcM2CNtf_AddMail()
        : base(PROTOCOL_TYPE)
    {
        m_oNewMail = new MailDataInfo();

        m_dwMaxMailID = 0;
    }

    public override string GetName()
    {
        return "PtcM2CNtf_AddMail";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_oNewMail.Clear();

        m_dwMaxMailID = 0;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_AddMail();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_oNewMail);

        o.Marshal(m_dwMaxMailID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        // Reads the mail before the id, matching the order Marshal writes them.
        o.UnMarshal(m_oNewMail);

        o.UnMarshal(ref m_dwMaxMailID);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal(@"PtcM2CNtf_AddMail{");
        o.Marshal(@"m_oNewMail = ");
        o.Marshal(this.m_oNewMail);
        o.Marshal(@", m_dwMaxMailID = ");
        o.Marshal(this.m_dwMaxMailID);

        o.Marshal(@"}");
        return sb;
    }

}
