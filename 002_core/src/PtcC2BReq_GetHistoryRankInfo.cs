//============================================================
// <T>此文件由工具自动生成，开发人员不应修改此文件内容。</T>
//============================================================
using OBBENOR;

//------------------------------------------------------------

public class PtcC2BReq_GetHistoryRankInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 1130;


    // 0：1v1  1：5v5
    public EPKType m_eType;
    // 赛季ID
    public uint m_dwSeasonID;
    // 账号ID
    public ulong m_qwAccountID;

    //--------------------------------------------------------
    public PtcC2BReq_GetHistoryRankInfo()
        : base(PROTOCOL_TYPE)
    {
        m_eType = EPKType.PK1V1;
        m_dwSeasonID = 0;
        m_qwAccountID = 0;
    }

    //--------------------------------------------------------
    public override string GetName()
    {
        return "PtcC2BReq_GetHistoryRankInfo";
    }

    //--------------------------------------------------------
    public override ushort GetProfileLevel()
    {
        return (ushort)(0);
    }

    //--------------------------------------------------------
    public override void Clear()
    {
        m_eType = EPKType.PK1V1;
        m_dwSeasonID = 0;
        m_qwAccountID = 0;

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
        return new PtcC2BReq_GetHistoryRankInfo();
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

        kOs.Marshal(m_eType);
        kOs.Marshal(m_dwSeasonID);
        kOs.Marshal(m_qwAccountID);

        return os;
    }

    //--------------------------------------------------------
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOs = os as COctetsStream;

        kOs.UnMarshal(ref m_eType);
        kOs.UnMarshal(ref m_dwSeasonID);
        kOs.UnMarshal(ref m_qwAccountID);

        return os;
    }

    //--------------------------------------------------------
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder kSb = sb as CStringBuilder;

        kSb.Marshal("PtcC2BReq_GetHistoryRankInfo{");
        kSb.Marshal("m_eType = ");
        kSb.Marshal(m_eType.ToString());
        kSb.Marshal(", m_dwSeasonID = ");
        kSb.Marshal(m_dwSeasonID);
        kSb.Marshal(", m_qwAccountID = ");
        kSb.Marshal(m_qwAccountID);
        kSb.Marshal("}");

        return sb;
    }
};
