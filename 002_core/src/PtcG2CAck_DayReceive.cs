/*
 * Carries the server's reply with an error code and a one-byte day-receive value, and applies that
 * value to the client account when it arrives. The constructor passes PROTOCOL_TYPE to the base
 * and sets the fields to the same values that Clear later restores. Marshal and UnMarshal move the
 * two fields through a stream in a fixed order, and Clone reuses that pair to copy an instance.
 * Process pushes the value into the account and then refreshes the package notice.
 */
using System.Diagnostics;
using OBBENOR;
public class PtcG2CAck_DayReceive : CProtocol
{
    public const uint PROTOCOL_TYPE = 495u;
    public ECliRetCode m_eErrCode;
    public byte m_btDayReceive;

    public PtcG2CAck_DayReceive() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_btDayReceive = 0;
    }

    public override string GetName() { return "PtcG2CAck_DayReceive"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_btDayReceive = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_DayReceive();
    }

    public override CData Clone()
    {
        // Clone round-trips through a new stream: this instance is marshaled, then read back into
        // a fresh object from CreateData, so the copy holds exactly the fields that Marshal
        // writes.
        COctetsStream oStream = new COctetsStream();
        CData ret = CreateData();

        ((IOctetsStream)oStream).Marshal((CData)this);
        ((IOctetsStream)oStream).UnMarshal(ret);

        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        // The error code goes first and the byte second; UnMarshal must read them in this same
        // order or both fields come back wrong.
        oStream.Marshal(m_eErrCode);
        ((IOctetsStream)oStream).Marshal(m_btDayReceive);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oStream).UnMarshal(ref m_btDayReceive);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        ((IStringBuilder)os).Marshal("PtcG2CAck_DayReceive{");
        ((IStringBuilder)os).Marshal("m_eErrCode = ");
        ((IStringBuilder)os).Marshal(m_eErrCode.ToString());
        ((IStringBuilder)os).Marshal(", m_btDayReceive = ");
        ((IStringBuilder)os).Marshal((int)m_btDayReceive);
        ((IStringBuilder)os).Marshal("}");

        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The cast throws InvalidCastException if the callback object is not a GameCore.CCore.
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // The error code is not checked here, so the value is applied whatever m_eErrCode holds,
        // and the package notice is refreshed after the account update.
        pCore.Account.UpdateDayReceive(m_btDayReceive);
        pCore.NoticeProcessor.UpdatePackageNotice();
    }
}
