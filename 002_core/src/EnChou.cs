/*
 * Defines two serializable records for the 恩仇阵 feature: a per-hero configuration and a player's
 * progress info. Both derive from CData and share one pattern. The constructor and Clear set the
 * same defaults. Marshal writes the fields to a COctetsStream in a fixed order, and UnMarshal
 * reads them back in exactly that order. Clone deep-copies by writing into a fresh stream and
 * reading into a new instance from CreateData, and MarshalString builds a labelled debug string. A
 * field added or moved must change in Marshal and UnMarshal together, or every later field is read
 * from the wrong bytes.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

#region 恩仇阵Hero相关
/// <summary>
/// 恩仇阵Hero配置
/// </summary>
public class EnChouHeroCfg : CData
{
    /// <summary>
    /// EnChouInfo keys m_oLastLevel and m_oCanSaoDang by a byte hero ID, the same width as this
    /// field.
    /// </summary>
    public byte                m_btID;
    public EEnChouType         m_eEnChouType;
    public List<uint>          m_oLevel1;
    public ushort              m_wHighBuffID; //恩buff/忌buff
    public ushort              m_wHighBuffLevel; //恩buff/忌buff
    public List<uint>          m_oLevel2;
    public ushort              m_wLowBuffID; //怨buff/仇buff
    public ushort              m_wLowBuffLevel; //怨buff/仇buff
    public uint                m_dwBossID;

    public EnChouHeroCfg()
    {
        m_btID = 0;
        m_eEnChouType = EEnChouType.EECT_YYL;
        m_oLevel1 = new List<uint>();
        m_wHighBuffID = 0; //恩buff/忌buff
        m_wHighBuffLevel = 0; //恩buff/忌buff
        m_oLevel2 = new List<uint>();
        m_wLowBuffID = 0; //怨buff/仇buff
        m_wLowBuffLevel = 0; //怨buff/仇buff
        m_dwBossID = 0;
    }

    /// <summary>
    /// Resets in place and keeps the same list instances, so other holders of m_oLevel1 or
    /// m_oLevel2 see them emptied. The values match the constructor's defaults.
    /// </summary>
    public override void Clear()
    {
        m_btID = 0;
        m_eEnChouType = EEnChouType.EECT_YYL;
        m_oLevel1.Clear();
        m_wHighBuffID = 0; //恩buff/忌buff
        m_wHighBuffLevel = 0; //恩buff/忌buff
        m_oLevel2.Clear();
        m_wLowBuffID = 0; //怨buff/仇buff
        m_wLowBuffLevel = 0; //怨buff/仇buff
        m_dwBossID = 0;
    }

    public override CData CreateData()
    {
        return new EnChouHeroCfg();
    }

    /// <summary>
    /// CreateData supplies an empty EnChouHeroCfg whose lists are new instances, so the copy gets
    /// equal elements without sharing either list with the source.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oOctetsStream = new COctetsStream();
        CData rNewData = this.CreateData();
        oOctetsStream.Marshal(this);
        oOctetsStream.UnMarshal(rNewData);
        return rNewData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException if any IOctetsStream other than COctetsStream is
        // passed; UnMarshal casts the same way.
        COctetsStream oos = (COctetsStream)os;

        oos.Marshal(m_btID);

        oos.Marshal(m_eEnChouType);

        oos.Marshal(m_oLevel1);
        oos.Marshal(m_wHighBuffID); //恩buff/忌buff
        oos.Marshal(m_wHighBuffLevel); //恩buff/忌buff

        oos.Marshal(m_oLevel2);
        oos.Marshal(m_wLowBuffID); //怨buff/仇buff
        oos.Marshal(m_wLowBuffLevel); //怨buff/仇buff

        oos.Marshal(m_dwBossID);


        return os;
    }

    /// <summary>
    /// Reads in the order Marshal writes: byte ID, type, first list, high buff ID and level, second
    /// list, low buff ID and level, boss ID. Scalars use ref so the stream can assign them, while
    /// the lists are filled in their existing instances.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;

        oos.UnMarshal(ref m_btID);

        oos.UnMarshal(ref m_eEnChouType);

        oos.UnMarshal(m_oLevel1);
        oos.UnMarshal(ref m_wHighBuffID); //恩buff/忌buff
        oos.UnMarshal(ref m_wHighBuffLevel); //恩buff/忌buff

        oos.UnMarshal(m_oLevel2);
        oos.UnMarshal(ref m_wLowBuffID); //怨buff/仇buff
        oos.UnMarshal(ref m_wLowBuffLevel); //怨buff/仇buff

        oos.UnMarshal(ref m_dwBossID);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oCSB = (CStringBuilder)sb;

        oCSB.Marshal("EnChouHeroCfg{");

        oCSB.Marshal("m_btID = ");
        // The byte goes through the Int32 overload rather than a byte one.
        oCSB.Marshal((Int32)m_btID);

        oCSB.Marshal(", m_eEnChouType = ");
        // ToString gives the enum member name, e.g. EECT_YYL for the default, not its numeric
        // value.
        oCSB.Marshal(m_eEnChouType.ToString());

        oCSB.Marshal(", m_oLevel1 = ");
        oCSB.Marshal(m_oLevel1);
        oCSB.Marshal(", m_wHighBuffID = ");
        oCSB.Marshal(m_wHighBuffID);
        oCSB.Marshal(", m_wHighBuffLevel = ");
        oCSB.Marshal(m_wHighBuffLevel);

        oCSB.Marshal(", m_oLevel2 = ");
        oCSB.Marshal(m_oLevel2);
        oCSB.Marshal(", m_wLowBuffID = ");
        oCSB.Marshal(m_wLowBuffID);
        oCSB.Marshal(", m_wLowBuffLevel = ");
        oCSB.Marshal(m_wLowBuffLevel);

        oCSB.Marshal(", m_dwBossID = ");
        oCSB.Marshal(m_dwBossID);

        oCSB.Marshal("}");
        return sb;
    }
}
#endregion

#region 恩仇阵关卡相关
/// <summary>
/// 恩仇阵关卡信息
/// </summary>
public class EnChouInfo : CData
{
    public Int32                       m_nPlayedCount; //当前轮关卡经历总数目
    public SortedDictionary<byte, int> m_oLastLevel; //key:hero ID,Value:英雄对应的仇首/怨首上次走到的怨首难度
    public SortedDictionary<byte, UInt64> m_oCanSaoDang; //扫荡临时信息
    public EEnChouType                 m_eTypeToday; //今日未更换过的类型
    public SortedDictionary<ushort, uint> m_oMaxStar; //地图ID->最高星级
    public uint                        m_dwChangeTypeTimes; //更换类型次数
    public uint                        m_dwDayPassed; //距2000年1月1日过了多少天
    public EnChouInfo()
    {
        m_nPlayedCount = 0;
        m_oLastLevel = new SortedDictionary<byte, int>();
        m_oCanSaoDang = new SortedDictionary<byte, UInt64>();
        m_eTypeToday = EEnChouType.EECT_YYL;
        m_oMaxStar = new SortedDictionary<ushort, uint>();
        m_dwChangeTypeTimes = 0;
        m_dwDayPassed = 0;
    }

    /// <summary>
    /// Empties the three dictionaries in place and restores the constructor's scalar defaults,
    /// including the EECT_YYL type.
    /// </summary>
    public override void Clear()
    {
        m_nPlayedCount = 0;
        m_oLastLevel.Clear();
        m_oCanSaoDang.Clear();
        m_eTypeToday = EEnChouType.EECT_YYL;
        m_oMaxStar.Clear();
        m_dwChangeTypeTimes = 0;
        m_dwDayPassed = 0;
    }

    public override CData CreateData()
    {
        return new EnChouInfo();
    }

    /// <summary>
    /// The copy's three dictionaries are new instances from CreateData, filled by UnMarshal, so
    /// nothing is shared with the source.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oOctetsStream = new COctetsStream();
        CData rNewData = this.CreateData();
        oOctetsStream.Marshal(this);
        oOctetsStream.UnMarshal(rNewData);
        return rNewData;
    }

    /// <summary>
    /// The wire order is count, last-level map, sweep map, type, max-star map, change count, day
    /// count; UnMarshal mirrors it.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_nPlayedCount);
        oos.Marshal(m_oLastLevel);
        oos.Marshal(m_oCanSaoDang);
        oos.Marshal(m_eTypeToday);
        oos.Marshal(m_oMaxStar);
        oos.Marshal(m_dwChangeTypeTimes);
        oos.Marshal(m_dwDayPassed);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_nPlayedCount);
        oos.UnMarshal(m_oLastLevel);
        oos.UnMarshal(m_oCanSaoDang);
        oos.UnMarshal(ref m_eTypeToday);
        oos.UnMarshal(m_oMaxStar);
        oos.UnMarshal(ref m_dwChangeTypeTimes);
        oos.UnMarshal(ref m_dwDayPassed);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oCSB = (CStringBuilder)sb;
        oCSB.Marshal("EnChouInfo{");
        oCSB.Marshal("m_nPlayedCount = ");
        oCSB.Marshal(m_nPlayedCount);

        oCSB.Marshal(", m_oLastLevel = ");
        oCSB.Marshal(m_oLastLevel);
        oCSB.Marshal(", m_oCanSaoDang = ");
        oCSB.Marshal(m_oCanSaoDang);

        oCSB.Marshal(", m_eTypeToday = ");
        oCSB.Marshal(m_eTypeToday.ToString());

        oCSB.Marshal(", m_oMaxStar = ");
        oCSB.Marshal(m_oMaxStar);

        oCSB.Marshal(", m_dwChangeTypeTimes = ");
        oCSB.Marshal(m_dwChangeTypeTimes);

        oCSB.Marshal(", m_dwDayPassed = ");
        oCSB.Marshal(m_dwDayPassed);
        oCSB.Marshal("}");
        return sb;
    }
}
#endregion
