/*
 * Carries a single mail id. On receipt, Process marks that mail read in the account's MailBag and
 * then posts a ReadMailMessage, reaching the core through CSingletonCore instead of the callback.
 */
using GameCore;
using OBBENOR;

public class PtcG2CAck_ReadMail : CProtocol
{

    public const uint PROTOCOL_TYPE = 169;

    public uint m_dwMailID;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        CSingletonCore.Instance().Core.GetAccount().MailBag.ReadMail(m_dwMailID);
        // The message carries no id, so listeners are not told which mail was read. Because it is
        // posted after ReadMail, the bag already reflects the change.
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(new ReadMailMessage());

    }

    public PtcG2CAck_ReadMail()
        : base(PROTOCOL_TYPE)
    {
        m_dwMailID = 0;
    }

    public override string GetName()
    {
        return "PtcG2CAck_ReadMail";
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
        return new PtcG2CAck_ReadMail();
    }

    /// <summary>
    /// Copies by round-tripping the id through a new COctetsStream into a fresh instance from
    /// CreateData.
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
        o.Marshal(@"PtcG2CAck_ReadMail{");
        o.Marshal(@"m_dwMailID = ");
        o.Marshal(this.m_dwMailID);

        o.Marshal(@"}");
        return sb;
    }

}
