/*
 * Holds one guild message record (a time, a member name, a target name, three enum kinds and a
 * uint exp value) as a CData that can be written to and read from a COctetsStream. Marshal and
 * UnMarshal walk the seven fields in one fixed order, and that order is the byte layout. Clone
 * depends on this pairing: it writes this object into a fresh stream and reads it back into a new
 * instance. MarshalString renders the same fields as text.
 */
using OBBENOR;



public class GuildMsg : CData
{
    public uint m_dwTime;
    public string m_strMemberName;
    public EGuildMsgType m_eMsgType;
    public EGuildTitleType m_eMemberTitle;
    public EGuildConstructType m_eConstructType;
    public uint m_dwGuildExp;
    public string m_strTargetName;
    /// <summary>
    /// The constructor and Clear set the same defaults, so a cleared instance cannot be told apart
    /// from a new one; strings start as empty, not null.
    /// </summary>
    public GuildMsg()
    {
        m_dwTime = 0;
        m_strMemberName = "";
        m_eMsgType = EGuildMsgType.EGMT_GUILD_ENTER;
        m_eMemberTitle = EGuildTitleType.EGTT_INVALID;
        m_eConstructType = EGuildConstructType.ECCT_NORMAL;
        m_dwGuildExp = 0;
        m_strTargetName = "";
    }

    public override void Clear()
    {
        m_dwTime = 0;
        m_strMemberName = "";
        m_eMsgType = EGuildMsgType.EGMT_GUILD_ENTER;
        m_eMemberTitle = EGuildTitleType.EGTT_INVALID;
        m_eConstructType = EGuildConstructType.ECCT_NORMAL;
        m_dwGuildExp = 0;
        m_strTargetName = "";
    }

    public override CData CreateData()
    {
        return new GuildMsg();
    }

    public override CData Clone()
    {
        // The stream is local to this call, so the copy shares no state with this object. Marshal
        // must come before UnMarshal because UnMarshal reads what Marshal wrote.
        COctetsStream oos = new COctetsStream();
        CData ret = CreateData();
        oos.Marshal(this);
        oos.UnMarshal(ret);
        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(this.m_dwTime);
        oos.Marshal(this.m_strMemberName);
        oos.Marshal(this.m_eMsgType);
        oos.Marshal(this.m_eMemberTitle);
        oos.Marshal(this.m_eConstructType);
        oos.Marshal(this.m_dwGuildExp);
        oos.Marshal(this.m_strTargetName);
        return os;
    }

    /// <summary>
    /// Reads the fields in exactly the order Marshal writes them. Adding, removing or reordering a
    /// field in one method but not the other shifts every later field.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref this.m_dwTime);
        oos.UnMarshal(ref this.m_strMemberName);
        oos.UnMarshal(ref this.m_eMsgType);
        oos.UnMarshal(ref this.m_eMemberTitle);
        oos.UnMarshal(ref this.m_eConstructType);
        oos.UnMarshal(ref this.m_dwGuildExp);
        oos.UnMarshal(ref this.m_strTargetName);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        sb.Marshal("GuildMsg{");
        sb.Marshal("m_dwTime = ");
        sb.Marshal(this.m_dwTime);
        sb.Marshal(", m_strMemberName = ");
        sb.Marshal(this.m_strMemberName);
        sb.Marshal(", m_eMsgType = ");
        // Enums are printed by their ToString name, while the numeric fields go through the
        // builder's own Marshal overloads.
        sb.Marshal(this.m_eMsgType.ToString());
        sb.Marshal(", m_eMemberTitle = ");
        sb.Marshal(this.m_eMemberTitle.ToString());
        sb.Marshal(", m_eConstructType = ");
        sb.Marshal(this.m_eConstructType.ToString());
        sb.Marshal(", m_dwGuildExp = ");
        sb.Marshal(this.m_dwGuildExp);
        sb.Marshal(", m_strTargetName = ");
        sb.Marshal(this.m_strTargetName);
        sb.Marshal("}");
        return sb;
    }
}
