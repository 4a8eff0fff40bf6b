/*
 * Holds one configuration record of seven numeric fields and converts it to and from a
 * COctetsStream byte stream and to readable text. Marshal and UnMarshal walk the fields in one
 * fixed order. Clone copies a record by writing it into a fresh stream and reading it back into a
 * new instance from CreateData, so adding a field means changing all of these together.
 */
using System;
using OBBENOR;

public class EnemyHeadConfig : CData
{
    //范围
    public byte m_btEnemyHeadLevel;
    public UInt16 m_wEnemyHeadCount;
    //掉落
    public UInt16 m_wMapID;
    public UInt32 m_dwBossID;
    public UInt32 m_dwGuildContribution;
    public UInt32 m_dwGuildExp;
    //保卫开封掉落表里的物品
    public UInt32 m_dwDefendBossDropID;

    public EnemyHeadConfig()
    {
        m_btEnemyHeadLevel = 0;
        m_wEnemyHeadCount = 0;
        m_wMapID = 0;
        m_dwBossID = 0;
        m_dwGuildContribution = 0;
        m_dwGuildExp = 0;
        m_dwDefendBossDropID = 0;
    }

    /// <summary>
    /// Sets exactly the defaults the constructor sets, so a cleared instance can be reused as if it
    /// were newly built.
    /// </summary>
    public override void Clear()
    {
        m_btEnemyHeadLevel = 0;
        m_wEnemyHeadCount = 0;
        m_wMapID = 0;
        m_dwBossID = 0;
        m_dwGuildContribution = 0;
        m_dwGuildExp = 0;
        m_dwDefendBossDropID = 0;
    }

    public override CData CreateData()
    {
        return new EnemyHeadConfig();
    }

    /// <summary>
    /// Copies by serializing: every field is written and then read back into the new object. The
    /// copy is only as complete as Marshal and UnMarshal are, so a field left out of either comes
    /// back as zero.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    /// <summary>
    /// Writes a byte, two 16-bit values and four 32-bit values in this order, and UnMarshal must
    /// read the same widths in the same order or every later field shifts. The stream must be a
    /// COctetsStream, since the explicit cast throws for any other IOctetsStream.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_btEnemyHeadLevel);
        oos.Marshal(m_wEnemyHeadCount);
        oos.Marshal(m_wMapID);
        oos.Marshal(m_dwBossID);
        oos.Marshal(m_dwGuildContribution);
        oos.Marshal(m_dwGuildExp);
        oos.Marshal(m_dwDefendBossDropID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_btEnemyHeadLevel);
        oos.UnMarshal(ref m_wEnemyHeadCount);
        oos.UnMarshal(ref m_wMapID);
        oos.UnMarshal(ref m_dwBossID);
        oos.UnMarshal(ref m_dwGuildContribution);
        oos.UnMarshal(ref m_dwGuildExp);
        oos.UnMarshal(ref m_dwDefendBossDropID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("EnemyHeadConfig{");
        oos.Marshal("m_btEnemyHeadLevel = ");
        // The cast routes the level byte through the int overload so it prints as a number.
        oos.Marshal((int)m_btEnemyHeadLevel);
        oos.Marshal(", m_wEnemyHeadCount = ");
        oos.Marshal(m_wEnemyHeadCount);
        oos.Marshal(", m_wMapID = ");
        oos.Marshal(m_wMapID);
        oos.Marshal(", m_dwBossID = ");
        oos.Marshal(m_dwBossID);
        oos.Marshal(", m_dwGuildContribution = ");
        oos.Marshal(m_dwGuildContribution);
        oos.Marshal(", m_dwGuildExp = ");
        oos.Marshal(m_dwGuildExp);
        oos.Marshal(", m_dwDefendBossDropID = ");
        oos.Marshal(m_dwDefendBossDropID);
        oos.Marshal("}");
        return sb;
    }
}
