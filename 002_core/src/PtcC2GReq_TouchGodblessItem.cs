/// <summary>
/// Wraps one uint, m_dwGUID, in an OBBENOR.CProtocol message of type 1399, and both the constructor
/// and Clear set it to 0. Marshal writes the field and UnMarshal reads it back by ref. Clone chains
/// the two over a fresh COctetsStream to copy an instance.
/// </summary>
public class PtcC2GReq_TouchGodblessItem : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 1399;
    public uint m_dwGUID;
    public PtcC2GReq_TouchGodblessItem()
        : base(PROTOCOL_TYPE) {
        m_dwGUID = 0;
    }
    public override string GetName() { return "PtcC2GReq_TouchGodblessItem"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear() {
        m_dwGUID = 0;
    }
    
    public override bool IsCanCache() { return true; }
    public override OBBENOR.CData CreateData() { return new PtcC2GReq_TouchGodblessItem(); }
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
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        // For GUID 42 the appended pieces read PtcC2GReq_TouchGodblessItem{m_dwGUID = 42}. The
        // cast to CStringBuilder throws InvalidCastException for any other IStringBuilder.
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("PtcC2GReq_TouchGodblessItem{");
        _sb_.Marshal("m_dwGUID = ");
        _sb_.Marshal(m_dwGUID);
        _sb_.Marshal("}");

        return sb;
    }
};
