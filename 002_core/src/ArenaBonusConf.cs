/* DO NOT EDIT. THIS FILE IS AUTO GENERATED. */

using System.Collections.Generic; 

public class ArenaBonusConf : OBBENOR.CData
{
    public uint m_dwBonusID;
    public uint m_dwMinRank;
    public uint m_dwMaxRank;
    public int m_nBonusGold;
    public ulong m_qwBonusYuanbao;
    public System.Collections.Generic.SortedDictionary<uint, ushort> m_oBonusItem;

    public ArenaBonusConf()
    { 
        m_dwBonusID = 0;
        m_dwMinRank = 0;
        m_dwMaxRank = 0;
        m_nBonusGold = 0;
        m_qwBonusYuanbao = 0;
        m_oBonusItem = new System.Collections.Generic.SortedDictionary<uint, ushort>();
    }

    public override void Clear() 
    { 
        m_dwBonusID = 0;
        m_dwMinRank = 0;
        m_dwMaxRank = 0;
        m_nBonusGold = 0;
        m_qwBonusYuanbao = 0;
        m_oBonusItem.Clear();
    }

    public override OBBENOR.CData CreateData() 
    { 
        return new ArenaBonusConf();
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

        os.Marshal(m_dwBonusID);
        os.Marshal(m_dwMinRank);
        os.Marshal(m_dwMaxRank);
        os.Marshal(m_nBonusGold);
        os.Marshal(m_qwBonusYuanbao);
        os.Marshal(m_oBonusItem);
        return ios;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream ios)
    { 
        COctetsStream os = (COctetsStream)ios;

        os.UnMarshal(ref m_dwBonusID);
        os.UnMarshal(ref m_dwMinRank);
        os.UnMarshal(ref m_dwMaxRank);
        os.UnMarshal(ref m_nBonusGold);
        os.UnMarshal(ref m_qwBonusYuanbao);
        os.UnMarshal(m_oBonusItem);
        return ios;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder isb) 
    { 
        CStringBuilder sb = (CStringBuilder)isb;

        sb.Marshal("ArenaBonusConf{");
        sb.Marshal("m_dwBonusID = ");      sb.Marshal(m_dwBonusID);
        sb.Marshal(", m_dwMinRank = ");      sb.Marshal(m_dwMinRank);
        sb.Marshal(", m_dwMaxRank = ");      sb.Marshal(m_dwMaxRank);
        sb.Marshal(", m_nBonusGold = ");      sb.Marshal(m_nBonusGold);
        sb.Marshal(", m_qwBonusYuanbao = ");      sb.Marshal(m_qwBonusYuanbao);
        sb.Marshal(", m_oBonusItem = ");      sb.Marshal(m_oBonusItem);
        sb.Marshal("}");
        return isb;
    }
} 
