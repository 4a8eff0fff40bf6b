/*
 * Carries one mail id. On receipt, Process removes that mail from the account's MailBag and then
 * refreshes the mail notice, both through the core reached by casting the callback.
 */
using GameCore;
using OBBENOR;

public class PtcM2CNtf_DeleteMail : CProtocol
{

    public const uint PROTOCOL_TYPE = 756;

    public uint m_dwMailID;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        CCore core = (CCore)pNetworkCallBack;

        // Uses the single-id overload of DeleteMail; the list-based notices above call the
        // overload that takes a List of uint.
        core.Account.MailBag.DeleteMail(m_dwMailID);

        // Runs after the deletion, so it works from the bag with that mail already gone.
        core.NoticeProcessor.UpdateMailNotice();

    }

    public PtcM2CNtf_DeleteMail()
        : base(PROTOCOL_TYPE)
    {
        m_dwMailID = 0;
    }

    public override string GetName()
    {
        return "PtcM2CNtf_DeleteMail";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwMailID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_DeleteMail();
    }

    /// <summary>
    /// Clone builds a fresh instance with CreateData and copies the id into it by marshalling and
    /// unmarshalling through a new COctetsStream.
    /// </summary>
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

        o.Marshal(m_dwMailID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_dwMailID);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal(@"PtcM2CNtf_DeleteMail{");
        o.Marshal(@"m_dwMailID = ");
        o.Marshal(this.m_dwMailID);

        o.Marshal(@"}");
        return sb;
    }

}
