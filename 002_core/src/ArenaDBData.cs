/* DO NOT EDIT. THIS FILE IS AUTO GENERATED. */

using System.Collections.Generic; 

public class ArenaDBData : OBBENOR.CData
{
    public uint m_dwArenaWinCount;
    public uint m_dwArenaRank;
    public uint m_dwLastArenaRank;
    public uint m_dwMaxRank;
    public uint m_dwRaiseRank;
    public System.Collections.Generic.List<uint> m_oArenaDefenceHeros; // 竞技场防守阵位
    public System.Collections.Generic.List<ArenaBattleInfo> m_oArenaBattleInfoList;

    public ArenaDBData()
    { 
        m_dwArenaWinCount = 0;
        m_dwArenaRank = 0;
        m_dwLastArenaRank = 0;
        m_dwMaxRank = 0;
        m_dwRaiseRank = 0;
        m_oArenaDefenceHeros = new System.Collections.Generic.List<uint>();
        m_oArenaBattleInfoList = new System.Collections.Generic.List<ArenaBattleInfo>();
    }

    public override void Clear() 
    { 
        m_dwArenaWinCount = 0;
        m_dwArenaRank = 0;
        m_dwLastArenaRank = 0;
        m_dwMaxRank = 0;
        m_dwRaiseRank = 0;
        m_oArenaDefenceHeros.Clear();
        m_oArenaBattleInfoList.Clear();
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new ArenaDBData();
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

        os.Marshal(m_dwArenaWinCount);
        os.Marshal(m_dwArenaRank);
        os.Marshal(m_dwLastArenaRank);
        os.Marshal(m_dwMaxRank);
        os.Marshal(m_dwRaiseRank);
        os.Marshal(m_oArenaDefenceHeros);
        os.Marshal(m_oArenaBattleInfoList);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        os.UnMarshal(ref m_dwArenaWinCount);
        os.UnMarshal(ref m_dwArenaRank);
        os.UnMarshal(ref m_dwLastArenaRank);
        os.UnMarshal(ref m_dwMaxRank);
        os.UnMarshal(ref m_dwRaiseRank);
        os.UnMarshal(m_oArenaDefenceHeros);
        os.UnMarshal(m_oArenaBattleInfoList);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("ArenaDBData{");
        sb.Marshal("m_dwArenaWinCount = ");      sb.Marshal(m_dwArenaWinCount);
        sb.Marshal(", m_dwArenaRank = ");      sb.Marshal(m_dwArenaRank);
        sb.Marshal(", m_dwLastArenaRank = ");      sb.Marshal(m_dwLastArenaRank);
        sb.Marshal(", m_dwMaxRank = ");      sb.Marshal(m_dwMaxRank);
        sb.Marshal(", m_dwRaiseRank = ");      sb.Marshal(m_dwRaiseRank);
        sb.Marshal(", m_oArenaDefenceHeros = ");      sb.Marshal(m_oArenaDefenceHeros);
        sb.Marshal(", m_oArenaBattleInfoList = ");      sb.Marshal(m_oArenaBattleInfoList);
        sb.Marshal("}");
        return isb;
    }
} 
