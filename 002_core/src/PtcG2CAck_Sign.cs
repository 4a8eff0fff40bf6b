/*
 * Returns the error code for the Sign request as its only field. The constructor clears it to
 * ECRC_SUCCESS, and Marshal and UnMarshal carry just that code. Clone builds an independent copy
 * by running Marshal into a scratch stream and then UnMarshal into a fresh instance.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
///     <see cref="CParseProtocol::CreateProtocol" />
///     Version:            0.0.3.1
///     签到
/// </summary>
public class PtcG2CAck_Sign : CProtocol
{
    public const uint PROTOCOL_TYPE = 499;

    public ECliRetCode m_eErrCode;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pGameCore = (CCore)pNetworkCallBack;
    }

    public PtcG2CAck_Sign()
        : base(PROTOCOL_TYPE)
    {
        Clear();
    }

    public override string GetName()
    {
        return "PtcG2CAck_Sign";
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_Sign();
    }

    public override CData Clone()
    {
        COctetsStream copyOs = new COctetsStream();

        // CreateData supplies the target, so the copy has the same concrete type as this message.
        CData clone = CreateData();

        copyOs.Marshal(this);

        copyOs.UnMarshal(clone);

        return clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.Marshal(m_eErrCode);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(ref m_eErrCode);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcG2CAck_Sign{");
        _sb_.Marshal("m_eErrCode = ");
        // ToString gives the enum member's name, for example ECRC_SUCCESS, rather than its number.
        _sb_.Marshal(m_eErrCode.ToString());
        _sb_.Marshal("}");
        return sb;
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }
}
