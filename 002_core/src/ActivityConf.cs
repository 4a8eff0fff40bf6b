/*
 * Holds one activity's settings as a serializable record. The settings are a login-day value,
 * charge counts with their gold, YuanBao and item fields, two named task-ID lists, a package ID
 * and price, and level and fighting-grade task lists. Marshal and UnMarshal write and read every
 * field in one fixed order through a COctetsStream. Clone copies the record by running that round
 * trip into a fresh instance from CreateData. MarshalString renders the same fields as labelled
 * text, and Clear returns each field to the constructor's value while keeping the same collection
 * objects.
 */
using System.Collections.Generic;
using OBBENOR;
public class ActivityConf : CData {
    public ushort m_wDayOfLogin;
    /// <summary>
    /// Signed, unlike the YuanBao values beside it, so it goes through the int overloads and a
    /// negative value survives the round trip.
    /// </summary>
    public int m_nLoginReceiveGold;
    public uint m_dwLoginReceiveYuanBao;
    public List<ItemChangeInfo> m_oLoginReceiveItems;
    public uint m_dwChargeCount;
    public uint m_dwDailyChargeCount;
    public int m_nChargeReceiveGold;
    public uint m_dwChargeReceiveYuanBao;
    public List<ItemChangeInfo> m_oChargeReceiveItems;
    public string m_strTaskTheme1;
    public List<ushort> m_oTheme1TaskID;
    public string m_strTaskTheme2;
    public List<ushort> m_oTheme2TaskID;
    public ushort m_wPackageID;
    public uint m_dwPackagePrice;
    public List<ushort> m_oLevelTaskID;
    public List<ushort> m_oFightingGradeTaskID;
    /// <summary>
    /// Every collection gets an instance here and both strings start empty rather than null.
    /// UnMarshal fills the existing lists in place, and Clear calls Clear on them, which would
    /// throw NullReferenceException on a null list.
    /// </summary>
    public ActivityConf() {
        m_wDayOfLogin = 0;
        m_nLoginReceiveGold = 0;
        m_dwLoginReceiveYuanBao = 0;
        m_oLoginReceiveItems = new List<ItemChangeInfo>();
        m_dwChargeCount = 0;
        m_dwDailyChargeCount = 0;
        m_nChargeReceiveGold = 0;
        m_dwChargeReceiveYuanBao = 0;
        m_oChargeReceiveItems = new List<ItemChangeInfo>();
        m_strTaskTheme1 = "";
        m_oTheme1TaskID = new List<ushort>();
        m_strTaskTheme2 = "";
        m_oTheme2TaskID = new List<ushort>();
        m_wPackageID = 0;
        m_dwPackagePrice = 0;
        m_oLevelTaskID = new List<ushort>();
        m_oFightingGradeTaskID = new List<ushort>();
    }
    /// <summary>
    /// Resets to the constructor's defaults but empties the existing lists instead of replacing
    /// them. Any outside reference to a list therefore sees it emptied, and the object can be
    /// reused for another UnMarshal.
    /// </summary>
    public override void Clear() {
        m_wDayOfLogin = 0;
        m_nLoginReceiveGold = 0;
        m_dwLoginReceiveYuanBao = 0;
        m_oLoginReceiveItems.Clear();
        m_dwChargeCount = 0;
        m_dwDailyChargeCount = 0;
        m_nChargeReceiveGold = 0;
        m_dwChargeReceiveYuanBao = 0;
        m_oChargeReceiveItems.Clear();
        m_strTaskTheme1 = "";
        m_oTheme1TaskID.Clear();
        m_strTaskTheme2 = "";
        m_oTheme2TaskID.Clear();
        m_wPackageID = 0;
        m_dwPackagePrice = 0;
        m_oLevelTaskID.Clear();
        m_oFightingGradeTaskID.Clear();
    }
    public override CData CreateData() {
        return new ActivityConf();
    }
    /// <summary>
    /// Copies by serialization: this object is written into a new stream and read back into a
    /// CreateData instance. The copy therefore owns its own lists, and a field left out of Marshal
    /// or UnMarshal would not reach the copy.
    /// </summary>
    public override CData Clone() {
        COctetsStream oc = new COctetsStream();
        CData o = CreateData();
        oc.Marshal(this);
        oc.UnMarshal(o);
        return o;
    }
    /// <summary>
    /// The write order here is the wire layout. UnMarshal must read the same fields with the same
    /// types in the same order, or every field after the first mismatch is read from the wrong
    /// bytes. The cast throws InvalidCastException for any IOctetsStream that is not a
    /// COctetsStream.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.Marshal(m_wDayOfLogin);
        o.Marshal(m_nLoginReceiveGold);
        o.Marshal(m_dwLoginReceiveYuanBao);
        o.Marshal(m_oLoginReceiveItems);
        o.Marshal(m_dwChargeCount);
        o.Marshal(m_dwDailyChargeCount);
        o.Marshal(m_nChargeReceiveGold);
        o.Marshal(m_dwChargeReceiveYuanBao);
        o.Marshal(m_oChargeReceiveItems);
        o.Marshal(m_strTaskTheme1);
        o.Marshal(m_oTheme1TaskID);
        o.Marshal(m_strTaskTheme2);
        o.Marshal(m_oTheme2TaskID);
        o.Marshal(m_wPackageID);
        o.Marshal(m_dwPackagePrice);
        o.Marshal(m_oLevelTaskID);
        o.Marshal(m_oFightingGradeTaskID);
        return os;
    }
    /// <summary>
    /// Scalars and strings are read through ref straight into the fields. Lists are passed as the
    /// existing objects and filled in place, so they must be non-null, which the constructor
    /// ensures.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os) {
        COctetsStream o = (COctetsStream)os;
        o.UnMarshal(ref m_wDayOfLogin);
        o.UnMarshal(ref m_nLoginReceiveGold);
        o.UnMarshal(ref m_dwLoginReceiveYuanBao);
        o.UnMarshal(m_oLoginReceiveItems);
        o.UnMarshal(ref m_dwChargeCount);
        o.UnMarshal(ref m_dwDailyChargeCount);
        o.UnMarshal(ref m_nChargeReceiveGold);
        o.UnMarshal(ref m_dwChargeReceiveYuanBao);
        o.UnMarshal(m_oChargeReceiveItems);
        o.UnMarshal(ref m_strTaskTheme1);
        o.UnMarshal(m_oTheme1TaskID);
        o.UnMarshal(ref m_strTaskTheme2);
        o.UnMarshal(m_oTheme2TaskID);
        o.UnMarshal(ref m_wPackageID);
        o.UnMarshal(ref m_dwPackagePrice);
        o.UnMarshal(m_oLevelTaskID);
        o.UnMarshal(m_oFightingGradeTaskID);
        return os;
    }
    /// <summary>
    /// Builds debug text of the form ActivityConf{m_wDayOfLogin = 0, m_nLoginReceiveGold = 0, ...}
    /// in the same field order as Marshal, and leaves the stream format untouched.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb) {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("ActivityConf{");
        o.Marshal("m_wDayOfLogin = ");
        o.Marshal(m_wDayOfLogin);
        o.Marshal(", m_nLoginReceiveGold = ");
        o.Marshal(m_nLoginReceiveGold);
        o.Marshal(", m_dwLoginReceiveYuanBao = ");
        o.Marshal(m_dwLoginReceiveYuanBao);
        o.Marshal(", m_oLoginReceiveItems = ");
        o.Marshal(m_oLoginReceiveItems);
        o.Marshal(", m_dwChargeCount = ");
        o.Marshal(m_dwChargeCount);
        o.Marshal(", m_dwDailyChargeCount = ");
        o.Marshal(m_dwDailyChargeCount);
        o.Marshal(", m_nChargeReceiveGold = ");
        o.Marshal(m_nChargeReceiveGold);
        o.Marshal(", m_dwChargeReceiveYuanBao = ");
        o.Marshal(m_dwChargeReceiveYuanBao);
        o.Marshal(", m_oChargeReceiveItems = ");
        o.Marshal(m_oChargeReceiveItems);
        o.Marshal(", m_strTaskTheme1 = ");
        o.Marshal(m_strTaskTheme1);
        o.Marshal(", m_oTheme1TaskID = ");
        o.Marshal(m_oTheme1TaskID);
        o.Marshal(", m_strTaskTheme2 = ");
        o.Marshal(m_strTaskTheme2);
        o.Marshal(", m_oTheme2TaskID = ");
        o.Marshal(m_oTheme2TaskID);
        o.Marshal(", m_wPackageID = ");
        o.Marshal(m_wPackageID);
        o.Marshal(", m_dwPackagePrice = ");
        o.Marshal(m_dwPackagePrice);
        o.Marshal(", m_oLevelTaskID = ");
        o.Marshal(m_oLevelTaskID);
        o.Marshal(", m_oFightingGradeTaskID = ");
        o.Marshal(m_oFightingGradeTaskID);
        o.Marshal("}");
        return sb;
    }
}
