/*
 * Client-side handler for a server reply to a mail deletion. The packet carries a mail ID and a
 * result code, which Marshal and UnMarshal write and read in that same order. On receipt, Process
 * removes the mail from the account's mail bag only when the code is ECRC_SUCCESS. It then posts a
 * DeleteMailMessage in every case, so listeners learn the outcome either way. Clone copies the
 * packet by writing it to a fresh stream and reading it back into a new instance from CreateData.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_DeleteMail : CProtocol
{

    public const uint PROTOCOL_TYPE = 171;
    public uint m_dwMailID ;
    public ECliRetCode m_eErrCode ;



    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // A failed deletion leaves the mail bag unchanged, but the error code still reaches
        // listeners through the message posted below.
        if (m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            CSingletonCore.Instance().Core.GetAccount().MailBag.DeleteMail(m_dwMailID);
        }

        DeleteMailMessage message = new DeleteMailMessage(m_eErrCode);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(message);

    }

    /// <summary>
    /// The constructor of class
    /// </summary>
    public PtcG2CAck_DeleteMail()
        : base(171)
    {
        m_dwMailID = 0;
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    override public string GetName()
    {
        return "PtcG2CAck_DeleteMail";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public void Clear()
    {
        m_dwMailID = 0;
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }


    override public bool IsCanCache()
    {
        return true;
    }

    override public CData CreateData()
    {
        return new PtcG2CAck_DeleteMail();
    }

    override public CData Clone()
    {
        COctetsStream oOctetsStream = new COctetsStream();
        CData oData = CreateData();
        oOctetsStream.Marshal(this);
        oOctetsStream.UnMarshal(oData);

        return oData;
    }

    override public IOctetsStream Marshal(IOctetsStream os)
    {
        // Field order here must match UnMarshal and the peer's layout, or the ID and the code
        // would be read from the wrong bytes.
        COctetsStream oOctects = (COctetsStream)os;
        oOctects.Marshal(m_dwMailID);
        oOctects.Marshal(m_eErrCode);
        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oOctects = (COctetsStream)os;
        oOctects.UnMarshal(ref m_dwMailID);
        oOctects.UnMarshal(ref m_eErrCode);
        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oSb = (CStringBuilder)sb;
        oSb.Marshal("PtcG2CAck_DeleteMail{");
        oSb.Marshal("m_dwMailID = ");
        oSb.Marshal(m_dwMailID);
        oSb.Marshal(", m_eErrCode = ");
        oSb.Marshal(m_eErrCode.ToString());
        oSb.Marshal("}");
        return sb;
    }

};
