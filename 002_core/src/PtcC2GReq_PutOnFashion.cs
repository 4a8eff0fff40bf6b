/// <summary>
/// Carries one uint, m_dwFashionID, as an OBBENOR.CProtocol message of type 1006, with the same
/// layout as the take-off request of type 1007. Construction and Clear both leave the ID at 0, and
/// Marshal and UnMarshal move only that field.
/// </summary>
public class PtcC2GReq_PutOnFashion : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 1006;
    public uint m_dwFashionID;
    public PtcC2GReq_PutOnFashion()
        : base(PROTOCOL_TYPE) {
        m_dwFashionID = 0;
    }
    public override string GetName() { return "PtcC2GReq_PutOnFashion"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear() {
        m_dwFashionID = 0;
    }
    
    public override bool IsCanCache() { return true; }
    public override OBBENOR.CData CreateData() { return new PtcC2GReq_PutOnFashion(); }
    /// <summary>
    /// Copies through serialization: Marshal(this) writes the ID into a new stream, and
    /// UnMarshal(rhs) reads it into the blank instance from CreateData.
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
        _os_.Marshal(m_dwFashionID);
        return os;
    }
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwFashionID);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        // For fashion 3 the text is PtcC2GReq_PutOnFashion{m_dwFashionID = 3}.
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("PtcC2GReq_PutOnFashion{");
        _sb_.Marshal("m_dwFashionID = ");
        _sb_.Marshal(m_dwFashionID);
        _sb_.Marshal("}");

        return sb;
    }
};
