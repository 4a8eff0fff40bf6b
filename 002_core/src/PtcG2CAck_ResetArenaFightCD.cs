/*
 * Carries one result code for an arena fight cooldown reset and passes it from the network layer
 * to the message dispatcher. UnMarshal fills m_eErrCode from the stream. Process then wraps that
 * code in a ResetArenaFightCDMessage and posts it on the singleton core's dispatcher instead of
 * writing account state.
 */
using OBBENOR;

using GameCore;

[Protocol]
public class PtcG2CAck_ResetArenaFightCD : CProtocol
{
    // Fields
    public const uint PROTOCOL_TYPE = 307;

    /// <summary>
    /// Set to ECRC_SUCCESS by both the constructor and Clear, so a cleared instance reads as a
    /// success until UnMarshal overwrites it.
    /// </summary>
    public ECliRetCode m_eErrCode;

    // Method
    public PtcG2CAck_ResetArenaFightCD() : base(PROTOCOL_TYPE)
    {
        this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        return;
    }

    public override void Clear()
    {
        this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        return;
    }

    public override CData Clone()
    {
        // Copies by a round trip through a fresh stream: this instance is written out and read
        // back into a new object from CreateData. The copy is therefore only as complete as
        // Marshal and UnMarshal, which must handle the same fields in the same order.
        COctetsStream stream = new COctetsStream();
        CData clone = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(clone);
        return clone;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_ResetArenaFightCD();
    }

    public override string GetName()
    {
        return "PtcG2CAck_ResetArenaFightCD";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast requires a COctetsStream; any other IOctetsStream implementation throws
        // InvalidCastException here.
        COctetsStream stream = ((COctetsStream)os);
        stream.Marshal(this.m_eErrCode);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = ((CStringBuilder)sb);
        builder.Marshal("PtcG2CAck_ResetArenaFightCD{");
        builder.Marshal("m_eErrCode = ");
        builder.Marshal(this.m_eErrCode.ToString());
        builder.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Only the error code travels on and no account data is changed here, unlike the arena
        // data notice, which writes its counters straight into the account.
        ResetArenaFightCDMessage message = new ResetArenaFightCDMessage(this.m_eErrCode);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(message);
        return;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.UnMarshal(ref this.m_eErrCode);
        return os;
    }
}
