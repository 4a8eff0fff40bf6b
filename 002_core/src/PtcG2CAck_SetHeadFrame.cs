/*
 * Reports the result of setting a head frame: the frame ID and a result code. Marshal puts the
 * frame ID on the wire first and the result second, and UnMarshal reads them in that order. Clone
 * uses this pair to produce an independent copy through a scratch stream. This class overrides
 * IsCanCache to return true.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
///     <see cref="CParseProtocol::CreateProtocol" />
///     Version:            0.0.3.1
///     设置头像框
/// </summary>
public class PtcG2CAck_SetHeadFrame : CProtocol
{
    public const uint PROTOCOL_TYPE = 979;

    public uint m_dwFrameID;

    public ECliRetCode m_eResult;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pGameCore = (CCore)pNetworkCallBack;
    }

    public PtcG2CAck_SetHeadFrame()
        : base(PROTOCOL_TYPE)
    {
        // Clear sets the defaults, frame 0 and ECRC_SUCCESS, so a new message reads as a success
        // until decoded data replaces it.
        Clear();
    }

    public override string GetName()
    {
        return "PtcG2CAck_SetHeadFrame";
    }

    public override void Clear()
    {
        m_dwFrameID = 0;
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_SetHeadFrame();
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
        _os_.Marshal(m_dwFrameID);
        _os_.Marshal(m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.UnMarshal(ref m_dwFrameID);
        _os_.UnMarshal(ref m_eResult);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        // For frame 12 with success, the text is PtcG2CAck_SetHeadFrame{m_dwFrameID = 12,
        // m_eResult = ECRC_SUCCESS}, with the enum shown by its name.
        _sb_.Marshal("PtcG2CAck_SetHeadFrame{");
        _sb_.Marshal("m_dwFrameID = ");
        _sb_.Marshal(m_dwFrameID);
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
