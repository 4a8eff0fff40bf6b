/*
 * Defines one reward tier by a level range, a range of past total pay, a needed pay amount and a
 * drop ID, as a CData record. The min and max pairs are stored as given; nothing here checks that
 * min is at most max or that any value falls inside them. Instances sit in the item list of
 * DailyPayRewardCfg and are serialized through COctetsStream in the field order shared by Marshal
 * and UnMarshal.
 */
using OBBENOR;

public class DailyPayRewardItemCfg : CData
{
    public ushort m_wMinLevel;
    public ushort m_wMaxLevel;
    public uint m_dwMinPastTotalPay;
    public uint m_dwMaxPastTotalPay;
    public uint m_dwNeedPay;
    public uint m_dwDropID;

    public DailyPayRewardItemCfg()
    {
        m_wMinLevel = 0;
        m_wMaxLevel = 0;
        m_dwMinPastTotalPay = 0;
        m_dwMaxPastTotalPay = 0;
        m_dwNeedPay = 0;
        m_dwDropID = 0;
    }
    public override void Clear()
    {
        m_wMinLevel = 0;
        m_wMaxLevel = 0;
        m_dwMinPastTotalPay = 0;
        m_dwMaxPastTotalPay = 0;
        m_dwNeedPay = 0;
        m_dwDropID = 0;
    }
    public override CData CreateData()
    {
        return new DailyPayRewardItemCfg();
    }
    public override CData Clone()
    {
        COctetsStream buff = new COctetsStream();
        CData targetObj = CreateData();
        buff.Marshal((CData)this);
        buff.UnMarshal(targetObj);

        return targetObj;		
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        // Level bounds are ushort and pay bounds are uint, and each Marshal overload is picked by
        // the field's type. UnMarshal must therefore read the same types in the same order.
        buff.Marshal(m_wMinLevel);
        buff.Marshal(m_wMaxLevel);
        buff.Marshal(m_dwMinPastTotalPay);
        buff.Marshal(m_dwMaxPastTotalPay);
        buff.Marshal(m_dwNeedPay);
        buff.Marshal(m_dwDropID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        buff.UnMarshal(ref m_wMinLevel);
        buff.UnMarshal(ref m_wMaxLevel);
        buff.UnMarshal(ref m_dwMinPastTotalPay);
        buff.UnMarshal(ref m_dwMaxPastTotalPay);
        buff.UnMarshal(ref m_dwNeedPay);
        buff.UnMarshal(ref m_dwDropID);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder rt = (CStringBuilder)sb;
        rt.Marshal("DailyPayRewardItemCfg{");
        rt.Marshal("m_wMinLevel = ");
        rt.Marshal(m_wMinLevel);
        rt.Marshal(", m_wMaxLevel = ");
        rt.Marshal(m_wMaxLevel);
        rt.Marshal(", m_dwMinPastTotalPay = ");
        rt.Marshal(m_dwMinPastTotalPay);
        rt.Marshal(", m_dwMaxPastTotalPay = ");
        rt.Marshal(m_dwMaxPastTotalPay);
        rt.Marshal(", m_dwNeedPay = ");
        rt.Marshal(m_dwNeedPay);
        rt.Marshal(", m_dwDropID = ");
        rt.Marshal(m_dwDropID);
        rt.Marshal("}");
        return sb;
    }
}
