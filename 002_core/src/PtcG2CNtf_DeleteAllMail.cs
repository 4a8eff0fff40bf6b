/*
 * Carries a list of mail ids and, on receipt, removes every listed mail from the account's MailBag
 * by passing the whole list to DeleteMail in one call.
 */
using GameCore;
using System.Collections.Generic;
using OBBENOR;

public class PtcG2CNtf_DeleteAllMail : CProtocol
{

    public const uint PROTOCOL_TYPE = 1291;

    public System.Collections.Generic.List<uint> m_oMailID;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        // A callback that is not a CCore makes this cast throw before any mail is deleted.
        CCore core = (CCore)pNetworkCallBack;

        // Unlike PtcM2CNtf_DeleteMail, this neither posts a message nor refreshes the mail notice.
        core.Account.MailBag.DeleteMail(m_oMailID);

    }

    public PtcG2CNtf_DeleteAllMail()
        : base(PROTOCOL_TYPE)
    {
        m_oMailID = new System.Collections.Generic.List<uint>();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_DeleteAllMail";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Empties the list in place, keeping the object that UnMarshal fills, instead of making a new
    /// one.
    /// </summary>
    public override void Clear()
    {
        m_oMailID.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_DeleteAllMail();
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

        o.Marshal(m_oMailID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(m_oMailID);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal(@"PtcG2CNtf_DeleteAllMail{");
        o.Marshal(@"m_oMailID = ");
        o.Marshal(this.m_oMailID);

        o.Marshal(@"}");
        return sb;
    }

}
