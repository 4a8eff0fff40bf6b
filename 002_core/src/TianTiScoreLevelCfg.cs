/*
 * Describes one level entry: a minimum-score field, name, type and icon IDs, a description string,
 * three drop IDs and two signed damage values. Marshal and UnMarshal move the ten fields through a
 * COctetsStream in declaration order. Clone copies an instance by writing it to a fresh stream and
 * reading it into a new object from CreateData. MarshalString prints the same fields in the same
 * order inside TianTiScoreLevelCfg{...}.
 */
using OBBENOR;

public class TianTiScoreLevelCfg : CData
{
    public uint m_dwMinScore;
    /// <summary>
    /// Stored as a uint like the other ID fields, not as text; m_strLevelDesc is the only string in
    /// this record.
    /// </summary>
    public uint m_dwLevelName;
    public uint m_dwLevelType;
    public string m_strLevelDesc;
    public uint m_dwIconID;
    public uint m_dwLevelUpRewardDropID;
    public uint m_dwWinRewardDropID;
    public uint m_dwFailRewardDropID;
    /// <summary>
    /// Both damage fields are signed int, unlike the uint fields above, so they can hold negative
    /// values such as -10.
    /// </summary>
    public int m_nDamageResist;
    public int m_nDamageStrike;


    public TianTiScoreLevelCfg()
    {
        m_dwMinScore = 0;
        m_dwLevelName = 0;
        m_dwLevelType = 0;
        m_strLevelDesc = "";
        m_dwIconID = 0;
        m_dwLevelUpRewardDropID = 0;
        m_dwWinRewardDropID = 0;
        m_dwFailRewardDropID = 0;
        m_nDamageResist = 0;
        m_nDamageStrike = 0;
    }


    /// <summary>
    /// Sets the same defaults as the constructor, so an instance can be reused and reads like a new
    /// one.
    /// </summary>
    public override void Clear()
    {
        m_dwMinScore = 0;
        m_dwLevelName = 0;
        m_dwLevelType = 0;
        m_strLevelDesc = "";
        m_dwIconID = 0;
        m_dwLevelUpRewardDropID = 0;
        m_dwWinRewardDropID = 0;
        m_dwFailRewardDropID = 0;
        m_nDamageResist = 0;
        m_nDamageStrike = 0;
    }


    public override CData CreateData()
    {
        return new TianTiScoreLevelCfg();
    }


    /// <summary>
    /// Copies through serialization, so every field that Marshal writes and UnMarshal reads is
    /// carried over to the new object.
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
        // os must be a COctetsStream; the cast throws for any other IOctetsStream.
        COctetsStream oc = (COctetsStream)os;
        oc.Marshal(m_dwMinScore);
        oc.Marshal(m_dwLevelName);
        oc.Marshal(m_dwLevelType);
        oc.Marshal(m_strLevelDesc);
        oc.Marshal(m_dwIconID);
        oc.Marshal(m_dwLevelUpRewardDropID);
        oc.Marshal(m_dwWinRewardDropID);
        oc.Marshal(m_dwFailRewardDropID);
        // The two signed fields go last on the wire, so UnMarshal must read them last as well.
        oc.Marshal(m_nDamageResist);
        oc.Marshal(m_nDamageStrike);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oc = (COctetsStream)os;
        // Mirrors Marshal field for field. Adding a field in one method only would leave every
        // later value, such as the three drop IDs, read from the wrong position.
        oc.UnMarshal(ref m_dwMinScore);
        oc.UnMarshal(ref m_dwLevelName);
        oc.UnMarshal(ref m_dwLevelType);
        oc.UnMarshal(ref m_strLevelDesc);
        oc.UnMarshal(ref m_dwIconID);
        oc.UnMarshal(ref m_dwLevelUpRewardDropID);
        oc.UnMarshal(ref m_dwWinRewardDropID);
        oc.UnMarshal(ref m_dwFailRewardDropID);
        oc.UnMarshal(ref m_nDamageResist);
        oc.UnMarshal(ref m_nDamageStrike);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("TianTiScoreLevelCfg{");
        osb.Marshal("m_dwMinScore = ");
        osb.Marshal(m_dwMinScore);
        osb.Marshal(", m_dwLevelName = ");
        osb.Marshal(m_dwLevelName);
        osb.Marshal(", m_dwLevelType = ");
        osb.Marshal(m_dwLevelType);
        osb.Marshal(", m_strLevelDesc = ");
        osb.Marshal(m_strLevelDesc);
        osb.Marshal(", m_dwIconID = ");
        osb.Marshal(m_dwIconID);
        osb.Marshal(", m_dwLevelUpRewardDropID = ");
        osb.Marshal(m_dwLevelUpRewardDropID);
        osb.Marshal(", m_dwWinRewardDropID = ");
        osb.Marshal(m_dwWinRewardDropID);
        osb.Marshal(", m_dwFailRewardDropID = ");
        osb.Marshal(m_dwFailRewardDropID);
        osb.Marshal(", m_nDamageResist = ");
        osb.Marshal(m_nDamageResist);
        osb.Marshal(", m_nDamageStrike = ");
        osb.Marshal(m_nDamageStrike);
        osb.Marshal("}");
        return sb;
    }
}
