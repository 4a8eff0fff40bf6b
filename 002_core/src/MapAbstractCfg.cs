/*
 * Describes one map entry of the stage configuration as a CData record that can be reset,
 * deep-copied through a COctetsStream round trip, serialized and printed for debugging. Marshal
 * and UnMarshal handle eight fields in the same order, and IndexInChapter is not among them.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// 关卡抽象配置
/// </summary>
public class MapAbstractCfg : CData
{
    public UInt16                 m_wMapID;
    public EMapType               m_eMapType;
    public String                 m_strMapName;
    /// <summary>
    /// Not written by Marshal, read by UnMarshal or reset by Clear, so a Clone holds 0 here
    /// whatever the source holds, and Clear keeps the current value.
    /// </summary>
    public Int32                  IndexInChapter = 0; //在章节中排序
    public UInt16                 m_wChapterID;
    public ECampaignMissionType   m_eCampaignMissionType;
    public UInt16                 m_wDifficulty; //副本难度
    public UInt16                 m_wMainDropID;
    public List<uint>             m_oVecMaybeDropItemID;

    public MapAbstractCfg()
    {
        m_wMapID = 0;
        m_eMapType = EMapType.EMT_HOME;
        // Starts as an empty string, not null; Clear restores the same empty string.
        m_strMapName = "";
        m_wChapterID = 0;
        m_eCampaignMissionType = ECampaignMissionType.ECMT_INVALID;
        m_wDifficulty = 0; //副本难度
        m_wMainDropID = 0;
        m_oVecMaybeDropItemID = new List<uint>();
    }

    #region 重载

    /// <summary>
    /// Empties the drop list in place and restores the constructor's defaults for the other
    /// serialized fields.
    /// </summary>
    public override void Clear()
    {
        m_wMapID = 0;
        m_eMapType = EMapType.EMT_HOME;
        m_strMapName = "";
        m_wChapterID = 0;
        m_eCampaignMissionType = ECampaignMissionType.ECMT_INVALID;
        m_wDifficulty = 0; //副本难度
        m_wMainDropID = 0;
        m_oVecMaybeDropItemID.Clear();
    }

    public override CData CreateData()
    {
        return new MapAbstractCfg();
    }

    public override CData Clone()
    {
        COctetsStream oOctetsStream = new COctetsStream();
        CData rNewData = this.CreateData();
        oOctetsStream.Marshal(this);
        oOctetsStream.UnMarshal(rNewData);
        return rNewData;
    }

    /// <summary>
    /// Order: map ID, map type, name, chapter, mission type, difficulty, main drop ID, drop item
    /// list. UnMarshal reads the same sequence.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;

        oos.Marshal(this.m_wMapID);
        oos.Marshal(this.m_eMapType);
        oos.Marshal(this.m_strMapName);

        oos.Marshal(this.m_wChapterID);
        oos.Marshal(this.m_eCampaignMissionType);
        oos.Marshal(this.m_wDifficulty); //副本难度
        oos.Marshal(m_wMainDropID);
        oos.Marshal(m_oVecMaybeDropItemID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;

        oos.UnMarshal(ref m_wMapID);
        oos.UnMarshal(ref m_eMapType);
        // A string cannot be filled in place, so it is passed by ref for the stream to assign.
        oos.UnMarshal(ref m_strMapName);

        oos.UnMarshal(ref m_wChapterID);
        oos.UnMarshal(ref m_eCampaignMissionType);
        oos.UnMarshal(ref m_wDifficulty); //副本难度
        oos.UnMarshal(ref m_wMainDropID);
        oos.UnMarshal(m_oVecMaybeDropItemID);

        return os;
    }

    /// <summary>
    /// Output takes the form MapAbstractCfg{m_wMapID = ..., m_eMapType = EMT_HOME, ...}, with enums
    /// shown by member name.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oCSB = (CStringBuilder)sb;

        oCSB.Marshal("MapAbstractCfg{");

        oCSB.Marshal("m_wMapID = ");
        oCSB.Marshal(m_wMapID);

        oCSB.Marshal(", m_eMapType = ");
        oCSB.Marshal(m_eMapType.ToString());

        oCSB.Marshal(", m_strMapName = ");
        oCSB.Marshal(m_strMapName);

        oCSB.Marshal(", m_wChapterID = ");
        oCSB.Marshal(m_wChapterID);

        oCSB.Marshal(", m_eCampaignMissionType = ");
        oCSB.Marshal(m_eCampaignMissionType.ToString());

        oCSB.Marshal(", m_wDifficulty = ");
        oCSB.Marshal(m_wDifficulty);

        oCSB.Marshal(", m_wMainDropID = ");
        oCSB.Marshal(m_wMainDropID);

        oCSB.Marshal(", m_oVecMaybeDropItemID = ");
        oCSB.Marshal(m_oVecMaybeDropItemID);

        oCSB.Marshal("}");
        return sb;
    }

    #endregion
}
