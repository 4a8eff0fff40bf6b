/*
 * Carries the tian-ti year and season numbers and, on Process, passes both to the core's
 * TianTiProcessor. The two uint fields travel year first, then season, in both Marshal and
 * UnMarshal.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// The current tian-ti year and season, kept by CTianTiProcessor.
/// </summary>
public class PtcM2CNtf_UpdateTianTiSeason : CProtocol
{
    public const uint PROTOCOL_TYPE = 613;

    public uint m_dwTianTiNian;
    public uint m_dwTianTiSeason;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        ((CCore)pNetworkCallBack).TianTiProcessor.UpdateTianTiSeason(m_dwTianTiNian, m_dwTianTiSeason);
    }

    /// <summary>
    /// Both fields start at 0, matching what Clear sets.
    /// </summary>
    public PtcM2CNtf_UpdateTianTiSeason()
        : base(613u)
    {
        m_dwTianTiNian = 0;
        m_dwTianTiSeason = 0;
    }

    public override string GetName()
    {
        return "PtcM2CNtf_UpdateTianTiSeason";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Zeroes both fields so a reused message starts empty.
    /// </summary>
    public override void Clear()
    {
        m_dwTianTiNian = 0;
        m_dwTianTiSeason = 0;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_UpdateTianTiSeason();
    }

    /// <summary>
    /// Copies through a temporary stream into a fresh message built by CreateData.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        cOctetsStream.Marshal(this);
        cOctetsStream.UnMarshal(cData);
        return cData;
    }

    /// <summary>
    /// Stream layout: the year value, then the season value.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.Marshal(m_dwTianTiNian);
        cOctetsStream.Marshal(m_dwTianTiSeason);
        return os;
    }

    /// <summary>
    /// Must read in the same order Marshal writes, or the two values swap.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(ref m_dwTianTiNian);
        cOctetsStream.UnMarshal(ref m_dwTianTiSeason);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcM2CNtf_UpdateTianTiSeason{");
        cStringBuilder.Marshal("m_dwTianTiNian = ");
        cStringBuilder.Marshal(m_dwTianTiNian);
        cStringBuilder.Marshal(", m_dwTianTiSeason = ");
        cStringBuilder.Marshal(m_dwTianTiSeason);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
