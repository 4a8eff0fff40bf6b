/// <summary>
/// Sends one uint, m_dwRoleID, as an OBBENOR.CProtocol message of type 1059. It has the same body
/// as the show request of type 1060, and the two differ only in type number and name.
/// </summary>
public class PtcC2GReq_HideWeapon : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 1059;
    public uint m_dwRoleID;
    public PtcC2GReq_HideWeapon()
        : base(PROTOCOL_TYPE) {
        m_dwRoleID = 0;
    }
    public override string GetName() { return "PtcC2GReq_HideWeapon"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear() {
        m_dwRoleID = 0;
    }
    
    public override bool IsCanCache() { return true; }
    public override OBBENOR.CData CreateData() { return new PtcC2GReq_HideWeapon(); }
    public override OBBENOR.CData Clone() {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData rhs = CreateData();
        os.Marshal(this);
        os.UnMarshal(rhs);
        return rhs;
    }
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_dwRoleID);
        return os;
    }
    /// <summary>
    /// Reading through ref stores the value directly in m_dwRoleID. The downcast to COctetsStream
    /// throws InvalidCastException for any other IOctetsStream implementation.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwRoleID);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        // With role 5 the text is PtcC2GReq_HideWeapon{m_dwRoleID = 5}.
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("PtcC2GReq_HideWeapon{");
        _sb_.Marshal("m_dwRoleID = ");
        _sb_.Marshal(m_dwRoleID);
        _sb_.Marshal("}");

        return sb;
    }
};
