/*
 * Carries a hero ID and an EBreakThroughType value as a CData message, streamed in that order and
 * defaulting to BREAK_TROUGH_FRAME.
 */
using OBBENOR;
public class BreakThoughArg : CData {
    public uint m_dwHeroID;
    /// <summary>
    /// The constructor and Clear both set this to BREAK_TROUGH_FRAME, so a new or cleared argument
    /// already names that type.
    /// </summary>
    public EBreakThroughType m_eType;
    public BreakThoughArg() {
        m_dwHeroID = 0;
        m_eType = EBreakThroughType.BREAK_TROUGH_FRAME;
    }
    public override void Clear() {
        m_dwHeroID = 0;
        m_eType = EBreakThroughType.BREAK_TROUGH_FRAME;
    }
    public override CData CreateData() {
        return new BreakThoughArg();
    }
    public override CData Clone() {
        COctetsStream oc = new COctetsStream();
        CData o = CreateData();
        oc.Marshal(this);
        oc.UnMarshal(o);
        return o;
    }
    public override IOctetsStream Marshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.Marshal(m_dwHeroID);
        o.Marshal(m_eType);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.UnMarshal(ref m_dwHeroID);
        o.UnMarshal(ref m_eType);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("BreakThoughArg{");
        o.Marshal("m_dwHeroID = ");
        o.Marshal(m_dwHeroID);
        o.Marshal(", m_eType = ");
        // Enum ToString prints the member name, for example m_eType = BREAK_TROUGH_FRAME, or the
        // number when the value matches no named member.
        o.Marshal(m_eType.ToString());
        o.Marshal("}");
        return sb;
    }
}
