/*
 * Describes one season: its ID and name, a start and end given as month and day with no year, and
 * two rank-to-drop-ID tables. One table is for the local server's ranking and one is for the
 * all-server ranking. It follows the same CData pattern as the other records: matching defaults in
 * the constructor and Clear, one field order shared by Marshal and UnMarshal, Clone as a stream
 * round trip, and a text dump in MarshalString.
 */
using System.Collections.Generic;
using OBBENOR;
public class PK3V3Season : CData {
    // Attributes.
    public uint m_dwSeasonID;
    public string m_strSeasonName;
    public uint m_dwStartMonth;
    public uint m_dwStartDay;
    public uint m_dwEndMonth;
    public uint m_dwEndDay;
    /// <summary>
    /// SortedDictionary keeps keys in ascending order, so iterating yields ranks from the lowest
    /// number up, e.g. 1, 2, 3; each rank key can appear only once.
    /// </summary>
    public SortedDictionary<uint, uint> m_oMapLocalServerSeasonRewardDropID; // 本服排行，key=排名, value=掉落表
    public SortedDictionary<uint, uint> m_oMapAllServerSeasonRewardDropID; // 全服排行，key=排名, value=掉落表

    // Members.
    public PK3V3Season() {
        m_dwSeasonID = 0;
        m_strSeasonName = "";
        m_dwStartMonth = 0;
        m_dwStartDay = 0;
        m_dwEndMonth = 0;
        m_dwEndDay = 0;
        m_oMapLocalServerSeasonRewardDropID = new SortedDictionary<uint, uint>();
        m_oMapAllServerSeasonRewardDropID = new SortedDictionary<uint, uint>();
    }

    public override void Clear() {
        m_dwSeasonID = 0;
        m_strSeasonName = "";
        m_dwStartMonth = 0;
        m_dwStartDay = 0;
        m_dwEndMonth = 0;
        m_dwEndDay = 0;
        // The maps are emptied in place rather than replaced, so any other reference to the same
        // map also sees it empty.
        m_oMapLocalServerSeasonRewardDropID.Clear();
        m_oMapAllServerSeasonRewardDropID.Clear();
    }

    public override CData CreateData() {
        return new PK3V3Season();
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
        os.Marshal(m_dwSeasonID);
        os.Marshal(m_strSeasonName);
        os.Marshal(m_dwStartMonth);
        os.Marshal(m_dwStartDay);
        os.Marshal(m_dwEndMonth);
        os.Marshal(m_dwEndDay);
        os.Marshal(m_oMapLocalServerSeasonRewardDropID);
        os.Marshal(m_oMapAllServerSeasonRewardDropID);
        return os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_) {
        var os = (COctetsStream)os_;
        os.UnMarshal(ref m_dwSeasonID);
        os.UnMarshal(ref m_strSeasonName);
        os.UnMarshal(ref m_dwStartMonth);
        os.UnMarshal(ref m_dwStartDay);
        os.UnMarshal(ref m_dwEndMonth);
        os.UnMarshal(ref m_dwEndDay);
        // The maps are passed without ref, so UnMarshal fills the instances this object already
        // owns instead of swapping in new ones.
        os.UnMarshal(m_oMapLocalServerSeasonRewardDropID);
        os.UnMarshal(m_oMapAllServerSeasonRewardDropID);
        return os_;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb_) {
        var sb = (CStringBuilder)(sb_);
        sb.Marshal("PK3V3Season{");
        sb.Marshal("m_dwSeasonID = ");
        sb.Marshal(m_dwSeasonID);
        sb.Marshal(", m_strSeasonName = ");
        sb.Marshal(m_strSeasonName);
        sb.Marshal(", m_dwStartMonth = ");
        sb.Marshal(m_dwStartMonth);
        sb.Marshal(", m_dwStartDay = ");
        sb.Marshal(m_dwStartDay);
        sb.Marshal(", m_dwEndMonth = ");
        sb.Marshal(m_dwEndMonth);
        sb.Marshal(", m_dwEndDay = ");
        sb.Marshal(m_dwEndDay);
        sb.Marshal(", m_oMapLocalServerSeasonRewardDropID = ");
        sb.Marshal(m_oMapLocalServerSeasonRewardDropID);
        sb.Marshal(", m_oMapAllServerSeasonRewardDropID = ");
        sb.Marshal(m_oMapAllServerSeasonRewardDropID);
        sb.Marshal("}");
        return sb_;
    }
};
