/// <summary>
/// Carries m_dwFashionID as an OBBENOR.CProtocol message of type 1007. Apart from its type number
/// and name, it matches the put-on request of type 1006 field for field. The constructor and Clear
/// set the ID to 0, and IsCanCache reports true.
/// </summary>
public class PtcC2GReq_TakeOffFashion : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 1007;
    public uint m_dwFashionID;
    public PtcC2GReq_TakeOffFashion()
        : base(PROTOCOL_TYPE) {
        m_dwFashionID = 0;
    }
    public override string GetName() { return "PtcC2GReq_TakeOffFashion"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear() {
        m_dwFashionID = 0;
    }
    
    public override bool IsCanCache() { return true; }
    public override OBBENOR.CData CreateData() { return new PtcC2GReq_TakeOffFashion(); }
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
    /// <summary>
    /// Reading through ref stores the decoded value straight into m_dwFashionID, so the instance is
    /// filled in place. The same stream is then returned for chained reads.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwFashionID);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("PtcC2GReq_TakeOffFashion{");
        _sb_.Marshal("m_dwFashionID = ");
        _sb_.Marshal(m_dwFashionID);
        _sb_.Marshal("}");

        return sb;
    }
};
