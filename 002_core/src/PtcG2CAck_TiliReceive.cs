/*
 * Answers a TiliReceive request with an error code and a YuanBao amount. Marshal writes both
 * fields in that order and UnMarshal reads them in that order. Clone copies the message through
 * that pair. Clear returns the message to a success code with an amount of 0, and IsCanCache
 * returns true.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
///     <see cref="CParseProtocol::CreateProtocol" />
///     Version:            0.0.3.1
///     VIP体力领取
/// </summary>
public class PtcG2CAck_TiliReceive : CProtocol
{
    public const uint PROTOCOL_TYPE = 610;

    public ECliRetCode m_eErrCode;
    public uint m_dwYuanBao;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pGameCore = (CCore)pNetworkCallBack;
    }

    public PtcG2CAck_TiliReceive()
        : base(PROTOCOL_TYPE)
    {
        Clear();
    }

    public override string GetName()
    {
        return "PtcG2CAck_TiliReceive";
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwYuanBao = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_TiliReceive();
    }

    public override CData Clone()
    {
        COctetsStream copyOs = new COctetsStream();

        CData clone = CreateData();

        copyOs.Marshal(this);

        copyOs.UnMarshal(clone);

        return clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.Marshal(m_eErrCode);
        // m_dwYuanBao follows the error code on the wire, so a reader always takes the code first,
        // even when the code reports a failure.
        _os_.Marshal(m_dwYuanBao);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(ref m_eErrCode);
        _os_.UnMarshal(ref m_dwYuanBao);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcG2CAck_TiliReceive{");
        _sb_.Marshal("m_eErrCode = ");
        _sb_.Marshal(m_eErrCode.ToString());
        // With a success code and 30 in m_dwYuanBao, the text ends with ", m_dwYuanBao = 30}".
        _sb_.Marshal(", m_dwYuanBao = ");
        _sb_.Marshal(m_dwYuanBao);
        _sb_.Marshal("}");
        return sb;
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }
}
