/*
 * Holds a role ID and a map from uint keys to lists of uint skill IDs. It serializes and clones
 * like the other config rows: Clone writes this object to a COctetsStream and reads the bytes back
 * into a new instance, so only what Marshal writes survives.
 */
using System.Collections.Generic;

/// <summary>
/// One role's row of YokeSkillTable: the yoke skill IDs unlocked by each yoke condition.
/// </summary>
public class YokeSkillCfg : OBBENOR.CData
{
    public uint m_dwRoleID;
    /// <summary>
    /// SortedDictionary keeps keys ascending, so the map is marshalled and printed from the
    /// smallest key up; keys added as 3 then 1 come out as 1, 3.
    /// </summary>
    public SortedDictionary<uint, List<uint>> m_oYokeSkillMap = new SortedDictionary<uint, List<uint>>();

    public YokeSkillCfg()
    { 
        m_dwRoleID = 0;
    }

    public override void Clear() 
    { 
        m_dwRoleID = 0;
        m_oYokeSkillMap.Clear();
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new YokeSkillCfg();
    }

    public override OBBENOR.CData Clone() 
    { 
        COctetsStream os = new COctetsStream();

        OBBENOR.CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);

        return data;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream ios) 
    { 
        COctetsStream os = (COctetsStream)ios;

        os.Marshal(m_dwRoleID);
        os.Marshal(m_oYokeSkillMap);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        os.UnMarshal(ref m_dwRoleID);
        os.UnMarshal(m_oYokeSkillMap);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("YokeSkillCfg{");
        sb.Marshal("m_dwRoleID = ");      sb.Marshal(m_dwRoleID);
        sb.Marshal(", m_oYokeSkillMap = ");      sb.Marshal(m_oYokeSkillMap);
        sb.Marshal("}");
        return isb;
    }
}
