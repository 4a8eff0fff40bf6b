/* DO NOT EDIT. THIS FILE IS AUTO GENERATED. */


public class ArenaPurchaseConf : OBBENOR.CData
{
    public uint m_dwPurchaseID;
    public uint m_dwDayArenaTimes;
    public uint m_dwArenaFightTime;
    public uint m_dwArenaRevengeCost;

    public ArenaPurchaseConf()
    { 
        m_dwPurchaseID = 0;
        m_dwDayArenaTimes = 0;
        m_dwArenaFightTime = 0;
        m_dwArenaRevengeCost = 0;
    }

    public override void Clear() 
    { 
        m_dwPurchaseID = 0;
        m_dwDayArenaTimes = 0;
        m_dwArenaFightTime = 0;
        m_dwArenaRevengeCost = 0;
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new ArenaPurchaseConf();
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

        os.Marshal(m_dwPurchaseID);
        os.Marshal(m_dwDayArenaTimes);
        os.Marshal(m_dwArenaFightTime);
        os.Marshal(m_dwArenaRevengeCost);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        os.UnMarshal(ref m_dwPurchaseID);
        os.UnMarshal(ref m_dwDayArenaTimes);
        os.UnMarshal(ref m_dwArenaFightTime);
        os.UnMarshal(ref m_dwArenaRevengeCost);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("ArenaPurchaseConf{");
        sb.Marshal("m_dwPurchaseID = ");      sb.Marshal(m_dwPurchaseID);
        sb.Marshal(", m_dwDayArenaTimes = ");      sb.Marshal(m_dwDayArenaTimes);
        sb.Marshal(", m_dwArenaFightTime = ");      sb.Marshal(m_dwArenaFightTime);
        sb.Marshal(", m_dwArenaRevengeCost = ");      sb.Marshal(m_dwArenaRevengeCost);
        sb.Marshal("}");
        return isb;
    }
} 
