/*
 * Carries one weapon's state: its id, level, star and breakthrough counts, the hero it is equipped
 * on, and a nested GodcastInfo. Serialization goes through COctetsStream for binary and
 * CStringBuilder for text. Marshal writes the five numbers and then the nested object, UnMarshal
 * reads them back in the same order, and Clone copies by running that round trip into a new
 * instance.
 */
using OBBENOR;

public class WeaponInfo : CData
{
    public uint m_dwID;		// 唯一id
    public ushort m_wLevel;		// 等级
    public ushort m_wStarCount;		// 升星数
    public uint m_dwEquippedHeroID;		// 装备的英雄id
    public ushort m_wBreakThroughStar;		// 突破星数
    /// <summary>
    /// Created in the constructor and never reassigned by this class; Clear resets it in place, so
    /// Marshal and UnMarshal use it without a null check.
    /// </summary>
    public GodcastInfo m_oGodcastInfo;
    public WeaponInfo()
    {
        m_dwID = 0;
        m_wLevel = 0;
        m_wStarCount = 0;
        m_dwEquippedHeroID = 0;
        m_wBreakThroughStar = 0;
        m_oGodcastInfo = new GodcastInfo();
    }

    public override void Clear()
    {
        m_dwID = 0;
        m_wLevel = 0;
        m_wStarCount = 0;
        m_dwEquippedHeroID = 0;
        m_wBreakThroughStar = 0;
        m_oGodcastInfo.Clear();
    }

    public override CData CreateData()
    {
        return new WeaponInfo();
    }

    /// <summary>
    /// Copies via a Marshal/UnMarshal round trip into a new WeaponInfo, so the nested GodcastInfo
    /// is copied through its own serialization rather than shared.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream f = new COctetsStream();
        CData r = CreateData();
        f.Marshal(this);
        f.UnMarshal(r);
        return r;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os_real = (COctetsStream)os;
        // Field types pick the Marshal overload: the id and hero id are uint, the level and star
        // fields ushort, so changing a type changes both this and UnMarshal.
        os_real.Marshal(m_dwID);    
        os_real.Marshal(m_wLevel);    
        os_real.Marshal(m_wStarCount);    
        os_real.Marshal(m_dwEquippedHeroID);    
        os_real.Marshal(m_wBreakThroughStar);    
        os_real.Marshal(m_oGodcastInfo);    

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os_real = (COctetsStream)os;
        os_real.UnMarshal(ref m_dwID);    
        os_real.UnMarshal(ref m_wLevel);    
        os_real.UnMarshal(ref m_wStarCount);    
        os_real.UnMarshal(ref m_dwEquippedHeroID);    
        os_real.UnMarshal(ref m_wBreakThroughStar);    
        // Read into the existing nested instance rather than reassigning the field, and it must
        // stay last to match Marshal.
        os_real.UnMarshal(m_oGodcastInfo);    

        return os;
    }   


    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder sb_real = (CStringBuilder)sb;
        sb_real.Marshal("WeaponInfo{");
        sb_real.Marshal("m_dwID = "); sb_real.Marshal(m_dwID);    
        sb_real.Marshal(", m_wLevel = "); sb_real.Marshal(m_wLevel);    
        sb_real.Marshal(", m_wStarCount = "); sb_real.Marshal(m_wStarCount);    
        sb_real.Marshal(", m_dwEquippedHeroID = "); sb_real.Marshal(m_dwEquippedHeroID);    
        sb_real.Marshal(", m_wBreakThroughStar = "); sb_real.Marshal(m_wBreakThroughStar);    
        sb_real.Marshal(", m_oGodcastInfo = "); sb_real.Marshal(m_oGodcastInfo);    
        sb_real.Marshal("}");
        return sb;
    }     

}
