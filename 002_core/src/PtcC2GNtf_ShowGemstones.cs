/// <summary>
/// Carries one int, m_nIndex, as an OBBENOR.CProtocol message of type 1332. The constructor and
/// Clear both set it to 0, and it is the only value that Marshal writes and UnMarshal reads. Clone
/// copies an instance by running both methods over a fresh COctetsStream, and MarshalString renders
/// the field as text.
/// </summary>
public class PtcC2GNtf_ShowGemstones : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 1332;
    public int m_nIndex;
    public PtcC2GNtf_ShowGemstones()
        : base(PROTOCOL_TYPE) {
        m_nIndex = 0;
    }
    public override string GetName() { return "PtcC2GNtf_ShowGemstones"; }
    public override ushort GetProfileLevel() { return 0; }
    public override void Clear() {
        m_nIndex = 0;
    }
    
    public override bool IsCanCache() { return true; }
    public override OBBENOR.CData CreateData() { return new PtcC2GNtf_ShowGemstones(); }
    /// <summary>
    /// Copies by round trip: this is written into a new stream, then read back into the blank
    /// instance from CreateData. The copy therefore holds exactly what Marshal writes.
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
        _os_.Marshal(m_nIndex);
        return os;
    }
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os) {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_nIndex);
        return os;
    }
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb) {
        CStringBuilder _sb_ = (CStringBuilder)sb;
        _sb_.Marshal("PtcC2GNtf_ShowGemstones{");
        _sb_.Marshal("m_nIndex = ");
        _sb_.Marshal(m_nIndex);
        _sb_.Marshal("}");

        return sb;
    }
};
