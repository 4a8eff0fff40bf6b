/// <summary>
/// Pairs a uint weapon ID with a ushort star value as plain OBBENOR.CData with no protocol type.
/// Marshal writes the ID before the star, and UnMarshal reads them in that same order, so the two
/// fields of different types stay aligned.
/// </summary>
public class SimpleWeaponInfo : OBBENOR.CData {
    public uint m_dwWeaponID;
    public ushort m_wWeaponStar;
    public SimpleWeaponInfo() {
        m_dwWeaponID = 0;
        m_wWeaponStar = 0;
    }
    public override void Clear() {
        m_dwWeaponID = 0;
        m_wWeaponStar = 0;
    }
    public override OBBENOR.CData CreateData() { return new SimpleWeaponInfo(); }
    public override OBBENOR.CData Clone() {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData rhs = CreateData();
        os.Marshal(this);
        os.UnMarshal(rhs);
        return rhs;
    }
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_dwWeaponID);
        _os_.Marshal(m_wWeaponStar);
        return os;
    }
    /// <summary>
    /// Reading the ushort before the uint would not match what Marshal wrote, so the order here
    /// must track Marshal exactly.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwWeaponID);
        _os_.UnMarshal(ref m_wWeaponStar);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        // Weapon 1001 at 3 stars renders as SimpleWeaponInfo{m_dwWeaponID = 1001, m_wWeaponStar =
        // 3}.
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("SimpleWeaponInfo{");
        _sb_.Marshal("m_dwWeaponID = ");
        _sb_.Marshal(m_dwWeaponID);
        _sb_.Marshal(", m_wWeaponStar = ");
        _sb_.Marshal(m_wWeaponStar);
        _sb_.Marshal("}");

        return sb;
    }
};
