/* DO NOT EDIT. THIS FILE IS AUTO GENERATED. */


public class ArenaBattleInfo : OBBENOR.CData
{
    public uint m_dwHeadImageID;
    public ushort m_wLevel;
    public uint m_dwBattleTime;
    public string m_strEnemyName;
    public ulong m_qwEnemyAccountID;
    public byte m_btBeAttacked;
    public byte m_btBeWinner;
    public byte m_btIsRevenge;
    public byte m_btIsRead;
    public uint m_dwHeadFrameID;

    public ArenaBattleInfo()
    { 
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_dwBattleTime = 0;
        m_strEnemyName = "";
        m_qwEnemyAccountID = 0;
        m_btBeAttacked = 0;
        m_btBeWinner = 0;
        m_btIsRevenge = 0;
        m_btIsRead = 0;
        m_dwHeadFrameID = 0;
    }

    public override void Clear() 
    { 
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_dwBattleTime = 0;
        m_strEnemyName = "";
        m_qwEnemyAccountID = 0;
        m_btBeAttacked = 0;
        m_btBeWinner = 0;
        m_btIsRevenge = 0;
        m_btIsRead = 0;
        m_dwHeadFrameID = 0;
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new ArenaBattleInfo();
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

        os.Marshal(m_dwHeadImageID);
        os.Marshal(m_wLevel);
        os.Marshal(m_dwBattleTime);
        os.Marshal(m_strEnemyName);
        os.Marshal(m_qwEnemyAccountID);
        os.Marshal(m_btBeAttacked);
        os.Marshal(m_btBeWinner);
        os.Marshal(m_btIsRevenge);
        os.Marshal(m_btIsRead);
        os.Marshal(m_dwHeadFrameID);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        os.UnMarshal(ref m_dwHeadImageID);
        os.UnMarshal(ref m_wLevel);
        os.UnMarshal(ref m_dwBattleTime);
        os.UnMarshal(ref m_strEnemyName);
        os.UnMarshal(ref m_qwEnemyAccountID);
        os.UnMarshal(ref m_btBeAttacked);
        os.UnMarshal(ref m_btBeWinner);
        os.UnMarshal(ref m_btIsRevenge);
        os.UnMarshal(ref m_btIsRead);
        os.UnMarshal(ref m_dwHeadFrameID);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("ArenaBattleInfo{");
        sb.Marshal("m_dwHeadImageID = ");      sb.Marshal(m_dwHeadImageID);
        sb.Marshal(", m_wLevel = ");      sb.Marshal(m_wLevel);
        sb.Marshal(", m_dwBattleTime = ");      sb.Marshal(m_dwBattleTime);
        sb.Marshal(", m_strEnemyName = ");      sb.Marshal(m_strEnemyName);
        sb.Marshal(", m_qwEnemyAccountID = ");      sb.Marshal(m_qwEnemyAccountID);
        sb.Marshal(", m_btBeAttacked = ");      sb.Marshal(m_btBeAttacked);
        sb.Marshal(", m_btBeWinner = ");      sb.Marshal(m_btBeWinner);
        sb.Marshal(", m_btIsRevenge = ");      sb.Marshal(m_btIsRevenge);
        sb.Marshal(", m_btIsRead = ");      sb.Marshal(m_btIsRead);
        sb.Marshal(", m_dwHeadFrameID = ");      sb.Marshal(m_dwHeadFrameID);
        sb.Marshal("}");
        return isb;
    }
} 
