/// <summary>
/// 战场转播
/// Server->Client :
///
/// struct PtcG2CNtf_WatchingChampionInfo
/// {
/// 	WatchingSimpleInfo m_oInfo; //战场简易信息
/// 	ushort m_wRedScore; //红方积分
/// 	ushort m_wBlueScore; //蓝方积分
/// }
/// </summary>
using GameCore;

/// <summary>
/// Server-to-client packet holding a battlefield summary plus the red and blue scores; its
/// PROTOCOL_TYPE goes to the base class through the constructor.
/// </summary>
public class PtcG2CNtf_WatchingChampionInfo : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 1391;

    public WatchingSimpleInfo m_oInfo;
    public ushort m_wRedScore;
    public ushort m_wBlueScore;

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // Process hands on only m_oInfo, storing it as the scene's watching-champion m_pInfo; the
        // two scores stay in this packet.
        pCore.m_poScene.m_WatchingChampion.m_pInfo = m_oInfo;
    }

    public PtcG2CNtf_WatchingChampionInfo() : base(PROTOCOL_TYPE)
    {
        // The summary is created up front because UnMarshal and Clear both call into it directly,
        // with no null check.
        m_oInfo = new WatchingSimpleInfo();
        m_wRedScore = 0;
        m_wBlueScore = 0;
    }

    public override string GetName()
    {
        return "PtcG2CNtf_WatchingChampionInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_oInfo.Clear();
        m_wRedScore = 0;
        m_wBlueScore = 0;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CNtf_WatchingChampionInfo();
    }

    public override OBBENOR.CData Clone()
    {
        // Clone copies through the wire format: this packet is marshaled into a fresh stream and
        // then unmarshaled into a new instance from CreateData, so a field left out of Marshal or
        // UnMarshal would not be copied.
        COctetsStream os = new COctetsStream();
        OBBENOR.CData pkt = CreateData();

        os.Marshal(this);
        os.UnMarshal(pkt);

        return pkt;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        // The order must match UnMarshal and the server struct: summary first, then the red score,
        // then the blue score, each score a 16-bit unsigned value.
        ostream.Marshal(m_oInfo);
        ostream.Marshal(m_wRedScore);
        ostream.Marshal(m_wBlueScore);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream ostream = (COctetsStream)os;

        ostream.UnMarshal(m_oInfo);
        ostream.UnMarshal(ref this.m_wRedScore);
        ostream.UnMarshal(ref this.m_wBlueScore);

        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder strBuild = (CStringBuilder)sb;

        // Builds a readable dump such as PtcG2CNtf_WatchingChampionInfo{m_oInfo = ..., m_wRedScore
        // = 3, m_wBlueScore = 1}.
        strBuild.Marshal("PtcG2CNtf_WatchingChampionInfo{");

        strBuild.Marshal("m_oInfo = ");
        strBuild.Marshal(m_oInfo);
        strBuild.Marshal(", m_wRedScore = ");
        strBuild.Marshal(m_wRedScore);
        strBuild.Marshal(", m_wBlueScore = ");
        strBuild.Marshal(m_wBlueScore);

        strBuild.Marshal("}");

        return sb;
    }
}
