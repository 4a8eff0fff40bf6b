/// <summary>
/// Holds m_dwHeroID and m_dwWeaponID as an OBBENOR.CProtocol message of type 1002, and both are
/// zero after construction or Clear. Marshal writes the hero field before the weapon field, and
/// UnMarshal reads them in that same order. Clone relies on this order when it round-trips an
/// instance through a new COctetsStream.
/// </summary>
public class PtcC2GReq_EquipWeapon : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 1002;
    public uint m_dwHeroID;
    public uint m_dwWeaponID;
    public PtcC2GReq_EquipWeapon()
        : base(PROTOCOL_TYPE) {
        m_dwHeroID = 0;
        m_dwWeaponID = 0;
    }
    public override string GetName() { return "PtcC2GReq_EquipWeapon"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear() {
        m_dwHeroID = 0;
        m_dwWeaponID = 0;
    }
    
    public override bool IsCanCache() { return true; }
    public override OBBENOR.CData CreateData() { return new PtcC2GReq_EquipWeapon(); }
    public override OBBENOR.CData Clone() {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData rhs = CreateData();
        os.Marshal(this);
        os.UnMarshal(rhs);
        return rhs;
    }
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_dwHeroID);
        _os_.Marshal(m_dwWeaponID);
        return os;
    }
    /// <summary>
    /// Must read the fields in exactly the order Marshal wrote them. Swapping these two lines would
    /// put the weapon value into m_dwHeroID and the hero value into m_dwWeaponID.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwHeroID);
        _os_.UnMarshal(ref m_dwWeaponID);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        // For hero 7 and weapon 12 the appended pieces form PtcC2GReq_EquipWeapon{m_dwHeroID = 7,
        // m_dwWeaponID = 12}.
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("PtcC2GReq_EquipWeapon{");
        _sb_.Marshal("m_dwHeroID = ");
        _sb_.Marshal(m_dwHeroID);
        _sb_.Marshal(", m_dwWeaponID = ");
        _sb_.Marshal(m_dwWeaponID);
        _sb_.Marshal("}");

        return sb;
    }
};
