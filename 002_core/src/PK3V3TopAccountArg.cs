/*
 * Carries a two-field request, a 64-bit starting account ID and a uint count, serialized in that
 * order through the shared CData stream methods, with Clone as a round trip.
 */
using OBBENOR;
public class PK3V3TopAccountArg : CData {
    // Attributes.
    public ulong m_qwBeginAccountID;
    /// <summary>
    /// Both fields default to 0 in the constructor and Clear; being unsigned, neither can be
    /// negative.
    /// </summary>
    public uint m_dwCount;

    // Members.
    public PK3V3TopAccountArg() {
        m_qwBeginAccountID = 0;
        m_dwCount = 0;
    }

    public override void Clear() {
        m_qwBeginAccountID = 0;
        m_dwCount = 0;
    }

    public override CData CreateData() {
        return new PK3V3TopAccountArg();
    }

    public override CData Clone() {
        var os = new COctetsStream();
        var value = CreateData();
        os.Marshal(this);
        os.UnMarshal(value);
        return value;
    }

    public override IOctetsStream Marshal(IOctetsStream os_) {
        var os = (COctetsStream)os_;
        // The ulong comes before the uint: the reader must take the 64-bit value first or both
        // values come out wrong.
        os.Marshal(m_qwBeginAccountID);
        os.Marshal(m_dwCount);
        return os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_) {
        var os = (COctetsStream)os_;
        os.UnMarshal(ref m_qwBeginAccountID);
        os.UnMarshal(ref m_dwCount);
        return os_;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb_) {
        var sb = (CStringBuilder)(sb_);
        sb.Marshal("PK3V3TopAccountArg{");
        sb.Marshal("m_qwBeginAccountID = ");
        sb.Marshal(m_qwBeginAccountID);
        sb.Marshal(", m_dwCount = ");
        sb.Marshal(m_dwCount);
        sb.Marshal("}");
        return sb_;
    }
};
