/*
 * Holds six ulong YuanBao counters split by source, purchased versus system-present, with matching
 * usage counters and a pair for RedPacket. It also carries the standard CData clear, clone and
 * serialization. The class stores counts only and computes no balance from them. Marshal and
 * UnMarshal move the six values in declaration order, and MarshalString prints them as name =
 * value pairs.
 */
using OBBENOR;

public class YuanBao : CData
{
    /// <summary>
    /// ulong allows values past 4294967295, the limit of the uint YuanBao fields in
    /// XinMaChargeReward, so copying a total from here into those fields can overflow.
    /// </summary>
    public ulong m_qwPurchaseYuanBao;
    public ulong m_qwSystemPresentYuanBao;
    public ulong m_qwUseSystemYuanBao;
    public ulong m_qwUsePurchaseYuanBao;
    public ulong m_qwPurchaseRedPacket;
    public ulong m_qwUseRedPacket;
    public YuanBao()
    {
        m_qwPurchaseYuanBao = 0;
        m_qwSystemPresentYuanBao = 0;
        m_qwUseSystemYuanBao = 0;
        m_qwUsePurchaseYuanBao = 0;
        m_qwPurchaseRedPacket = 0;
        m_qwUseRedPacket = 0;
    }

    /// <summary>
    /// Sets all six counters back to 0, matching the constructor.
    /// </summary>
    public override void Clear()
    {
        m_qwPurchaseYuanBao = 0;
        m_qwSystemPresentYuanBao = 0;
        m_qwUseSystemYuanBao = 0;
        m_qwUsePurchaseYuanBao = 0;
        m_qwPurchaseRedPacket = 0;
        m_qwUseRedPacket = 0;
    }

    public override CData CreateData()
    {
        return new YuanBao();
    }

    /// <summary>
    /// Copies by marshaling into a fresh stream and unmarshaling into a new YuanBao from
    /// CreateData.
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
        os_real.Marshal(m_qwPurchaseYuanBao);    
        os_real.Marshal(m_qwSystemPresentYuanBao);    
        os_real.Marshal(m_qwUseSystemYuanBao);    
        os_real.Marshal(m_qwUsePurchaseYuanBao);    
        os_real.Marshal(m_qwPurchaseRedPacket);    
        os_real.Marshal(m_qwUseRedPacket);    

        return os;
    }

    /// <summary>
    /// Reads the six counters in the exact order Marshal writes them; a mismatch would put, for
    /// example, the system-present value into the purchase field.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os_real = (COctetsStream)os;
        os_real.UnMarshal(ref m_qwPurchaseYuanBao);    
        os_real.UnMarshal(ref m_qwSystemPresentYuanBao);    
        os_real.UnMarshal(ref m_qwUseSystemYuanBao);    
        os_real.UnMarshal(ref m_qwUsePurchaseYuanBao);    
        os_real.UnMarshal(ref m_qwPurchaseRedPacket);    
        os_real.UnMarshal(ref m_qwUseRedPacket);    

        return os;
    }   


    /// <summary>
    /// Prints the counters in declaration order, wrapped as YuanBao{...}.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder sb_real = (CStringBuilder)sb;
        sb_real.Marshal("YuanBao{");
        sb_real.Marshal("m_qwPurchaseYuanBao = "); sb_real.Marshal(m_qwPurchaseYuanBao);    
        sb_real.Marshal(", m_qwSystemPresentYuanBao = "); sb_real.Marshal(m_qwSystemPresentYuanBao);    
        sb_real.Marshal(", m_qwUseSystemYuanBao = "); sb_real.Marshal(m_qwUseSystemYuanBao);    
        sb_real.Marshal(", m_qwUsePurchaseYuanBao = "); sb_real.Marshal(m_qwUsePurchaseYuanBao);    
        sb_real.Marshal(", m_qwPurchaseRedPacket = "); sb_real.Marshal(m_qwPurchaseRedPacket);    
        sb_real.Marshal(", m_qwUseRedPacket = "); sb_real.Marshal(m_qwUseRedPacket);    
        sb_real.Marshal("}");
        return sb;
    }     

}
