/*
 * Carries the battle drops for one map and forwards them to the core's battle drop bag. UnMarshal
 * reads the map id and then the BattleDropInfo, matching Marshal's order. Process then passes both
 * to UpdateBattleDropBag on the CCore that arrives as the network callback.
 */
using OBBENOR;

using GameCore;

[Protocol]
public class PtcG2CNtf_BattleDrops : CProtocol
{
    // Fields
    public const uint PROTOCOL_TYPE = 188;

    /// <summary>
    /// Zero after construction or Clear; because it is a ushort, map ids on the wire are limited to
    /// 0 through 65535.
    /// </summary>
    public ushort m_wMapID;
    /// <summary>
    /// Allocated once; Clear empties it in place and UnMarshal fills it in place, so the same
    /// instance lives for the whole life of this protocol object.
    /// </summary>
    public BattleDropInfo m_oDrops;

    // Method
    public PtcG2CNtf_BattleDrops() : base(188)
    {
        this.m_wMapID = 0;
        this.m_oDrops = new BattleDropInfo();
        return;
    }

    public override void Clear()
    {
        this.m_wMapID = 0;
        this.m_oDrops.Clear();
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
        return new PtcG2CNtf_BattleDrops();
    }

    public override string GetName()
    {
        return "PtcG2CNtf_BattleDrops";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.Marshal(this.m_wMapID);
        stream.Marshal(this.m_oDrops);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder builder = ((CStringBuilder)sb);
        builder.Marshal("PtcG2CNtf_BattleDrops{");
        builder.Marshal("m_wMapID = ");
        builder.Marshal(this.m_wMapID);
        builder.Marshal(", m_oDrops = ");
        builder.Marshal(this.m_oDrops);
        builder.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        ((CCore)pNetworkCallBack).UpdateBattleDropBag(this.m_wMapID, this.m_oDrops);
        return;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = ((COctetsStream)os);
        stream.UnMarshal(ref this.m_wMapID);
        stream.UnMarshal(this.m_oDrops);
        return os;
    }
}
