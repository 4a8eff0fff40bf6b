/*
 * Carries the server's answer to opening a festival item: an error code, the item ID and the
 * battle drop contents. Marshal writes the three fields in the order error code, item ID, drop
 * info, and UnMarshal reads them back in that same order. Clone relies on that match: it
 * serializes this message into a scratch stream and decodes it into a fresh instance from
 * CreateData.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
///     <see cref="CParseProtocol::CreateProtocol" />
///     Version:            0.0.3.1
///     创建开福袋的结果(容错机制)
/// </summary>
public class PtcG2CAck_OpenFestivalItem : CProtocol
{
    public const uint PROTOCOL_TYPE = 670;

    public ECliRetCode m_eErrCode;
    public uint m_dwItemID;
    public BattleDropInfo m_oBattleDropInfo;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pGameCore = (CCore)pNetworkCallBack;
    }

    public PtcG2CAck_OpenFestivalItem()
        : base(PROTOCOL_TYPE)
    {
        // The drop info must exist before Clear runs, because Clear calls Clear on it rather than
        // assigning a new object.
        m_oBattleDropInfo = new BattleDropInfo();
        Clear();
    }

    public override string GetName()
    {
        return "PtcG2CAck_OpenFestivalItem";
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwItemID = 0;
        m_oBattleDropInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_OpenFestivalItem();
    }

    public override CData Clone()
    {
        COctetsStream copyOs = new COctetsStream();

        CData clone = CreateData();

        copyOs.Marshal(this);

        // Decoding the same stream into the new object copies every field, and this object is left
        // unchanged.
        copyOs.UnMarshal(clone);

        return clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        _os_.Marshal(m_eErrCode);
        _os_.Marshal(m_dwItemID);
        _os_.Marshal(m_oBattleDropInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream) os;
        // The read order mirrors Marshal exactly; swapping two reads would place the decoded
        // values in the wrong fields.
        _os_.UnMarshal(ref m_eErrCode);
        _os_.UnMarshal(ref m_dwItemID);
        _os_.UnMarshal(m_oBattleDropInfo);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _sb_ = (CStringBuilder) sb;
        _sb_.Marshal("PtcG2CAck_OpenFestivalItem{");
        _sb_.Marshal("m_eErrCode = ");
        _sb_.Marshal(m_eErrCode.ToString());
        _sb_.Marshal(", m_dwItemID = ");
        _sb_.Marshal(m_dwItemID);
        _sb_.Marshal(", m_oBattleDropInfo = ");
        _sb_.Marshal(m_oBattleDropInfo);
        _sb_.Marshal("}");
        return sb;
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }
}
