/*
 * Carries the 3v3 year and season numbers and, on Process, passes both to the core's
 * PK3V3Processor. Marshal and UnMarshal keep the same order, year first then season; swapping one
 * side alone would swap the two values.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// The current 3v3 year and season, kept by CPK3V3Processor.
/// </summary>
public class PtcM2CNtf_UpdatePK3V3Season : CProtocol
{
    public const uint PROTOCOL_TYPE = 904;

    public uint m_dwPK3V3Nian;
    public uint m_dwPK3V3Season;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        ((CCore)pNetworkCallBack).PK3V3Processor.UpdatePK3V3Season(m_dwPK3V3Nian, m_dwPK3V3Season);
    }

    /// <summary>
    /// Both values start at 0, the same state Clear restores.
    /// </summary>
    public PtcM2CNtf_UpdatePK3V3Season()
        : base(904u)
    {
        m_dwPK3V3Nian = 0;
        m_dwPK3V3Season = 0;
    }

    public override string GetName()
    {
        return "PtcM2CNtf_UpdatePK3V3Season";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Resets both numbers so a pooled message carries nothing from its last use.
    /// </summary>
    public override void Clear()
    {
        m_dwPK3V3Nian = 0;
        m_dwPK3V3Season = 0;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_UpdatePK3V3Season();
    }

    /// <summary>
    /// Copies by marshalling into a temporary stream and reading back into a new message.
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
    /// Stream layout: the year value, then the season value, both uint.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.Marshal(m_dwPK3V3Nian);
        cOctetsStream.Marshal(m_dwPK3V3Season);
        return os;
    }

    /// <summary>
    /// Reads in the order Marshal writes; a mismatch would put the season into the year field.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(ref m_dwPK3V3Nian);
        cOctetsStream.UnMarshal(ref m_dwPK3V3Season);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        cStringBuilder.Marshal("PtcM2CNtf_UpdatePK3V3Season{");
        cStringBuilder.Marshal("m_dwPK3V3Nian = ");
        cStringBuilder.Marshal(m_dwPK3V3Nian);
        cStringBuilder.Marshal(", m_dwPK3V3Season = ");
        cStringBuilder.Marshal(m_dwPK3V3Season);
        cStringBuilder.Marshal("}");
        return sb;
    }
}
