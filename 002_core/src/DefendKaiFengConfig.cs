/*
 * Holds one DefendKaiFeng configuration entry: a day-of-week byte, a boss ID, contribution and
 * guild-experience amounts, a special reward drop ID with special experience, and a queue config
 * ID. Marshal and UnMarshal walk the eight fields in the same order, byte first, and that sequence
 * is the whole stream layout. Clone copies through a temporary COctetsStream, and MarshalString
 * renders each field as a labelled pair.
 */
using OBBENOR;

public class DefendKaiFengConfig : CData
{
    public byte m_btDayOfWeek;
    public uint m_dwBossID;
    public uint m_dwGuildContribution;
    public uint m_dwExtraContribution;
    public uint m_dwGuildExp;
    public uint m_dwSpecialRewardDropID;
    public uint m_dwSpecialGuildExp;
    public uint m_dwQueueCfgID;
    /// <summary>
    /// Every field is numeric and starts at zero, and Clear repeats the same assignments. A new
    /// field therefore has to be added to the constructor, Clear, Marshal, UnMarshal and
    /// MarshalString together.
    /// </summary>
    public DefendKaiFengConfig()
    {
        m_btDayOfWeek = 0;
        m_dwBossID = 0;
        m_dwGuildContribution = 0;
        m_dwExtraContribution = 0;
        m_dwGuildExp = 0;
        m_dwSpecialRewardDropID = 0;
        m_dwSpecialGuildExp = 0;
        m_dwQueueCfgID = 0;
    }
    public override void Clear()
    {
        m_btDayOfWeek = 0;
        m_dwBossID = 0;
        m_dwGuildContribution = 0;
        m_dwExtraContribution = 0;
        m_dwGuildExp = 0;
        m_dwSpecialRewardDropID = 0;
        m_dwSpecialGuildExp = 0;
        m_dwQueueCfgID = 0;
    }
    public override CData CreateData(){ return new DefendKaiFengConfig(); }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // The byte goes first, ahead of the seven uint fields, and UnMarshal reads it back through
        // its byte-typed ref overload, so the two must stay aligned.
        os.Marshal(m_btDayOfWeek);
        os.Marshal(m_dwBossID);
        os.Marshal(m_dwGuildContribution);
        os.Marshal(m_dwExtraContribution);
        os.Marshal(m_dwGuildExp);
        os.Marshal(m_dwSpecialRewardDropID);
        os.Marshal(m_dwSpecialGuildExp);
        os.Marshal(m_dwQueueCfgID);
        return os_;
    }
    /// <summary>
    /// Swapping any two reads here, such as the two contribution fields, would silently put each
    /// value in the other's field, because both have the same type.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        os.UnMarshal(ref m_btDayOfWeek);
        os.UnMarshal(ref m_dwBossID);
        os.UnMarshal(ref m_dwGuildContribution);
        os.UnMarshal(ref m_dwExtraContribution);
        os.UnMarshal(ref m_dwGuildExp);
        os.UnMarshal(ref m_dwSpecialRewardDropID);
        os.UnMarshal(ref m_dwSpecialGuildExp);
        os.UnMarshal(ref m_dwQueueCfgID);
        return os_;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("DefendKaiFengConfig{");
        {
            sb.Marshal("m_btDayOfWeek = ");
            // The byte is widened to int before being written as text, so it goes through the
            // integer overload of the string builder.
            sb.Marshal((int)(m_btDayOfWeek));
        }
        {
            sb.Marshal(", m_dwBossID = ");
            sb.Marshal(m_dwBossID);
        }
        {
            sb.Marshal(", m_dwGuildContribution = ");
            sb.Marshal(m_dwGuildContribution);
        }
        {
            sb.Marshal(", m_dwExtraContribution = ");
            sb.Marshal(m_dwExtraContribution);
        }
        {
            sb.Marshal(", m_dwGuildExp = ");
            sb.Marshal(m_dwGuildExp);
        }
        {
            sb.Marshal(", m_dwSpecialRewardDropID = ");
            sb.Marshal(m_dwSpecialRewardDropID);
        }
        {
            sb.Marshal(", m_dwSpecialGuildExp = ");
            sb.Marshal(m_dwSpecialGuildExp);
        }
        {
            sb.Marshal(", m_dwQueueCfgID = ");
            sb.Marshal(m_dwQueueCfgID);
        }
        sb.Marshal("}");
        return sb_;
    }
}
