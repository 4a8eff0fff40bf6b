/*
 * Keeps activity progress values: three byte flags for login, charge and package rewards, a 64-bit
 * charge total, three received counters, a daily charge map keyed by ushort and a package notice
 * value. Marshal and UnMarshal share one field order, and Clone round-trips through a new
 * COctetsStream into a CreateData instance. MarshalString prints the fields as labelled text.
 */
using System.Collections.Generic;
using OBBENOR;
public class ActivityInfo : CData {
    public byte m_btLoginReceiveFlag;
    public byte m_btChargeReceiveFlag;
    public byte m_btPackageReceiveFlag;
    /// <summary>
    /// ulong, so this total goes through the 64-bit overloads and cannot go negative, while each
    /// entry in m_oDailyChargeYuanbao is only a uint.
    /// </summary>
    public ulong m_qwTotalChargeYuanbao;
    public uint m_dwLoginReceive;
    public uint m_dwChargeReceive;
    public uint m_dwPackageReceive;
    /// <summary>
    /// Each ushort key appears at most once, and SortedDictionary enumerates keys in ascending
    /// order. UnMarshal fills this same instance, so it must never be null.
    /// </summary>
    public SortedDictionary<ushort,uint> m_oDailyChargeYuanbao;
    public uint m_dwPackageNotice;
    public ActivityInfo() {
        m_btLoginReceiveFlag = 0;
        m_btChargeReceiveFlag = 0;
        m_btPackageReceiveFlag = 0;
        m_qwTotalChargeYuanbao = 0;
        m_dwLoginReceive = 0;
        m_dwChargeReceive = 0;
        m_dwPackageReceive = 0;
        m_oDailyChargeYuanbao = new SortedDictionary<ushort,uint>();
        m_dwPackageNotice = 0;
    }
    /// <summary>
    /// Empties the map in place rather than replacing it, so references to it stay valid.
    /// </summary>
    public override void Clear() {
        m_btLoginReceiveFlag = 0;
        m_btChargeReceiveFlag = 0;
        m_btPackageReceiveFlag = 0;
        m_qwTotalChargeYuanbao = 0;
        m_dwLoginReceive = 0;
        m_dwChargeReceive = 0;
        m_dwPackageReceive = 0;
        m_oDailyChargeYuanbao.Clear();
        m_dwPackageNotice = 0;
    }
    public override CData CreateData() {
        return new ActivityInfo();
    }
    public override CData Clone() {
        COctetsStream oc = new COctetsStream();
        CData o = CreateData();
        oc.Marshal(this);
        oc.UnMarshal(o);
        return o;
    }
    /// <summary>
    /// Field order here defines the layout that UnMarshal reads back in exactly this sequence;
    /// inserting a field anywhere shifts every later one.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.Marshal(m_btLoginReceiveFlag);
        o.Marshal(m_btChargeReceiveFlag);
        o.Marshal(m_btPackageReceiveFlag);
        o.Marshal(m_qwTotalChargeYuanbao);
        o.Marshal(m_dwLoginReceive);
        o.Marshal(m_dwChargeReceive);
        o.Marshal(m_dwPackageReceive);
        o.Marshal(m_oDailyChargeYuanbao);
        o.Marshal(m_dwPackageNotice);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.UnMarshal(ref m_btLoginReceiveFlag);
        o.UnMarshal(ref m_btChargeReceiveFlag);
        o.UnMarshal(ref m_btPackageReceiveFlag);
        o.UnMarshal(ref m_qwTotalChargeYuanbao);
        o.UnMarshal(ref m_dwLoginReceive);
        o.UnMarshal(ref m_dwChargeReceive);
        o.UnMarshal(ref m_dwPackageReceive);
        o.UnMarshal(m_oDailyChargeYuanbao);
        o.UnMarshal(ref m_dwPackageNotice);
        return os;
    }
    /// <summary>
    /// The byte flags are cast to int so the int overload prints them as numbers, for example a
    /// flag of 1 appears as m_btLoginReceiveFlag = 1.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("ActivityInfo{");
        o.Marshal("m_btLoginReceiveFlag = ");
        o.Marshal((int)m_btLoginReceiveFlag);
        o.Marshal(", m_btChargeReceiveFlag = ");
        o.Marshal((int)m_btChargeReceiveFlag);
        o.Marshal(", m_btPackageReceiveFlag = ");
        o.Marshal((int)m_btPackageReceiveFlag);
        o.Marshal(", m_qwTotalChargeYuanbao = ");
        o.Marshal(m_qwTotalChargeYuanbao);
        o.Marshal(", m_dwLoginReceive = ");
        o.Marshal(m_dwLoginReceive);
        o.Marshal(", m_dwChargeReceive = ");
        o.Marshal(m_dwChargeReceive);
        o.Marshal(", m_dwPackageReceive = ");
        o.Marshal(m_dwPackageReceive);
        o.Marshal(", m_oDailyChargeYuanbao = ");
        o.Marshal(m_oDailyChargeYuanbao);
        o.Marshal(", m_dwPackageNotice = ");
        o.Marshal(m_dwPackageNotice);
        o.Marshal("}");
        return sb;
    }
}
