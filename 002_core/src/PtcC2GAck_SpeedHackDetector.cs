//============================================================
// <T>此文件由工具自动生成，开发人员不应修改此文件内容。</T>
//============================================================
using OBBENOR;

//------------------------------------------------------------

public class PtcC2GAck_SpeedHackDetector : CProtocol
{
    public const uint PROTOCOL_TYPE = 713;


    // 吸收开始时间
    public ulong m_qwStart;

    //--------------------------------------------------------
    public PtcC2GAck_SpeedHackDetector()
        : base(PROTOCOL_TYPE)
    {
        m_qwStart = 0;
    }

    //--------------------------------------------------------
    public override string GetName()
    {
        return "PtcC2GAck_SpeedHackDetector";
    }

    //--------------------------------------------------------
    public override ushort GetProfileLevel()
    {
        return (ushort)(3);
    }

    //--------------------------------------------------------
    public override void Clear()
    {
        m_qwStart = 0;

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
        return new PtcC2GAck_SpeedHackDetector();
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

        kOs.Marshal(m_qwStart);

        return os;
    }

    //--------------------------------------------------------
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOs = os as COctetsStream;

        kOs.UnMarshal(ref m_qwStart);

        return os;
    }

    //--------------------------------------------------------
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder kSb = sb as CStringBuilder;

        kSb.Marshal("PtcC2GAck_SpeedHackDetector{");
        kSb.Marshal("m_qwStart = ");
        kSb.Marshal(m_qwStart);
        kSb.Marshal("}");

        return sb;
    }
};
