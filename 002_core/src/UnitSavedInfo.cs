/*
 * Holds a uint, a float and a nested HeroAttributes object as a serializable record. The two
 * scalars are zeroed and handled directly. The nested object is built once in the constructor, and
 * after that it is reset, written, read and printed through its own methods.
 */
using OBBENOR;

public class UnitSavedInfo : CData
{
    public uint m_dwHP;				// 当前英雄血量
    /// <summary>
    /// Stored separately from m_dwHP. Nothing here derives one value from the other or keeps the
    /// two in step.
    /// </summary>
    public float m_fHPPercent;			// 当前英雄血量百分比
    public HeroAttributes m_oSkillInfo;		// 保存的技能信息

    public UnitSavedInfo()
    {
        m_dwHP = 0;
        m_fHPPercent = 0f;
        m_oSkillInfo = new HeroAttributes();
    }

    public override void Clear()
    {
        m_dwHP = 0;
        m_fHPPercent = 0f;
        m_oSkillInfo.Clear();
    }

    public override CData CreateData()
    {
        return new UnitSavedInfo();
    }

    public override CData Clone()
    {
        CData oKey = CreateData();
        COctetsStream oTmpData = new COctetsStream();
        oTmpData.Marshal(this);
        oTmpData.UnMarshal(oKey);
        return oKey;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_dwHP);
        o.Marshal(m_fHPPercent);
        o.Marshal(m_oSkillInfo);

        return os;
    }
    /// <summary>
    /// Fills the existing m_oSkillInfo in place after reading the two scalars, matching the order
    /// Marshal used.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_dwHP);
        o.UnMarshal(ref m_fHPPercent);
        o.UnMarshal(m_oSkillInfo);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("UnitSavedInfo{");
        o.Marshal("m_dwHP = ");
        o.Marshal(m_dwHP);
        o.Marshal(", m_fHPPercent = ");
        o.Marshal(m_fHPPercent);
        o.Marshal(", m_oSkillInfo = ");
        o.Marshal(m_oSkillInfo);
        o.Marshal("}");
        return sb;
    }
}
