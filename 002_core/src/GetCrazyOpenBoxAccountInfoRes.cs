/*
 * Carries a result code, a season ID, a daily ID, a daily open-box count and a set of IDs. Marshal
 * writes these five fields in that fixed order, and UnMarshal must read them in exactly the same
 * order for the bytes to line up. Clone copies through a temporary stream. Clear resets the
 * scalars and empties the set in place, and MarshalString lists every field.
 */
using OBBENOR;

public class GetCrazyOpenBoxAccountInfoRes : CData {
    public ECliRetCode m_eResult; // ECliRetCode
    public uint m_dwSeasonID; // uint32_t
    public uint m_dwDailyID; // uint32_t
    public uint m_dwDailyOpenBoxCount; // uint32_t
    /// <summary>
    /// SortedSet drops duplicate IDs and enumerates in ascending order, so adding an ID twice
    /// leaves a single entry.
    /// </summary>
    public SortedSet<uint> m_oHasGotOpenBoxGlobalRewardSet; // std::set<uint32_t, std::less<uint32_t>>
    public GetCrazyOpenBoxAccountInfoRes() {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwSeasonID = (uint)0;
        m_dwDailyID = (uint)0;
        m_dwDailyOpenBoxCount = (uint)0;
        // The set is created once here; Clear and UnMarshal work on this same instance rather than
        // replacing it.
        m_oHasGotOpenBoxGlobalRewardSet = new SortedSet<uint>();
    }
    
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwSeasonID = (uint)(0);
        m_dwDailyID = (uint)(0);
        m_dwDailyOpenBoxCount = (uint)(0);
        m_oHasGotOpenBoxGlobalRewardSet.Clear();
    }
    
    public override CData CreateData()
    {
        return new GetCrazyOpenBoxAccountInfoRes();
    }
    
    public override CData Clone()
    {
        COctetsStream tmpStream = new COctetsStream();
        CData copy = CreateData();
        ((IOctetsStream)tmpStream).Marshal(this);
        ((IOctetsStream)tmpStream).UnMarshal(copy);
        return copy;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        // Field order on the wire is result, season, daily ID, daily count, then the set; any
        // reordering must be mirrored in UnMarshal.
        octetsStream.Marshal(m_eResult);
        ((IOctetsStream)octetsStream).Marshal(m_dwSeasonID);
        ((IOctetsStream)octetsStream).Marshal(m_dwDailyID);
        ((IOctetsStream)octetsStream).Marshal(m_dwDailyOpenBoxCount);
        // Collections use the concrete COctetsStream overload, not the interface call used for the
        // scalar fields.
        octetsStream.Marshal(m_oHasGotOpenBoxGlobalRewardSet);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        octetsStream.UnMarshal(ref m_eResult);
        ((IOctetsStream)octetsStream).UnMarshal(ref m_dwSeasonID);
        ((IOctetsStream)octetsStream).UnMarshal(ref m_dwDailyID);
        ((IOctetsStream)octetsStream).UnMarshal(ref m_dwDailyOpenBoxCount);
        // Elements are read into the existing set object, which must be non-null; the constructor
        // guarantees this.
        octetsStream.UnMarshal(m_oHasGotOpenBoxGlobalRewardSet);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder stringBuilder = (CStringBuilder)sb;
        ((IStringBuilder)stringBuilder).Marshal("GetCrazyOpenBoxAccountInfoRes{");
        ((IStringBuilder)stringBuilder).Marshal("m_eResult = ");
        ((IStringBuilder)stringBuilder).Marshal(m_eResult.ToString());
        ((IStringBuilder)stringBuilder).Marshal(", m_dwSeasonID = ");
        ((IStringBuilder)stringBuilder).Marshal(m_dwSeasonID);
        ((IStringBuilder)stringBuilder).Marshal(", m_dwDailyID = ");
        ((IStringBuilder)stringBuilder).Marshal(m_dwDailyID);
        ((IStringBuilder)stringBuilder).Marshal(", m_dwDailyOpenBoxCount = ");
        ((IStringBuilder)stringBuilder).Marshal(m_dwDailyOpenBoxCount);
        ((IStringBuilder)stringBuilder).Marshal(", m_oHasGotOpenBoxGlobalRewardSet = ");
        // The set has its own text overload on the concrete CStringBuilder, so it goes through
        // that type rather than through the interface.
        stringBuilder.Marshal(m_oHasGotOpenBoxGlobalRewardSet);
        ((IStringBuilder)stringBuilder).Marshal("}");
        return sb;
    }
    
}
