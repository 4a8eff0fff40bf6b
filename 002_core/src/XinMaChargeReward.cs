/*
 * Records one charge and the YuanBao it produced: the amount charged in fen and three uint YuanBao
 * figures. These are plain counters with no logic linking them. Serialization writes and reads the
 * four fields in declaration order, and Clone copies through a Marshal/UnMarshal round trip.
 */
using OBBENOR;

public class XinMaChargeReward : CData
{
    /// <summary>
    /// Since a fen is a hundredth of a yuan, a 6 yuan charge is stored as 600; uint caps this at
    /// 4294967295 fen.
    /// </summary>
    public uint m_dwChargeFen;		// 充值金额，单位分
    public uint m_dwYuanBao;		// 本次获得元宝数
    public uint m_dwRewardYuanBao;
    public uint m_dwNormalRewardYuanBao;
    public XinMaChargeReward()
    {
        m_dwChargeFen = 0;
        m_dwYuanBao = 0;
        m_dwRewardYuanBao = 0;
        m_dwNormalRewardYuanBao = 0;
    }

    /// <summary>
    /// Resets every field to 0, the same state the constructor produces.
    /// </summary>
    public override void Clear()
    {
        m_dwChargeFen = 0;
        m_dwYuanBao = 0;
        m_dwRewardYuanBao = 0;
        m_dwNormalRewardYuanBao = 0;
    }

    public override CData CreateData()
    {
        return new XinMaChargeReward();
    }

    public override CData Clone()
    {
        COctetsStream f = new COctetsStream();
        CData r = CreateData();
        f.Marshal(this);
        f.UnMarshal(r);
        return r;
    }

    /// <summary>
    /// Writes fields in declaration order; UnMarshal must read them in the same order or later
    /// values shift.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os_real = (COctetsStream)os;
        os_real.Marshal(m_dwChargeFen);    
        os_real.Marshal(m_dwYuanBao);    
        os_real.Marshal(m_dwRewardYuanBao);    
        os_real.Marshal(m_dwNormalRewardYuanBao);    

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os_real = (COctetsStream)os;
        os_real.UnMarshal(ref m_dwChargeFen);    
        os_real.UnMarshal(ref m_dwYuanBao);    
        os_real.UnMarshal(ref m_dwRewardYuanBao);    
        os_real.UnMarshal(ref m_dwNormalRewardYuanBao);    

        return os;
    }   


    /// <summary>
    /// Output looks like XinMaChargeReward{m_dwChargeFen = 600, m_dwYuanBao = ..., ...}.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder sb_real = (CStringBuilder)sb;
        sb_real.Marshal("XinMaChargeReward{");
        sb_real.Marshal("m_dwChargeFen = "); sb_real.Marshal(m_dwChargeFen);    
        sb_real.Marshal(", m_dwYuanBao = "); sb_real.Marshal(m_dwYuanBao);    
        sb_real.Marshal(", m_dwRewardYuanBao = "); sb_real.Marshal(m_dwRewardYuanBao);    
        sb_real.Marshal(", m_dwNormalRewardYuanBao = "); sb_real.Marshal(m_dwNormalRewardYuanBao);    
        sb_real.Marshal("}");
        return sb;
    }     

}
