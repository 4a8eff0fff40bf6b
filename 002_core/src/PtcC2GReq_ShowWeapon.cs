/// <summary>
/// Sends one uint, m_dwRoleID, as an OBBENOR.CProtocol message of type 1060. It is the counterpart
/// of the hide request of type 1059 and has an identical body. IsCanCache returns true, and Clear
/// returns the field to the constructor's value of 0.
/// </summary>
public class PtcC2GReq_ShowWeapon : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 1060;
    public uint m_dwRoleID;
    public PtcC2GReq_ShowWeapon()
        : base(PROTOCOL_TYPE) {
        m_dwRoleID = 0;
    }
    public override string GetName() { return "PtcC2GReq_ShowWeapon"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear() {
        m_dwRoleID = 0;
    }
    
    public override bool IsCanCache() { return true; }
    public override OBBENOR.CData CreateData() { return new PtcC2GReq_ShowWeapon(); }
    public override OBBENOR.CData Clone() {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData rhs = CreateData();
        os.Marshal(this);
        os.UnMarshal(rhs);
        return rhs;
    }
    /// <summary>
    /// Writes only m_dwRoleID. UnMarshal must stay its mirror and read the same single field, or
    /// the Clone round trip would not reproduce the instance.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_dwRoleID);
        return os;
    }
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwRoleID);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("PtcC2GReq_ShowWeapon{");
        _sb_.Marshal("m_dwRoleID = ");
        _sb_.Marshal(m_dwRoleID);
        _sb_.Marshal("}");

        return sb;
    }
};
