/// <summary>
/// Carries one uint, m_dwGUID, as plain OBBENOR.CData without a protocol type. The constructor and
/// Clear set it to 0, and Marshal and UnMarshal move just that field. Clone copies an instance by
/// writing it to a new COctetsStream and reading it back.
/// </summary>
public class UnlockGemstoneArg : OBBENOR.CData {
    public uint m_dwGUID;
    public UnlockGemstoneArg() {
        m_dwGUID = 0;
    }
    public override void Clear() {
        m_dwGUID = 0;
    }
    public override OBBENOR.CData CreateData() { return new UnlockGemstoneArg(); }
    public override OBBENOR.CData Clone() {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData rhs = CreateData();
        os.Marshal(this);
        os.UnMarshal(rhs);
        return rhs;
    }
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_dwGUID);
        return os;
    }
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwGUID);
        return os;
    }
    /// <summary>
    /// With GUID 8 the text is UnlockGemstoneArg{m_dwGUID = 8}.
    /// </summary>
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("UnlockGemstoneArg{");
        _sb_.Marshal("m_dwGUID = ");
        _sb_.Marshal(m_dwGUID);
        _sb_.Marshal("}");

        return sb;
    }
};
