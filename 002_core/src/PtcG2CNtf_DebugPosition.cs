/*
 * Decodes one PositionInfo sent by the server as a debug position notice. Process returns early
 * when the core has no account or the account has no current hero. Otherwise it runs both the
 * received position and the current hero's coordinate through CGeometry2D.FloatV3ToPoint2.
 */
using OBBENOR;

using GameCore;

[Protocol]
public class PtcG2CNtf_DebugPosition : CProtocol
{
    // Fields
    public const uint PROTOCOL_TYPE = 555;

    /// <summary>
    /// Allocated in the constructor and reused by Clear and UnMarshal, so Process can reach
    /// m_oPositionInfo.m_oPos without a null check on the container.
    /// </summary>
    public PositionInfo m_oPositionInfo;

    // Method
    public PtcG2CNtf_DebugPosition() : base(555)
    {
        this.m_oPositionInfo = new PositionInfo();
        return;
    }

    public override void Clear()
    {
        this.m_oPositionInfo.Clear();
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
        return new PtcG2CNtf_DebugPosition();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_DebugPosition";
    }

    public override ushort GetProfileLevel()
    {
        // Returns 3, the same fixed level as the afraid notice, where the arena packets in this
        // group return 0.
        return 3;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.Marshal(this.m_oPositionInfo);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = ((CStringBuilder)sb);
        builder.Marshal("PtcG2CNtf_DebugPosition{");
        builder.Marshal("m_oPositionInfo = ");
        builder.Marshal(this.m_oPositionInfo);
        builder.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = ((CCore)pNetworkCallBack);
        // Both checks are needed. Account is dereferenced to reach CurHero, and CurHero to reach
        // Position, so either one being null would throw NullReferenceException.
        if (core.Account == null || core.Account.CurHero == null)
        {
            return;
        }

        CGeometry2D.FloatV3ToPoint2(this.m_oPositionInfo.m_oPos);
        CGeometry2D.FloatV3ToPoint2(core.Account.CurHero.Position.Coordinate);
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.UnMarshal(this.m_oPositionInfo);
        return os;
    }
}
