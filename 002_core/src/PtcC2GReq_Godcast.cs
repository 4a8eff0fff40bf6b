/// <summary>
/// Wraps one uint, m_dwWeaponID, in an OBBENOR.CProtocol message of type 1366 whose IsCanCache
/// returns true. The value starts at 0 and Clear resets it to 0. It is the only thing Marshal
/// writes and UnMarshal reads.
/// </summary>
public class PtcC2GReq_Godcast : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 1366;
    public uint m_dwWeaponID;
    public PtcC2GReq_Godcast()
        : base(PROTOCOL_TYPE) {
        m_dwWeaponID = 0;
    }
    public override string GetName() { return "PtcC2GReq_Godcast"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear() {
        m_dwWeaponID = 0;
    }
    
    public override bool IsCanCache() { return true; }
    public override OBBENOR.CData CreateData() { return new PtcC2GReq_Godcast(); }
    /// <summary>
    /// CreateData supplies a blank instance, and the stream written by Marshal(this) is read
    /// straight back into it. The result is a separate object with the same weapon ID.
    /// </summary>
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
        return os;
    }
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwWeaponID);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("PtcC2GReq_Godcast{");
        _sb_.Marshal("m_dwWeaponID = ");
        _sb_.Marshal(m_dwWeaponID);
        _sb_.Marshal("}");

        return sb;
    }
};
