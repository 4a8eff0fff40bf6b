/*
 * Groups a level number, one nested ItemChangeInfo and a signed and an unsigned amount. The nested
 * item is written and read through the stream's object overloads between the level and the
 * amounts, so its encoding sits inside this record's byte sequence.
 */
using OBBENOR;

public class NeidanRefineCostCfg : CData
{
    public uint m_dwRefineLevel;
    public ItemChangeInfo m_oItem;
    public int m_nGold;
    public uint m_dwYuanbao;

    public NeidanRefineCostCfg()
    {
        m_dwRefineLevel = 0u;
        m_oItem = new ItemChangeInfo();
        m_nGold = 0;
        m_dwYuanbao = 0u;
    }

    public override void Clear()
    {
        m_dwRefineLevel = 0u;
        // Clears the nested item in place instead of allocating a new one, so the instance built
        // by the constructor is kept for the object's whole life unless a caller replaces the
        // public field.
        m_oItem.Clear();
        m_nGold = 0;
        m_dwYuanbao = 0u;
    }

    public override CData CreateData()
    {
        return new NeidanRefineCostCfg();
    }

    public override CData Clone()
    {
        IOctetsStream stream = new COctetsStream();
        CData copy = CreateData();
        stream.Marshal(this);
        stream.UnMarshal(copy);
        return copy;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        os.Marshal(m_dwRefineLevel);
        os.Marshal(m_oItem);
        os.Marshal(m_nGold);
        os.Marshal(m_dwYuanbao);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_dwRefineLevel);
        os.UnMarshal(m_oItem);
        os.UnMarshal(ref m_nGold);
        os.UnMarshal(ref m_dwYuanbao);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("NeidanRefineCostCfg{");
        sb.Marshal("m_dwRefineLevel = ");
        sb.Marshal(m_dwRefineLevel);
        sb.Marshal(", m_oItem = ");
        sb.Marshal(m_oItem);
        sb.Marshal(", m_nGold = ");
        sb.Marshal(m_nGold);
        sb.Marshal(", m_dwYuanbao = ");
        sb.Marshal(m_dwYuanbao);
        sb.Marshal("}");
        return sb;
    }
}
