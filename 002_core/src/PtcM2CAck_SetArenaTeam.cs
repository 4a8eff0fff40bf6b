/*
 * Receives the arena team as a list of uint values. Process stores the list through
 * ArenaMgr.UpdateArenaTeam and then posts a SetArenaTeamMessage. Both steps go through the
 * singleton core rather than the callback argument. The message is posted only after
 * UpdateArenaTeam has returned.
 */
using System.Collections.Generic;

using OBBENOR;

using GameCore;

[Protocol]
public class PtcM2CAck_SetArenaTeam : CProtocol
{
    // Fields
    public const uint PROTOCOL_TYPE = 350;

    /// <summary>
    /// Allocated once; Clear empties it and UnMarshal fills this same list. Process passes the
    /// instance itself, and an empty list is forwarded like any other.
    /// </summary>
    public List<uint> m_oArenaTeam;

    // Method
    public PtcM2CAck_SetArenaTeam() : base(350)
    {
        this.m_oArenaTeam = new List<uint>();
        return;
    }

    public override void Clear()
    {
        this.m_oArenaTeam.Clear();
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
        return new PtcM2CAck_SetArenaTeam();
    }

    public override string GetName()
    {
        return "PtcM2CAck_SetArenaTeam";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.Marshal(this.m_oArenaTeam);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = ((CStringBuilder)sb);
        builder.Marshal("PtcM2CAck_SetArenaTeam{");
        builder.Marshal("m_oArenaTeam = ");
        builder.Marshal(this.m_oArenaTeam);
        builder.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CSingletonCore.Instance().Core.GetAccount().ArenaMgr.UpdateArenaTeam(this.m_oArenaTeam);

        // Built with no constructor arguments, so the message carries no team data of its own.
        SetArenaTeamMessage message = new SetArenaTeamMessage();
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(message);
        return;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.UnMarshal(this.m_oArenaTeam);
        return os;
    }
}
