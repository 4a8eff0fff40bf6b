/// <summary>
/// Carries m_dwItemID and m_dwGuid as an OBBENOR.CProtocol message of type 851, and both are zero
/// until set. On the stream the item field comes first and the guid field second. Marshal,
/// UnMarshal and the Clone round trip all depend on those two calls staying in the same order on
/// both sides.
/// </summary>
public class PtcC2GReq_ItemCompound : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 851;
    public uint m_dwItemID;
    public uint m_dwGuid;
    public PtcC2GReq_ItemCompound()
        : base(PROTOCOL_TYPE) {
        m_dwItemID = 0;
        m_dwGuid = 0;
    }
    public override string GetName() { return "PtcC2GReq_ItemCompound"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear() {
        m_dwItemID = 0;
        m_dwGuid = 0;
    }
    
    public override bool IsCanCache() { return true; }
    public override OBBENOR.CData CreateData() { return new PtcC2GReq_ItemCompound(); }
    /// <summary>
    /// Clone builds its copy only from what Marshal emits. A field added to the class but not to
    /// Marshal and UnMarshal would therefore come back as 0 in the copy.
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
        _os_.Marshal(m_dwItemID);
        _os_.Marshal(m_dwGuid);
        return os;
    }
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwItemID);
        _os_.UnMarshal(ref m_dwGuid);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("PtcC2GReq_ItemCompound{");
        _sb_.Marshal("m_dwItemID = ");
        _sb_.Marshal(m_dwItemID);
        _sb_.Marshal(", m_dwGuid = ");
        _sb_.Marshal(m_dwGuid);
        _sb_.Marshal("}");

        return sb;
    }
};
