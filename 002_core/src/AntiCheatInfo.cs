/*
 * Holds two unsigned counters, speed-hack detections and detection timeouts, and moves them
 * through the CData stream and text methods in declaration order.
 */
using OBBENOR;
public class AntiCheatInfo : CData {
    /// <summary>
    /// A uint, so incrementing past 4,294,967,295 wraps to 0 in unchecked code.
    /// </summary>
    public uint m_dwSpeedHackDetectedCount;
    public uint m_dwSpeedHackDetectedTimeoutCount;
    public AntiCheatInfo() {
        m_dwSpeedHackDetectedCount = 0;
        m_dwSpeedHackDetectedTimeoutCount = 0;
    }
    public override void Clear() {
        m_dwSpeedHackDetectedCount = 0;
        m_dwSpeedHackDetectedTimeoutCount = 0;
    }
    public override CData CreateData() {
        return new AntiCheatInfo();
    }
    public override CData Clone() {
        COctetsStream oc = new COctetsStream();
        CData o = CreateData();
        oc.Marshal(this);
        oc.UnMarshal(o);
        return o;
    }
    public override IOctetsStream Marshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.Marshal(m_dwSpeedHackDetectedCount);
        o.Marshal(m_dwSpeedHackDetectedTimeoutCount);
        return os;
    }
    /// <summary>
    /// Reads the two counters in the order Marshal writes them. Both are uint, so swapping the two
    /// reads would silently exchange the values instead of failing.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.UnMarshal(ref m_dwSpeedHackDetectedCount);
        o.UnMarshal(ref m_dwSpeedHackDetectedTimeoutCount);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("AntiCheatInfo{");
        o.Marshal("m_dwSpeedHackDetectedCount = ");
        o.Marshal(m_dwSpeedHackDetectedCount);
        o.Marshal(", m_dwSpeedHackDetectedTimeoutCount = ");
        o.Marshal(m_dwSpeedHackDetectedTimeoutCount);
        o.Marshal("}");
        return sb;
    }
}
