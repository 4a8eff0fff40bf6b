//============================================================
// <T>此文件由工具自动生成，开发人员不应修改此文件内容。</T>
//============================================================
using OBBENOR;

//------------------------------------------------------------

public class PtcC2GReq_BuyFlight : CProtocol
{
    public const uint PROTOCOL_TYPE = 1386;


    // 花费
    public uint m_dwCost;
    // 被赞助
    public ulong m_qwBeSupporter;

    //--------------------------------------------------------
    public PtcC2GReq_BuyFlight()
        : base(PROTOCOL_TYPE)
    {
        m_dwCost = 0;
        m_qwBeSupporter = 0;
    }

    //--------------------------------------------------------
    public override string GetName()
    {
        return "PtcC2GReq_BuyFlight";
    }

    //--------------------------------------------------------
    public override ushort GetProfileLevel()
    {
        return (ushort)(0);
    }

    //--------------------------------------------------------
    public override void Clear()
    {
        m_dwCost = 0;
        m_qwBeSupporter = 0;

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
        return new PtcC2GReq_BuyFlight();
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

        kOs.Marshal(m_dwCost);
        kOs.Marshal(m_qwBeSupporter);

        return os;
    }

    //--------------------------------------------------------
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOs = os as COctetsStream;

        kOs.UnMarshal(ref m_dwCost);
        kOs.UnMarshal(ref m_qwBeSupporter);

        return os;
    }

    //--------------------------------------------------------
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder kSb = sb as CStringBuilder;

        kSb.Marshal("PtcC2GReq_BuyFlight{");
        kSb.Marshal("m_dwCost = ");
        kSb.Marshal(m_dwCost);
        kSb.Marshal(", m_qwBeSupporter = ");
        kSb.Marshal(m_qwBeSupporter);
        kSb.Marshal("}");

        return sb;
    }
};
