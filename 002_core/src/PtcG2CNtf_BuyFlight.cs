/*
 * Notifies the client of a BuyFlight result that carries two 64-bit IDs, m_qwSupporter and
 * m_qwBeSupporter, plus a result code. Marshal writes them in that order and UnMarshal reads them
 * in that order, so both IDs come before the result on the wire. Clone produces an independent
 * copy by serializing into a scratch stream and decoding into a CreateData instance. IsCanCache
 * returns true.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
///     <see cref="CParseProtocol::CreateProtocol" />
///     Version:            0.0.3.1
///     相助结果通知
/// </summary>
public class PtcG2CNtf_BuyFlight : CProtocol
{
    public const uint PROTOCOL_TYPE = 1383;

    public ulong m_qwSupporter;

    public ulong m_qwBeSupporter;

    public ECliRetCode m_eResult;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pGameCore = (CCore)pNetworkCallBack;
    }

    public PtcG2CNtf_BuyFlight()
        : base(PROTOCOL_TYPE)
    {
        // Both IDs start at 0 and the result at ECRC_SUCCESS until UnMarshal overwrites them.
        Clear();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_BuyFlight";
    }

    public override void Clear()
    {
        m_qwSupporter = 0;
        m_qwBeSupporter = 0;
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_BuyFlight();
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
        _os_.Marshal(m_qwSupporter);
        _os_.Marshal(m_qwBeSupporter);
        _os_.Marshal(m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        // The two IDs share a type, so swapping these reads would still compile but would silently
        // exchange the two IDs.
        _os_.UnMarshal(ref m_qwSupporter);
        _os_.UnMarshal(ref m_qwBeSupporter);
        _os_.UnMarshal(ref m_eResult);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcG2CNtf_BuyFlight{");
        _sb_.Marshal("m_qwSupporter = ");
        // The IDs appear as plain numbers, for example m_qwSupporter = 1001, m_qwBeSupporter =
        // 2002.
        _sb_.Marshal(m_qwSupporter);
        _sb_.Marshal(", m_qwBeSupporter = ");
        _sb_.Marshal(m_qwBeSupporter);
        _sb_.Marshal(", m_eResult = ");
        _sb_.Marshal(m_eResult.ToString());
        _sb_.Marshal("}");
        return sb;
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }
}
