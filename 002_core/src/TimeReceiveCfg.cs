/*
 * Holds seven numeric settings, mixing ushort and uint fields, as a serializable record. The
 * constructor and Clear zero them all, and MarshalString prints them. Marshal and UnMarshal move
 * them through a COctetsStream, and Clone round-trips them through a scratch stream, so the two
 * methods must agree on both the order and the type of each field.
 */
using OBBENOR;

public class TimeReceiveCfg : CData
{
    public ushort m_wTimeID;
    /// <summary>
    /// Stored exactly as given. Nothing here checks that m_wHourBegin is no greater than
    /// m_wHourEnd, or that either value lies in any range.
    /// </summary>
    public ushort m_wHourBegin;
    public ushort m_wHourEnd;
    public uint m_dwTili;							// 额外领取的体力值
    public ushort m_wExtraYuanBaoProb;
    /// <summary>
    /// Nothing here keeps m_dwMinYuanBaoCount at or below m_dwMaxYuanBaoCount. Both values pass
    /// through serialization unchanged.
    /// </summary>
    public uint m_dwMinYuanBaoCount;
    public uint m_dwMaxYuanBaoCount;

    public TimeReceiveCfg()
    {
        m_wTimeID = 0;
        m_wHourBegin = 0;
        m_wHourEnd = 0;
        m_dwTili = 0;
        m_wExtraYuanBaoProb = 0;
        m_dwMinYuanBaoCount = 0;
        m_dwMaxYuanBaoCount = 0;
    }

    public override void Clear()
    {
        m_wTimeID = 0;
        m_wHourBegin = 0;
        m_wHourEnd = 0;
        m_dwTili = 0;
        m_wExtraYuanBaoProb = 0;
        m_dwMinYuanBaoCount = 0;
        m_dwMaxYuanBaoCount = 0;
    }

    public override CData CreateData()
    {
        return new TimeReceiveCfg();
    }

    public override CData Clone()
    {
        CData oKey = CreateData();
        COctetsStream oTmpData = new COctetsStream();
        oTmpData.Marshal(this);
        oTmpData.UnMarshal(oKey);
        return oKey;
    }

    /// <summary>
    /// The write order mixes widths: ushort, ushort, ushort, uint, ushort, uint, uint. UnMarshal's
    /// ref targets must keep both this order and these field types so that each value is read at
    /// the right place.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_wTimeID);
        o.Marshal(m_wHourBegin);
        o.Marshal(m_wHourEnd);
        o.Marshal(m_dwTili);
        o.Marshal(m_wExtraYuanBaoProb);
        o.Marshal(m_dwMinYuanBaoCount);
        o.Marshal(m_dwMaxYuanBaoCount);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_wTimeID);
        o.UnMarshal(ref m_wHourBegin);
        o.UnMarshal(ref m_wHourEnd);
        o.UnMarshal(ref m_dwTili);
        o.UnMarshal(ref m_wExtraYuanBaoProb);
        o.UnMarshal(ref m_dwMinYuanBaoCount);
        o.UnMarshal(ref m_dwMaxYuanBaoCount);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("TimeReceiveCfg{");
        o.Marshal("m_wTimeID = ");
        o.Marshal(m_wTimeID);
        o.Marshal(", m_wHourBegin = ");
        o.Marshal(m_wHourBegin);
        o.Marshal(", m_wHourEnd = ");
        o.Marshal(m_wHourEnd);
        o.Marshal(", m_dwTili = ");
        o.Marshal(m_dwTili);
        o.Marshal(", m_wExtraYuanBaoProb = ");
        o.Marshal(m_wExtraYuanBaoProb);
        o.Marshal(", m_dwMinYuanBaoCount = ");
        o.Marshal(m_dwMinYuanBaoCount);
        o.Marshal(", m_dwMaxYuanBaoCount = ");
        o.Marshal(m_dwMaxYuanBaoCount);
        o.Marshal("}");
        return sb;
    }
}
