/*
 * Stores an account id, a name, a season, an EPKType, a score, a 16-bit placement, a list of
 * HeroRankInfo entries and profile display values as one CData record. Marshal and UnMarshal move
 * the twelve fields through a COctetsStream in one fixed order. Clone copies a record by running
 * that pair through a new stream. MarshalString prints all twelve fields.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

using System.Collections.Generic;

public class HistoryRankInfo : CData
{
    public UInt64 m_qwAccountID;//账号ID
    public String m_strName;//名称
    public UInt32 m_dwSeasonID;//赛季
    public EPKType m_eType;//类型
    public UInt32 m_dwScore;//分数
    public UInt16 m_wRank;//名次
    public List<HeroRankInfo> m_oHeroInfos;
    public UInt64 m_qwHeadImageID;//头像
    public UInt32 m_dwHeadFrameID;//头像框配置ID
    public UInt16 m_wLevel;//等级
    public Byte m_btVipLevel;//vip等级
    public UInt32 m_dwRankItem;//推荐标记
    /// <summary>
    /// Numbers start at 0, the name starts as the empty string rather than null, and m_eType starts
    /// as PK1V1; Clear restores the same values. The hero list is created only here and is emptied
    /// or filled in place afterwards.
    /// </summary>
    public HistoryRankInfo()
    {
        m_qwAccountID = 0;
        m_strName = "";
        m_dwSeasonID = 0;
        m_eType = EPKType.PK1V1;
        m_dwScore = 0;
        m_wRank = 0;
        m_oHeroInfos = new List<HeroRankInfo>();
        m_qwHeadImageID = 0;
        m_dwHeadFrameID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwRankItem = 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0;
        m_strName = "";
        m_dwSeasonID = 0;
        m_eType = EPKType.PK1V1;
        m_dwScore = 0;
        m_wRank = 0;
        m_oHeroInfos.Clear();
        m_qwHeadImageID = 0;
        m_dwHeadFrameID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwRankItem = 0;
    }

    public override CData CreateData()
    {
        return new HistoryRankInfo();
    }

    public override CData Clone()
    {
        COctetsStream o = new COctetsStream();
        CData r = CreateData();
        o.Marshal(this);
        o.UnMarshal(r);
        return r;
    }

    /// <summary>
    /// The write order here is the read order for UnMarshal, so adding or moving a field means
    /// changing both methods in the same way. m_eType is handed to the stream as the enum value
    /// itself.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        o.Marshal(m_qwAccountID);
        o.Marshal(m_strName);
        o.Marshal(m_dwSeasonID);
        o.Marshal(m_eType);
        o.Marshal(m_dwScore);
        o.Marshal(m_wRank);
        o.Marshal(m_oHeroInfos);
        o.Marshal(m_qwHeadImageID);
        o.Marshal(m_dwHeadFrameID);
        o.Marshal(m_wLevel);
        o.Marshal(m_btVipLevel);
        o.Marshal(m_dwRankItem);

        return os;
    }

    /// <summary>
    /// m_oHeroInfos is passed without ref, so its entries are read into the list the constructor
    /// created; that list must not be null.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;
        o.UnMarshal(ref m_qwAccountID);
        o.UnMarshal(ref m_strName);
        o.UnMarshal(ref m_dwSeasonID);
        o.UnMarshal(ref m_eType);
        o.UnMarshal(ref m_dwScore);
        o.UnMarshal(ref m_wRank);
        o.UnMarshal(m_oHeroInfos);
        o.UnMarshal(ref m_qwHeadImageID);
        o.UnMarshal(ref m_dwHeadFrameID);
        o.UnMarshal(ref m_wLevel);
        o.UnMarshal(ref m_btVipLevel);
        o.UnMarshal(ref m_dwRankItem);

        return os;
    }

    /// <summary>
    /// m_eType is printed through ToString, so the text shows the member name, for example PK1V1
    /// for the default, rather than its number.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("HistoryRankInfo{");
        o.Marshal("m_qwAccountID = "); o.Marshal(m_qwAccountID);
        o.Marshal(", m_strName = "); o.Marshal(m_strName);
        o.Marshal(", m_dwSeasonID = "); o.Marshal(m_dwSeasonID);
        o.Marshal(", m_eType = "); o.Marshal(m_eType.ToString());
        o.Marshal(", m_dwScore = "); o.Marshal(m_dwScore);
        o.Marshal(", m_wRank = "); o.Marshal(m_wRank);
        o.Marshal(", m_oHeroInfos = "); o.Marshal(m_oHeroInfos);
        o.Marshal(", m_qwHeadImageID = "); o.Marshal(m_qwHeadImageID);
        o.Marshal(", m_dwHeadFrameID = "); o.Marshal(m_dwHeadFrameID);
        o.Marshal(", m_wLevel = "); o.Marshal(m_wLevel);
        o.Marshal(", m_btVipLevel = "); o.Marshal(m_btVipLevel);
        o.Marshal(", m_dwRankItem = "); o.Marshal(m_dwRankItem);
        o.Marshal("}");
        return sb;
    }
};
