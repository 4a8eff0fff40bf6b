/* DO NOT EDIT. THIS FILE IS AUTO GENERATED. */


public class ArenaMainData : OBBENOR.CData
{
    public uint m_dwArenaFightTimes;
    public uint m_dwLastFightTime;
    public uint m_dwResetFightCDCount;
    public uint m_dwAddFightTimesCount;
    public byte m_btShowBonus;
    public ulong m_qwBonusYuanbao;
    public bool m_bNotFirst; //不是第一次进入竞技场

    public ArenaMainData()
    { 
        m_dwArenaFightTimes = 0;
        m_dwLastFightTime = 0;
        m_dwResetFightCDCount = 0;
        m_dwAddFightTimesCount = 0;
        m_btShowBonus = 0;
        m_qwBonusYuanbao = 0;
        m_bNotFirst = false;
    }

    public override void Clear() 
    { 
        m_dwArenaFightTimes = 0;
        m_dwLastFightTime = 0;
        m_dwResetFightCDCount = 0;
        m_dwAddFightTimesCount = 0;
        m_btShowBonus = 0;
        m_qwBonusYuanbao = 0;
        m_bNotFirst = false;
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new ArenaMainData();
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

        os.Marshal(m_dwArenaFightTimes);
        os.Marshal(m_dwLastFightTime);
        os.Marshal(m_dwResetFightCDCount);
        os.Marshal(m_dwAddFightTimesCount);
        os.Marshal(m_btShowBonus);
        os.Marshal(m_qwBonusYuanbao);
        os.Marshal(m_bNotFirst);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        os.UnMarshal(ref m_dwArenaFightTimes);
        os.UnMarshal(ref m_dwLastFightTime);
        os.UnMarshal(ref m_dwResetFightCDCount);
        os.UnMarshal(ref m_dwAddFightTimesCount);
        os.UnMarshal(ref m_btShowBonus);
        os.UnMarshal(ref m_qwBonusYuanbao);
        os.UnMarshal(ref m_bNotFirst);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("ArenaMainData{");
        sb.Marshal("m_dwArenaFightTimes = ");      sb.Marshal(m_dwArenaFightTimes);
        sb.Marshal(", m_dwLastFightTime = ");      sb.Marshal(m_dwLastFightTime);
        sb.Marshal(", m_dwResetFightCDCount = ");      sb.Marshal(m_dwResetFightCDCount);
        sb.Marshal(", m_dwAddFightTimesCount = ");      sb.Marshal(m_dwAddFightTimesCount);
        sb.Marshal(", m_btShowBonus = ");      sb.Marshal(m_btShowBonus);
        sb.Marshal(", m_qwBonusYuanbao = ");      sb.Marshal(m_qwBonusYuanbao);
        sb.Marshal(", m_bNotFirst = ");      sb.Marshal(m_bNotFirst);
        sb.Marshal("}");
        return isb;
    }
} 
