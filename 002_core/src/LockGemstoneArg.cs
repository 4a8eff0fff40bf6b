/*
 * Carries one uint identifier as a request argument and moves it through the stream with the same
 * marshal, unmarshal and clone pattern as the other data classes.
 */
using OBBENOR;

public class LockGemstoneArg : CData {
    public uint m_dwGUID; //#(一:重铸; 二:注灵; 洗炼废弃) 重铸编号(0用于取消锁定)
    
    public LockGemstoneArg() {
        // A new or cleared argument holds 0, which is therefore what any request sends when the
        // field is never set.
        m_dwGUID = 0;
    }

    public override void Clear() {
        m_dwGUID = 0;
    }

    public override CData CreateData() {
        return new LockGemstoneArg();
    }

    public override CData Clone() {
        COctetsStream stream = new COctetsStream();
        stream.Marshal(this);

        CData dest = CreateData();
        stream.UnMarshal(dest);

        return dest;
    }

    /// <summary>
    /// The whole wire form is a single uint; adding a field means extending Marshal and UnMarshal
    /// in the same order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.Marshal(m_dwGUID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_dwGUID);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder stream = (CStringBuilder)sb;

        stream.Marshal("LockGemstoneArg{");
        stream.Marshal("m_dwGUID = ");
        stream.Marshal(m_dwGUID);
        stream.Marshal("}");

        return sb;
    }
}
