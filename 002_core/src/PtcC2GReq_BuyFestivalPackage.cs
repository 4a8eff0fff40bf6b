//============================================================
// <T>此文件由工具自动生成，开发人员不应修改此文件内容。</T>
//============================================================
using OBBENOR;

//------------------------------------------------------------

public class PtcC2GReq_BuyFestivalPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 733;


    // 道具包ID
    public ushort m_wPackageID;

    //--------------------------------------------------------
    public PtcC2GReq_BuyFestivalPackage()
        : base(PROTOCOL_TYPE)
    {
        m_wPackageID = 0;
    }

    //--------------------------------------------------------
    public override string GetName()
    {
        return "PtcC2GReq_BuyFestivalPackage";
    }

    //--------------------------------------------------------
    public override ushort GetProfileLevel()
    {
        return (ushort)(0);
    }

    //--------------------------------------------------------
    public override void Clear()
    {
        m_wPackageID = 0;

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
        return new PtcC2GReq_BuyFestivalPackage();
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

        kOs.Marshal(m_wPackageID);

        return os;
    }

    //--------------------------------------------------------
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOs = os as COctetsStream;

        kOs.UnMarshal(ref m_wPackageID);

        return os;
    }

    //--------------------------------------------------------
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder kSb = sb as CStringBuilder;

        kSb.Marshal("PtcC2GReq_BuyFestivalPackage{");
        kSb.Marshal("m_wPackageID = ");
        kSb.Marshal(m_wPackageID);
        kSb.Marshal("}");

        return sb;
    }
};
