/// <summary>
/// Carries only m_dwHeroID as an OBBENOR.CProtocol message of type 1003, while the equip request of
/// type 1002 carries both a hero and a weapon. The two bodies therefore differ in layout even
/// though they share the hero field. The constructor and Clear set the ID to 0.
/// </summary>
public class PtcC2GReq_UnEquipWeapon : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 1003;
    public uint m_dwHeroID;
    public PtcC2GReq_UnEquipWeapon()
        : base(PROTOCOL_TYPE) {
        m_dwHeroID = 0;
    }
    public override string GetName() { return "PtcC2GReq_UnEquipWeapon"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear() {
        m_dwHeroID = 0;
    }
    
    public override bool IsCanCache() { return true; }
    public override OBBENOR.CData CreateData() { return new PtcC2GReq_UnEquipWeapon(); }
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
        return os;
    }
    /// <summary>
    /// Reads the one field Marshal writes, and the ref argument lets the stream store the value
    /// directly in m_dwHeroID.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwHeroID);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        // For hero 9 the text becomes PtcC2GReq_UnEquipWeapon{m_dwHeroID = 9}.
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("PtcC2GReq_UnEquipWeapon{");
        _sb_.Marshal("m_dwHeroID = ");
        _sb_.Marshal(m_dwHeroID);
        _sb_.Marshal("}");

        return sb;
    }
};
