//============================================================
// <T>此文件由工具自动生成，开发人员不应修改此文件内容。</T>
//============================================================
using OBBENOR;

//------------------------------------------------------------

public class PtcC2GNtf_UpdateOnlineRewardsTime : CProtocol
{
    public const uint PROTOCOL_TYPE = 703;


    // 时间
    public uint m_dwSeconds;

    //--------------------------------------------------------
    public PtcC2GNtf_UpdateOnlineRewardsTime()
        : base(PROTOCOL_TYPE)
    {
        m_dwSeconds = 0;
    }

    //--------------------------------------------------------
    public override string GetName()
    {
        return "PtcC2GNtf_UpdateOnlineRewardsTime";
    }

    //--------------------------------------------------------
    public override ushort GetProfileLevel()
    {
        return (ushort)(3);
    }

    //--------------------------------------------------------
    public override void Clear()
    {
        m_dwSeconds = 0;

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
        return new PtcC2GNtf_UpdateOnlineRewardsTime();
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

        kOs.Marshal(m_dwSeconds);

        return os;
    }

    //--------------------------------------------------------
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOs = os as COctetsStream;

        kOs.UnMarshal(ref m_dwSeconds);

        return os;
    }

    //--------------------------------------------------------
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder kSb = sb as CStringBuilder;

        kSb.Marshal("PtcC2GNtf_UpdateOnlineRewardsTime{");
        kSb.Marshal("m_dwSeconds = ");
        kSb.Marshal(m_dwSeconds);
        kSb.Marshal("}");

        return sb;
    }
};
