/*
 * Delivers the account's DianJin information and applies it when handled. Process casts the
 * callback to the core and passes the decoded AccountDianJinInfo to the DianJin processor's
 * UpdateDianJinState. The info object is allocated in the constructor and filled in place by
 * UnMarshal. Clone copies it through a scratch stream.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
///     <see cref="CParseProtocol::CreateProtocol" />
///     Version:            0.0.3.1
///     通知
/// </summary>
public class PtcG2CNtf_AccountDianJinInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 407;

    public AccountDianJinInfo m_oAccountDianJinInfo;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pGameCore = (CCore)pNetworkCallBack;
        // The processor receives this message's own field, so it sees whatever values UnMarshal
        // read into it.
        pGameCore.DianJinProcessor.UpdateDianJinState(m_oAccountDianJinInfo);
    }

    public PtcG2CNtf_AccountDianJinInfo()
        : base(PROTOCOL_TYPE)
    {
        // The object is allocated once here; Clear and UnMarshal both work on this instance and
        // never replace the field.
        m_oAccountDianJinInfo = new AccountDianJinInfo();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_AccountDianJinInfo";
    }

    public override void Clear()
    {
        m_oAccountDianJinInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_AccountDianJinInfo();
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
        _os_.Marshal(m_oAccountDianJinInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(m_oAccountDianJinInfo);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcG2CNtf_AccountDianJinInfo{");
        _sb_.Marshal("m_oAccountDianJinInfo = ");
        _sb_.Marshal(m_oAccountDianJinInfo);
        _sb_.Marshal("}");
        return sb;
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }
}
