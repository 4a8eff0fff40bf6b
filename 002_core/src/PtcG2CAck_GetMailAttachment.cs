/*
 * Applies a mail attachment reply on the client. It carries the list of mail ids involved and an
 * ECliRetCode, and Process clears those mails in the account's MailBag before posting a
 * GetMailAttachmentMessage with the code. Both steps reach the core through CSingletonCore rather
 * than the callback argument. The id list is made once in the constructor, emptied by Clear and
 * filled through UnMarshal.
 */
using GameCore;
using System.Collections.Generic;
using OBBENOR;

public class PtcG2CAck_GetMailAttachment : CProtocol
{

    public const uint PROTOCOL_TYPE = 174;

    public System.Collections.Generic.List<uint> m_oMailIDList;

    public ECliRetCode m_eErrCode;






    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {


        // ClearMail runs whatever m_eErrCode holds. The bag is changed before the message is
        // posted, so a handler reacting to the message already sees the updated bag.
        CSingletonCore.Instance().Core.GetAccount().MailBag.ClearMail(m_oMailIDList);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(new GetMailAttachmentMessage(m_eErrCode));

    }

    public PtcG2CAck_GetMailAttachment()
        : base(PROTOCOL_TYPE)
    {
        m_oMailIDList = new System.Collections.Generic.List<uint>();

        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override string GetName()
    {
        return "PtcG2CAck_GetMailAttachment";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_oMailIDList.Clear();

        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_GetMailAttachment();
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
    /// The list goes before the code on the wire, and UnMarshal must read them in the same order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_oMailIDList);

        o.Marshal(m_eErrCode);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(m_oMailIDList);

        o.UnMarshal(ref m_eErrCode);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal(@"PtcG2CAck_GetMailAttachment{");
        o.Marshal(@"m_oMailIDList = ");
        o.Marshal(this.m_oMailIDList);
        o.Marshal(@", m_eErrCode = ");
        o.Marshal(this.m_eErrCode.ToString());

        o.Marshal(@"}");
        return sb;
    }

}
