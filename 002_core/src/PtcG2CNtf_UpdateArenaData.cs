/*
 * Mirrors the server's arena counters into the account's ArenaMainData and then refreshes the
 * arena notice. Four uint fields travel in a fixed order: fight times, last fight time, reset
 * cooldown count, add fight times count. UnMarshal and Clone both depend on that order. Process
 * overwrites all four stored values and only then calls UpdateArenaNotice.
 */
using OBBENOR;

using GameCore;

[Protocol]
public class PtcG2CNtf_UpdateArenaData : CProtocol
{
    // Fields
    public const uint PROTOCOL_TYPE = 305;

    /// <summary>
    /// All four fields are zero after construction and after Clear, so processing a cleared
    /// instance would write zeros into the stored arena data.
    /// </summary>
    public uint m_dwArenaFightTimes;
    /// <summary>
    /// Carried as a plain uint like the counters; this code copies it through without interpreting
    /// it.
    /// </summary>
    public uint m_dwLastFightTime;
    public uint m_dwResetFightCDCount;
    public uint m_dwAddFightTimesCount;

    // Method
    public PtcG2CNtf_UpdateArenaData() : base(305)
    {
        this.m_dwArenaFightTimes = 0;
        this.m_dwLastFightTime = 0;
        this.m_dwResetFightCDCount = 0;
        this.m_dwAddFightTimesCount = 0;
        return;
    }

    public override void Clear()
    {
        this.m_dwArenaFightTimes = 0;
        this.m_dwLastFightTime = 0;
        this.m_dwResetFightCDCount = 0;
        this.m_dwAddFightTimesCount = 0;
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
        return new PtcG2CNtf_UpdateArenaData();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_UpdateArenaData";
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
        COctetsStream stream = ((COctetsStream)os);
        stream.Marshal(this.m_dwArenaFightTimes);
        stream.Marshal(this.m_dwLastFightTime);
        stream.Marshal(this.m_dwResetFightCDCount);
        stream.Marshal(this.m_dwAddFightTimesCount);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = ((CStringBuilder)sb);
        builder.Marshal("PtcG2CNtf_UpdateArenaData{");
        builder.Marshal("m_dwArenaFightTimes = ");
        builder.Marshal(this.m_dwArenaFightTimes);
        builder.Marshal(", m_dwLastFightTime = ");
        builder.Marshal(this.m_dwLastFightTime);
        builder.Marshal(", m_dwResetFightCDCount = ");
        builder.Marshal(this.m_dwResetFightCDCount);
        builder.Marshal(", m_dwAddFightTimesCount = ");
        builder.Marshal(this.m_dwAddFightTimesCount);
        builder.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = ((CCore)pNetworkCallBack);
        // The ArenaMainData reference is fetched once, and the four assignments below write
        // straight into the account's stored object.
        ArenaMainData arenaData = core.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData;
        arenaData.m_dwAddFightTimesCount = this.m_dwAddFightTimesCount;
        arenaData.m_dwArenaFightTimes = this.m_dwArenaFightTimes;
        arenaData.m_dwLastFightTime = this.m_dwLastFightTime;
        arenaData.m_dwResetFightCDCount = this.m_dwResetFightCDCount;
        // Runs after all four assignments, so anything it reads from the arena data already holds
        // this packet's values.
        core.NoticeProcessor.UpdateArenaNotice();
        return;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        // Reads must mirror Marshal exactly; for example, swapping the first two reads would store
        // the last fight time as the fight count.
        stream.UnMarshal(ref this.m_dwArenaFightTimes);
        stream.UnMarshal(ref this.m_dwLastFightTime);
        stream.UnMarshal(ref this.m_dwResetFightCDCount);
        stream.UnMarshal(ref this.m_dwAddFightTimesCount);
        return os;
    }
}
