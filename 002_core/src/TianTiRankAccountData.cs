/*
 * Carries one account's ranking record of twelve fields, from a 64-bit account ID through score
 * and game counts, rank, two zone IDs, a name string, and head image, level, VIP and frame values.
 * Marshal and UnMarshal walk the fields in declaration order on a COctetsStream, so that order is
 * the wire layout. Clone writes this instance to a fresh stream and reads it into a new object
 * from CreateData. Clear and the constructor set identical defaults, so a cleared instance matches
 * a new one.
 */
using OBBENOR;

public class TianTiRankAccountData : CData
{
    public ulong m_qwAccountID;
    public uint m_dwTianTiScore;
    public uint m_dwWinGameCount;
    public uint m_dwTotalGameCount;
    public uint m_dwRank;
    public ushort m_wSrcZoneID;
    public ushort m_wBirthZoneID;
    public string m_strAccountName;
    public uint m_dwHeadImageID;
    public ushort m_wLevel;
    public byte m_btVipLevel;
    public uint m_dwHeadFrameID;


    public TianTiRankAccountData()
    {
        m_qwAccountID = 0;
        m_dwTianTiScore = 0;
        m_dwWinGameCount = 0;
        m_dwTotalGameCount = 0;
        m_dwRank = 0;
        m_wSrcZoneID = 0;
        m_wBirthZoneID = 0;
        // Starts as an empty string rather than null, so a new instance has a string to marshal.
        m_strAccountName = "";
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwHeadFrameID = 0;
    }


    /// <summary>
    /// Resets every field to the constructor's defaults, so a reused instance reads the same as a
    /// fresh one.
    /// </summary>
    public override void Clear()
    {
        m_qwAccountID = 0;
        m_dwTianTiScore = 0;
        m_dwWinGameCount = 0;
        m_dwTotalGameCount = 0;
        m_dwRank = 0;
        m_wSrcZoneID = 0;
        m_wBirthZoneID = 0;
        m_strAccountName = "";
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwHeadFrameID = 0;
    }


    public override CData CreateData()
    {
        return new TianTiRankAccountData();
    }


    /// <summary>
    /// The copy has every field equal to this one, for example m_dwRank 3 and the same account
    /// name, but it is a separate object built by CreateData. Later changes to either object don't
    /// reach the other.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oc = new COctetsStream();
        CData other = CreateData();
        oc.Marshal(this);
        oc.UnMarshal(other);
        return other;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // os must be a COctetsStream; the cast throws InvalidCastException for any other
        // IOctetsStream implementation.
        COctetsStream oc = (COctetsStream)os;
        oc.Marshal(m_qwAccountID);
        oc.Marshal(m_dwTianTiScore);
        oc.Marshal(m_dwWinGameCount);
        oc.Marshal(m_dwTotalGameCount);
        oc.Marshal(m_dwRank);
        oc.Marshal(m_wSrcZoneID);
        oc.Marshal(m_wBirthZoneID);
        oc.Marshal(m_strAccountName);
        oc.Marshal(m_dwHeadImageID);
        oc.Marshal(m_wLevel);
        oc.Marshal(m_btVipLevel);
        oc.Marshal(m_dwHeadFrameID);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Reads fields in exactly Marshal's order. Inserting or moving a field in only one of the
        // two methods shifts every later read; for example, swapping m_wSrcZoneID and
        // m_wBirthZoneID in one method would exchange their values on the reading side.
        COctetsStream oc = (COctetsStream)os;
        oc.UnMarshal(ref m_qwAccountID);
        oc.UnMarshal(ref m_dwTianTiScore);
        oc.UnMarshal(ref m_dwWinGameCount);
        oc.UnMarshal(ref m_dwTotalGameCount);
        oc.UnMarshal(ref m_dwRank);
        oc.UnMarshal(ref m_wSrcZoneID);
        oc.UnMarshal(ref m_wBirthZoneID);
        // The string is read into the field by ref, so the field is replaced with whatever string
        // the stream yields.
        oc.UnMarshal(ref m_strAccountName);
        oc.UnMarshal(ref m_dwHeadImageID);
        oc.UnMarshal(ref m_wLevel);
        oc.UnMarshal(ref m_btVipLevel);
        oc.UnMarshal(ref m_dwHeadFrameID);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("TianTiRankAccountData{");
        osb.Marshal("m_qwAccountID = ");
        osb.Marshal(m_qwAccountID);
        osb.Marshal(", m_dwTianTiScore = ");
        osb.Marshal(m_dwTianTiScore);
        osb.Marshal(", m_dwWinGameCount = ");
        osb.Marshal(m_dwWinGameCount);
        osb.Marshal(", m_dwTotalGameCount = ");
        osb.Marshal(m_dwTotalGameCount);
        osb.Marshal(", m_dwRank = ");
        osb.Marshal(m_dwRank);
        osb.Marshal(", m_wSrcZoneID = ");
        osb.Marshal(m_wSrcZoneID);
        osb.Marshal(", m_wBirthZoneID = ");
        osb.Marshal(m_wBirthZoneID);
        osb.Marshal(", m_strAccountName = ");
        osb.Marshal(m_strAccountName);
        osb.Marshal(", m_dwHeadImageID = ");
        osb.Marshal(m_dwHeadImageID);
        osb.Marshal(", m_wLevel = ");
        osb.Marshal(m_wLevel);
        osb.Marshal(", m_btVipLevel = ");
        // The byte is widened to int, so the int overload of Marshal handles it.
        osb.Marshal((int)m_btVipLevel);
        osb.Marshal(", m_dwHeadFrameID = ");
        osb.Marshal(m_dwHeadFrameID);
        osb.Marshal("}");
        return sb;
    }
}
