/// <summary>
/// 更新体力周卡
///
/// Server->Client
///
/// struct PtcG2CReq_UpdateTiliWeekCardEndTime
/// {
/// 	uint32 m_dwTiliWeekCardEndTime; //体力周卡截至时间
/// }
/// </summary>
using GameCore;

/// <summary>
/// Server-to-client packet carrying the new end time of the Tili week card as one unsigned 32-bit
/// value.
/// </summary>
public class PtcG2CReq_UpdateTiliWeekCardEndTime : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 1450;

    public uint m_dwTiliWeekCardEndTime;

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // The value is written into the account's charge info before the notice refresh is called,
        // so anything that refresh reads from there already sees the new end time.
        pCore.Account.m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwTiliWeekCardEndTime = m_dwTiliWeekCardEndTime;

        pCore.NoticeProcessor.UpdateTiliWeekCard();
    }

    public PtcG2CReq_UpdateTiliWeekCardEndTime() : base(PROTOCOL_TYPE)
    {
        // Clear resets the field to the same zero the constructor sets, so a cleared instance
        // matches a new one.
        m_dwTiliWeekCardEndTime = 0;
    }

    public override string GetName()
    {
        return "PtcG2CReq_UpdateTiliWeekCardEndTime";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwTiliWeekCardEndTime = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CReq_UpdateTiliWeekCardEndTime();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData pkt = CreateData();

        os.Marshal(this);
        os.UnMarshal(pkt);

        return pkt;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        // This is the only field on the wire, and Marshal and UnMarshal each handle it as a single
        // uint.
        ostream.Marshal(m_dwTiliWeekCardEndTime);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        ostream.UnMarshal(ref this.m_dwTiliWeekCardEndTime);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder strBuild = (CStringBuilder)sb;

        // For a fresh packet the output is
        // PtcG2CReq_UpdateTiliWeekCardEndTime{m_dwTiliWeekCardEndTime = 0}.
        strBuild.Marshal("PtcG2CReq_UpdateTiliWeekCardEndTime{");

        strBuild.Marshal("m_dwTiliWeekCardEndTime = ");
        strBuild.Marshal(m_dwTiliWeekCardEndTime);

        strBuild.Marshal("}");

        return sb;
    }
}
