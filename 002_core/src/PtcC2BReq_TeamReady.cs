//============================================================
// <T>此文件由工具自动生成，开发人员不应修改此文件内容。</T>
//============================================================
using OBBENOR;

//------------------------------------------------------------

public class PtcC2BReq_TeamReady : CProtocol
{
    public const uint PROTOCOL_TYPE = 1135;


    // 玩家账号id
    public ulong m_qwAccountID;
    // 是否准备开始
    public bool m_bReady;
    // 组队类型，见ETeamType定义
    public ETeamType m_eType;

    //--------------------------------------------------------
    public PtcC2BReq_TeamReady()
        : base(PROTOCOL_TYPE)
    {
        m_qwAccountID = 0;
        m_bReady = false;
        m_eType = ETeamType.ETT_NORMAL_TEAM;
    }

    //--------------------------------------------------------
    public override string GetName()
    {
        return "PtcC2BReq_TeamReady";
    }

    //--------------------------------------------------------
    public override ushort GetProfileLevel()
    {
        return (ushort)(0);
    }

    //--------------------------------------------------------
    public override void Clear()
    {
        m_qwAccountID = 0;
        m_bReady = false;
        m_eType = ETeamType.ETT_NORMAL_TEAM;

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
        return new PtcC2BReq_TeamReady();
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

        kOs.Marshal(m_qwAccountID);
        kOs.Marshal(m_bReady);
        kOs.Marshal(m_eType);

        return os;
    }

    //--------------------------------------------------------
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOs = os as COctetsStream;

        kOs.UnMarshal(ref m_qwAccountID);
        kOs.UnMarshal(ref m_bReady);
        kOs.UnMarshal(ref m_eType);

        return os;
    }

    //--------------------------------------------------------
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder kSb = sb as CStringBuilder;

        kSb.Marshal("PtcC2BReq_TeamReady{");
        kSb.Marshal("m_qwAccountID = ");
        kSb.Marshal(m_qwAccountID);
        kSb.Marshal(", m_bReady = ");
        kSb.Marshal(m_bReady);
        kSb.Marshal(", m_eType = ");
        kSb.Marshal(m_eType.ToString());
        kSb.Marshal("}");

        return sb;
    }
};
