/*
 * Decodes a SaoDangHuaShanLunJian reply that carries a SaoDangRes, a result code and a times
 * count. On processing, only the times count is copied into the account's arena data. Fields go
 * over the wire in the order SaoDangRes, result, times, and Clone relies on Marshal and UnMarshal
 * keeping that order. MarshalString prints all three fields.
 */
using OBBENOR;

using GameCore;

[Protocol]
public class PtcG2CAck_SaoDangHuaShanLunJian : CProtocol
{
    // Fields
    public const uint PROTOCOL_TYPE = 1203;

    /// <summary>
    /// Created once in the constructor and reused afterwards: Clear and UnMarshal fill the existing
    /// object instead of replacing it, so it is never null after construction.
    /// </summary>
    public SaoDangRes m_oSaoDangRes;
    public ECliRetCode m_eResult;
    public uint m_dwTimes;

    // Method
    public PtcG2CAck_SaoDangHuaShanLunJian() : base(1203)
    {
        // The base type id is written here as the literal 1203, which has to stay equal to
        // PROTOCOL_TYPE.
        this.m_oSaoDangRes = new SaoDangRes();
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
        this.m_dwTimes = 0;
        return;
    }

    public override void Clear()
    {
        this.m_oSaoDangRes.Clear();
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
        this.m_dwTimes = 0;
        return;
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData clone = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(clone);
        return clone;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_SaoDangHuaShanLunJian();
    }

    public override string GetName()
    {
        return "PtcG2CAck_SaoDangHuaShanLunJian";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.Marshal(this.m_oSaoDangRes);
        stream.Marshal(this.m_eResult);
        stream.Marshal(this.m_dwTimes);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = ((CStringBuilder)sb);
        builder.Marshal("PtcG2CAck_SaoDangHuaShanLunJian{");
        builder.Marshal("m_oSaoDangRes = ");
        builder.Marshal(this.m_oSaoDangRes);
        builder.Marshal(", m_eResult = ");
        builder.Marshal(this.m_eResult.ToString());
        builder.Marshal(", m_dwTimes = ");
        builder.Marshal(this.m_dwTimes);
        builder.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = ((CCore)pNetworkCallBack);
        // Overwrites m_dwArenaFightTimes with the server's count without looking at m_eResult; for
        // example, m_dwTimes = 3 sets the stored count to 3. The cast throws InvalidCastException
        // if the callback is not a CCore.
        core.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData.m_dwArenaFightTimes = this.m_dwTimes;
        return;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.UnMarshal(this.m_oSaoDangRes);
        stream.UnMarshal(ref this.m_eResult);
        stream.UnMarshal(ref this.m_dwTimes);
        return os;
    }
}
