/*
 * Receives one ArenaDBData record, stores it through ArenaMgr.UpdateArenaDBData, then posts an
 * UpdateArenaBattleInfoMessage. Unlike the match info and team handlers, it reaches the core by
 * casting pNetworkCallBack to CCore and uses that core's dispatcher. The single record is the
 * whole payload.
 */
using OBBENOR;

using GameCore;

[Protocol]
public class PtcM2CNtf_UpdateArenaRankInfo : CProtocol
{
    // Fields
    public const uint PROTOCOL_TYPE = 348;

    /// <summary>
    /// Allocated once and reused: Clear resets it in place and UnMarshal reads into it, so Process
    /// hands on the same instance each time.
    /// </summary>
    public ArenaDBData m_oArenaData;

    // Method
    public PtcM2CNtf_UpdateArenaRankInfo() : base(348)
    {
        this.m_oArenaData = new ArenaDBData();
        return;
    }

    public override void Clear()
    {
        this.m_oArenaData.Clear();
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
        return new PtcM2CNtf_UpdateArenaRankInfo();
    }

    public override string GetName()
    {
        return "PtcM2CNtf_UpdateArenaRankInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.Marshal(this.m_oArenaData);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = ((CStringBuilder)sb);
        builder.Marshal("PtcM2CNtf_UpdateArenaRankInfo{");
        builder.Marshal("m_oArenaData = ");
        builder.Marshal(this.m_oArenaData);
        builder.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = ((CCore)pNetworkCallBack);
        // The cast throws InvalidCastException if the callback is not a CCore. The update
        // completes before the message below is posted.
        core.GetAccount().ArenaMgr.UpdateArenaDBData(this.m_oArenaData);

        UpdateArenaBattleInfoMessage message = new UpdateArenaBattleInfoMessage();
        core.MessageDispatcher.PostMessage(message);
        return;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        // Reads into the existing object, which is why the constructor has to allocate it first.
        stream.UnMarshal(this.m_oArenaData);
        return os;
    }
}
