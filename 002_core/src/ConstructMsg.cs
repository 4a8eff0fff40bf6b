/*
 * Carries one guild construction record: a time value, the member's name and title, the
 * construction type and a guild experience amount. It can be converted to binary or to text. Field
 * order in Marshal and UnMarshal is the stream layout and must stay the same in both. Clone
 * round-trips the object through a new COctetsStream, so the copy holds exactly what those two
 * methods carry.
 */
using OBBENOR;

public class ConstructMsg : CData
{
    public uint m_dwTime;
    public string m_strMemberName;
    public EGuildConstructType m_eConstructType;
    public EGuildTitleType m_eMemberTitle;
    public uint m_dwGuildExp;
    /// <summary>
    /// The enum defaults are ECCT_NORMAL and EGTT_INVALID. Clear must assign the same values so
    /// that a reset object and a fresh one agree.
    /// </summary>
    public ConstructMsg()
    {
        m_dwTime = 0;
        m_strMemberName = "";
        m_eConstructType = EGuildConstructType.ECCT_NORMAL;
        m_eMemberTitle = EGuildTitleType.EGTT_INVALID;
        m_dwGuildExp = 0;
    }
    public override void Clear()
    {
        m_dwTime = 0;
        m_strMemberName = "";
        m_eConstructType = EGuildConstructType.ECCT_NORMAL;
        m_eMemberTitle = EGuildTitleType.EGTT_INVALID;
        m_dwGuildExp = 0;
    }
    public override CData CreateData(){ return new ConstructMsg(); }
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
        os.Marshal(m_dwTime);
        os.Marshal(m_strMemberName);
        os.Marshal(m_eConstructType);
        os.Marshal(m_eMemberTitle);
        os.Marshal(m_dwGuildExp);
        return os_;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // After the name, each enum is read into a uint temporary and cast back. A C# enum cast
        // does not check range, so a number with no named member is stored as it is.
        os.UnMarshal(ref m_dwTime);
        os.UnMarshal(ref m_strMemberName);
        { uint t = (uint)(m_eConstructType); os.UnMarshal(ref t); m_eConstructType = (EGuildConstructType)(t); }
        { uint t = (uint)(m_eMemberTitle); os.UnMarshal(ref t); m_eMemberTitle = (EGuildTitleType)(t); }
        os.UnMarshal(ref m_dwGuildExp);
        return os_;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("ConstructMsg{");
        {
            sb.Marshal("m_dwTime = ");
            sb.Marshal(m_dwTime);
        }
        {
            sb.Marshal(", m_strMemberName = ");
            sb.Marshal(m_strMemberName);
        }
        {
            sb.Marshal(", m_eConstructType = ");
            // ToString writes the member's name; a value with no named member prints as its number
            // instead.
            sb.Marshal(m_eConstructType.ToString());
        }
        {
            sb.Marshal(", m_eMemberTitle = ");
            sb.Marshal(m_eMemberTitle.ToString());
        }
        {
            sb.Marshal(", m_dwGuildExp = ");
            sb.Marshal(m_dwGuildExp);
        }
        sb.Marshal("}");
        return sb_;
    }
}
