//============================================================
// <T>此文件由工具自动生成，开发人员不应修改此文件内容。</T>
//============================================================
using OBBENOR;

//------------------------------------------------------------
public class PlayerBasicInfo : CData
{
    // VIP主公经验，规则计量值为1,2,3...
    public uint m_dwVipExp;
    // 体力
    public TiLi m_oTiLi;
    // 技能点数量
    public ushort m_wSkillPoint;
    // 当日已购买技能点的次数，用于计算每次购买的消耗，每天0点重置
    public ushort m_wBuySkillPointTimes;
    // 当前技能累计时间，用于每1小时进行一次技能点累计，每天0点重置
    public uint m_dwAddSkillPointTime;
    // 当日已购买体力的次数，用于计算每次购买的消耗，每天0点重置
    public ushort m_wTodayBuyTiLiCount;
    // 记录上一次检查跨天时的时间
    public uint m_dwLastDayPassTime;
    // 真正跨天时刻的时间
    public uint m_dwLastRealDayPassTime;
    // 连续签到的天数，用于领取对应的奖励
    public ushort m_wSignCount;
    // 今日是否已签到，签到是1，没签到是0
    public byte m_btSignToday;
    // 当日已发送私聊的玩家数量，每天0点重置
    public byte m_btSendMailToMemberCount;
    // 当玩家等级超过20级时，且被导师踢出导师关系时，此属性为系统发放的金币的剩余数量，小于等于50W
    public uint m_dwAddGoldForWarning;
    // 当玩家等级超过20级时，且被导师踢出导师关系时，此属性为系统发放的点券的剩余数量，小于等于350
    public uint m_dwAddYuanBaoForWarning;
    // 当玩家等级超过20级时，且被导师踢出导师关系时，此属性为系统发放的道具的剩余数量(包含道具id以及数量，最多发放2种道具)
    public System.Collections.Generic.SortedDictionary<uint, uint> m_oAddItemForWarning;


    public PlayerBasicInfo()
    {
        m_dwVipExp = 0;
        m_oTiLi = new TiLi();
        m_wSkillPoint = 0;
        m_wBuySkillPointTimes = 0;
        m_dwAddSkillPointTime = 0;
        m_wTodayBuyTiLiCount = 0;
        m_dwLastDayPassTime = 0;
        m_dwLastRealDayPassTime = 0;
        m_wSignCount = 0;
        m_btSignToday = 0;
        m_btSendMailToMemberCount = 0;
        m_dwAddGoldForWarning = 0;
        m_dwAddYuanBaoForWarning = 0;
        m_oAddItemForWarning = new System.Collections.Generic.SortedDictionary<uint, uint>();
    }

    //--------------------------------------------------------
    public override void Clear()
    {
        m_dwVipExp = 0;
        m_oTiLi.Clear();
        m_wSkillPoint = 0;
        m_wBuySkillPointTimes = 0;
        m_dwAddSkillPointTime = 0;
        m_wTodayBuyTiLiCount = 0;
        m_dwLastDayPassTime = 0;
        m_dwLastRealDayPassTime = 0;
        m_wSignCount = 0;
        m_btSignToday = 0;
        m_btSendMailToMemberCount = 0;
        m_dwAddGoldForWarning = 0;
        m_dwAddYuanBaoForWarning = 0;
        m_oAddItemForWarning.Clear();
    }

    //--------------------------------------------------------
    public override CData CreateData()
    {
        return new PlayerBasicInfo();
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

        kOs.Marshal(m_dwVipExp);
        kOs.Marshal(m_oTiLi);
        kOs.Marshal(m_wSkillPoint);
        kOs.Marshal(m_wBuySkillPointTimes);
        kOs.Marshal(m_dwAddSkillPointTime);
        kOs.Marshal(m_wTodayBuyTiLiCount);
        kOs.Marshal(m_dwLastDayPassTime);
        kOs.Marshal(m_dwLastRealDayPassTime);
        kOs.Marshal(m_wSignCount);
        kOs.Marshal(m_btSignToday);
        kOs.Marshal(m_btSendMailToMemberCount);
        kOs.Marshal(m_dwAddGoldForWarning);
        kOs.Marshal(m_dwAddYuanBaoForWarning);
        kOs.Marshal(m_oAddItemForWarning);

        return os;
    }

    //--------------------------------------------------------
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOs = os as COctetsStream;

        kOs.UnMarshal(ref m_dwVipExp);
        kOs.UnMarshal(m_oTiLi);
        kOs.UnMarshal(ref m_wSkillPoint);
        kOs.UnMarshal(ref m_wBuySkillPointTimes);
        kOs.UnMarshal(ref m_dwAddSkillPointTime);
        kOs.UnMarshal(ref m_wTodayBuyTiLiCount);
        kOs.UnMarshal(ref m_dwLastDayPassTime);
        kOs.UnMarshal(ref m_dwLastRealDayPassTime);
        kOs.UnMarshal(ref m_wSignCount);
        kOs.UnMarshal(ref m_btSignToday);
        kOs.UnMarshal(ref m_btSendMailToMemberCount);
        kOs.UnMarshal(ref m_dwAddGoldForWarning);
        kOs.UnMarshal(ref m_dwAddYuanBaoForWarning);
        kOs.UnMarshal(m_oAddItemForWarning);
        return os;
    }

    //--------------------------------------------------------
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder kSb = sb as CStringBuilder;

        kSb.Marshal("PlayerBasicInfo{");
        kSb.Marshal("m_dwVipExp = ");
        kSb.Marshal(m_dwVipExp);
        kSb.Marshal(", m_oTiLi = ");
        kSb.Marshal(m_oTiLi);
        kSb.Marshal(", m_wSkillPoint = ");
        kSb.Marshal(m_wSkillPoint);
        kSb.Marshal(", m_wBuySkillPointTimes = ");
        kSb.Marshal(m_wBuySkillPointTimes);
        kSb.Marshal(", m_dwAddSkillPointTime = ");
        kSb.Marshal(m_dwAddSkillPointTime);
        kSb.Marshal(", m_wTodayBuyTiLiCount = ");
        kSb.Marshal(m_wTodayBuyTiLiCount);
        kSb.Marshal(", m_dwLastDayPassTime = ");
        kSb.Marshal(m_dwLastDayPassTime);
        kSb.Marshal(", m_dwLastRealDayPassTime = ");
        kSb.Marshal(m_dwLastRealDayPassTime);
        kSb.Marshal(", m_wSignCount = ");
        kSb.Marshal(m_wSignCount);
        kSb.Marshal(", m_btSignToday = ");
        kSb.Marshal(m_btSignToday);
        kSb.Marshal(", m_btSendMailToMemberCount = ");
        kSb.Marshal(m_btSendMailToMemberCount);
        kSb.Marshal(", m_dwAddGoldForWarning = ");
        kSb.Marshal(m_dwAddGoldForWarning);
        kSb.Marshal(", m_dwAddYuanBaoForWarning = ");
        kSb.Marshal(m_dwAddYuanBaoForWarning);
        kSb.Marshal(", m_oAddItemForWarning = ");
        kSb.Marshal(m_oAddItemForWarning);
        kSb.Marshal("}");

        return sb;
    }
};
