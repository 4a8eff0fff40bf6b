/*
 * Receives the matched players as a list of RankInfo entries and hands it to
 * ArenaMgr.UpdateRankInfo. It then posts a GetArenaMatchInfoMessage through the singleton core's
 * dispatcher. The list is the whole payload, marshalled and unmarshalled as one collection. The
 * update runs before the message is posted.
 */
using System.Collections.Generic;

using OBBENOR;

using GameCore;

[Protocol]
public class PtcM2CNtf_GetMatchInfo : CProtocol
{
    // Fields
    public const uint PROTOCOL_TYPE = 301;

    /// <summary>
    /// Never null after construction; Clear empties it in place, and UnMarshal reads into this same
    /// list.
    /// </summary>
    public List<RankInfo> m_oMatchedPlayers;

    // Method
    public PtcM2CNtf_GetMatchInfo() : base(301)
    {
        this.m_oMatchedPlayers = new List<RankInfo>();
        return;
    }

    public override void Clear()
    {
        this.m_oMatchedPlayers.Clear();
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
        return new PtcM2CNtf_GetMatchInfo();
    }

    public override string GetName()
    {
        return "PtcM2CNtf_GetMatchInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.Marshal(this.m_oMatchedPlayers);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = ((CStringBuilder)sb);
        builder.Marshal("PtcM2CNtf_GetMatchInfo{");
        builder.Marshal("m_oMatchedPlayers = ");
        builder.Marshal(this.m_oMatchedPlayers);
        builder.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Reaches the core through CSingletonCore.Instance() instead of casting pNetworkCallBack,
        // as the set team ack does. The list instance itself is what UpdateRankInfo receives.
        CSingletonCore.Instance().Core.GetAccount().ArenaMgr.UpdateRankInfo(this.m_oMatchedPlayers);

        // Built with no constructor arguments; the matched players travel only through
        // UpdateRankInfo.
        GetArenaMatchInfoMessage message = new GetArenaMatchInfoMessage();
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(message);
        return;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.UnMarshal(this.m_oMatchedPlayers);
        return os;
    }
}
