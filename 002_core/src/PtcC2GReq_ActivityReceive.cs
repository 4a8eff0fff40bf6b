//============================================================
// <T>此文件由工具自动生成，开发人员不应修改此文件内容。</T>
//============================================================
using OBBENOR;

//------------------------------------------------------------

public class PtcC2GReq_ActivityReceive : CProtocol
{
    public const uint PROTOCOL_TYPE = 454;


    // 第几天登录
    public ushort m_wDay;
    // 是否是充值
    public bool m_bIsCharge;

    //--------------------------------------------------------
    public PtcC2GReq_ActivityReceive()
        : base(PROTOCOL_TYPE)
    {
        m_wDay = 0;
        m_bIsCharge = false;
    }

    //--------------------------------------------------------
    public override string GetName()
    {
        return "PtcC2GReq_ActivityReceive";
    }

    //--------------------------------------------------------
    public override ushort GetProfileLevel()
    {
        return (ushort)(0);
    }

    //--------------------------------------------------------
    public override void Clear()
    {
        m_wDay = 0;
        m_bIsCharge = false;

    }

    //--------------------------------------------------------
    public override bool IsCanCache()
    {
        // 不可缓存 或者 可缓存
        return true;
    }

    //--------------------------------------------------------
    public override CData CreateData()
    {
        return new PtcC2GReq_ActivityReceive();
    }

    //--------------------------------------------------------
    public override CData Clone()
    {
        COctetsStream kIn = new COctetsStream();
        CData kRst = CreateData();
        (kIn as IOctetsStream).Marshal(this);
        (kIn as IOctetsStream).UnMarshal(kRst);
        return kRst;
    }

    //--------------------------------------------------------
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream kOs = os as COctetsStream;

        kOs.Marshal(m_wDay);
        kOs.Marshal(m_bIsCharge);

        return os;
    }

    //--------------------------------------------------------
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOs = os as COctetsStream;

        kOs.UnMarshal(ref m_wDay);
        kOs.UnMarshal(ref m_bIsCharge);

        return os;
    }

    //--------------------------------------------------------
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder kSb = sb as CStringBuilder;

        kSb.Marshal("PtcC2GReq_ActivityReceive{");
        kSb.Marshal("m_wDay = ");
        kSb.Marshal(m_wDay);
        kSb.Marshal(", m_bIsCharge = ");
        kSb.Marshal(m_bIsCharge);
        kSb.Marshal("}");

        return sb;
    }
};
