/*
 * Holds an ID, a role ID and a list of YokeBuffEffect values, and copies itself through the byte
 * stream. Clone marshals this object into a fresh COctetsStream, then unmarshals those bytes into
 * a new instance made by CreateData. Marshal and UnMarshal must walk the fields in the same order,
 * and any field left out of them is lost on Clone.
 */
using System.Collections.Generic;

/// <summary>
/// One row of YokeBuffEffectTable: the attribute effects a yoke skill gives, per yoke level.
/// </summary>
public class YokeBuffEffectCfg : OBBENOR.CData
{
    public uint m_dwID;
    public uint m_dwRoleID;
    public List<YokeBuffEffect> m_oEffects = new List<YokeBuffEffect>();

    public YokeBuffEffectCfg()
    { 
        m_dwID = 0;
        m_dwRoleID = 0;
    }

    public override void Clear() 
    { 
        m_dwID = 0;
        m_dwRoleID = 0;
        // The list is emptied in place rather than replaced, so code holding a reference to it
        // sees it empty too.
        m_oEffects.Clear();
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new YokeBuffEffectCfg();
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

        os.Marshal(m_dwID);
        os.Marshal(m_dwRoleID);
        os.Marshal(m_oEffects);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        // Reads in write order: ID, role ID, then effects; swapping two reads would shift every
        // later value.
        os.UnMarshal(ref m_dwID);
        os.UnMarshal(ref m_dwRoleID);
        os.UnMarshal(m_oEffects);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("YokeBuffEffectCfg{");
        sb.Marshal("m_dwID = ");      sb.Marshal(m_dwID);
        sb.Marshal(", m_dwRoleID = ");      sb.Marshal(m_dwRoleID);
        sb.Marshal(", m_oEffects = ");      sb.Marshal(m_oEffects);
        sb.Marshal("}");
        return isb;
    }
}
