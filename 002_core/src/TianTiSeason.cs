/*
 * Holds a season record: an ID, a name, start and end month and day numbers, and two maps from
 * uint keys to uint drop IDs. Marshal writes the scalars and then both maps to a COctetsStream.
 * UnMarshal reads them back in the same order, filling the map objects already held in the fields.
 * The constructor creates both maps and Clear empties them in place, so the map fields start
 * non-null and keep the same objects across Clear.
 */
using System.Collections.Generic;
using OBBENOR;

public class TianTiSeason : CData
{
    public uint m_dwSeasonID;
    public string m_strSeasonName;
    /// <summary>
    /// Start and end are kept as separate month and day numbers with no year field; for example, a
    /// span from 3/1 to 5/31 is stored as the four uints 3, 1, 5 and 31.
    /// </summary>
    public uint m_dwStartMonth;
    public uint m_dwStartDay;
    public uint m_dwEndMonth;
    public uint m_dwEndDay;
    /// <summary>
    /// SortedDictionary keeps its keys ascending, so enumeration visits keys such as 10, 1 and 2 as
    /// 1, 2, 10, whatever the insertion order.
    /// </summary>
    public SortedDictionary<uint, uint> m_oMapLocalServerSeasonRewardDropID;
    public SortedDictionary<uint, uint> m_oMapAllServerSeasonRewardDropID;


    public TianTiSeason()
    {
        m_dwSeasonID = 0;
        m_strSeasonName = "";
        m_dwStartMonth = 0;
        m_dwStartDay = 0;
        m_dwEndMonth = 0;
        m_dwEndDay = 0;
        m_oMapLocalServerSeasonRewardDropID = new SortedDictionary<uint, uint>();
        m_oMapAllServerSeasonRewardDropID = new SortedDictionary<uint, uint>();
    }


    public override void Clear()
    {
        m_dwSeasonID = 0;
        m_strSeasonName = "";
        m_dwStartMonth = 0;
        m_dwStartDay = 0;
        m_dwEndMonth = 0;
        m_dwEndDay = 0;
        // Empties the maps in place rather than replacing them, so any other holder of these map
        // objects sees them emptied too.
        m_oMapLocalServerSeasonRewardDropID.Clear();
        m_oMapAllServerSeasonRewardDropID.Clear();
    }


    public override CData CreateData()
    {
        return new TianTiSeason();
    }


    /// <summary>
    /// Copies by writing this season to a fresh stream and reading it into a new instance, whose
    /// constructor has already created the two maps that UnMarshal fills.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oc = new COctetsStream();
        CData other = CreateData();
        oc.Marshal(this);
        oc.UnMarshal(other);
        return other;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oc = (COctetsStream)os;
        oc.Marshal(m_dwSeasonID);
        oc.Marshal(m_strSeasonName);
        oc.Marshal(m_dwStartMonth);
        oc.Marshal(m_dwStartDay);
        oc.Marshal(m_dwEndMonth);
        oc.Marshal(m_dwEndDay);
        // The local map goes before the all-server map; UnMarshal must read them in that same
        // order.
        oc.Marshal(m_oMapLocalServerSeasonRewardDropID);
        oc.Marshal(m_oMapAllServerSeasonRewardDropID);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oc = (COctetsStream)os;
        oc.UnMarshal(ref m_dwSeasonID);
        oc.UnMarshal(ref m_strSeasonName);
        oc.UnMarshal(ref m_dwStartMonth);
        oc.UnMarshal(ref m_dwStartDay);
        oc.UnMarshal(ref m_dwEndMonth);
        oc.UnMarshal(ref m_dwEndDay);
        // The map is passed without ref, so the call fills the object already in the field. The
        // field must therefore be non-null at this point.
        oc.UnMarshal(m_oMapLocalServerSeasonRewardDropID);
        oc.UnMarshal(m_oMapAllServerSeasonRewardDropID);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = (CStringBuilder)sb;
        osb.Marshal("TianTiSeason{");
        osb.Marshal("m_dwSeasonID = ");
        osb.Marshal(m_dwSeasonID);
        osb.Marshal(", m_strSeasonName = ");
        osb.Marshal(m_strSeasonName);
        osb.Marshal(", m_dwStartMonth = ");
        osb.Marshal(m_dwStartMonth);
        osb.Marshal(", m_dwStartDay = ");
        osb.Marshal(m_dwStartDay);
        osb.Marshal(", m_dwEndMonth = ");
        osb.Marshal(m_dwEndMonth);
        osb.Marshal(", m_dwEndDay = ");
        osb.Marshal(m_dwEndDay);
        osb.Marshal(", m_oMapLocalServerSeasonRewardDropID = ");
        osb.Marshal(m_oMapLocalServerSeasonRewardDropID);
        osb.Marshal(", m_oMapAllServerSeasonRewardDropID = ");
        osb.Marshal(m_oMapAllServerSeasonRewardDropID);
        osb.Marshal("}");
        return sb;
    }
}
