using System;
using System.Collections.Generic;

// AUTO-GENERATED FILE, DO NOT EDIT!
public class GuildClientData : OBBENOR.CData
{
    // Ctor
    public GuildClientData() 
    {
        m_qwGuildID = 0;
        m_strGuildName = "";
        m_qwExp = 0;
        m_dwLevel = 0;
        m_dwIconID = 0;
        m_strNotice = "";
        m_dwMemberCountLimit = 0;
        m_oMembers = new List<GuildMemberClientData>();
        m_oMsgList = new List<GuildMsg>();
        m_oConstructList = new List<ConstructMsg>();
        m_strAd = "";
        m_dwMinMemberLevel = 0;
        m_eAccessType = EGuildAccessType.EGAT_NEED_APPROVE;
        m_bCanStartQuestion = false;
        m_bQuestionRunning = false;
        m_dwQuestionCountDown = 0;
        m_dwGuildBossStartTime = 0;
        m_dwGuildBossLastTime = 0;
        m_wGuildWarRewardAmount = 0;
    }

    // 清理
    public override void Clear()
    {
        m_qwGuildID = 0;
        m_strGuildName = "";
        m_qwExp = 0;
        m_dwLevel = 0;
        m_dwIconID = 0;
        m_strNotice = "";
        m_dwMemberCountLimit = 0;
        m_oMembers.Clear();
        m_oMsgList.Clear();
        m_oConstructList.Clear();
        m_strAd = "";
        m_dwMinMemberLevel = 0;
        m_eAccessType = EGuildAccessType.EGAT_NEED_APPROVE;
        m_bCanStartQuestion = false;
        m_bQuestionRunning = false;
        m_dwQuestionCountDown = 0;
        m_dwGuildBossStartTime = 0;
        m_dwGuildBossLastTime = 0;
        m_wGuildWarRewardAmount = 0;
    }

    // 创建
    public override OBBENOR.CData CreateData()
    {
        return new GuildClientData();
    }

    // 拷贝
    public override OBBENOR.CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        OBBENOR.CData obj = CreateData();
        stream.Marshal(this);
        stream.UnMarshal(obj);
        return obj;
    }


    // 交换unsigned int -> datastream
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream=(COctetsStream)os;
    	stream.Marshal(m_qwGuildID);
    	stream.Marshal(m_strGuildName);
    	stream.Marshal(m_qwExp);
    	stream.Marshal(m_dwLevel);
    	stream.Marshal(m_dwIconID);
    	stream.Marshal(m_strNotice);
    	stream.Marshal(m_dwMemberCountLimit);
    	stream.Marshal(m_oMembers);
    	stream.Marshal(m_oMsgList);
    	stream.Marshal(m_oConstructList);
    	stream.Marshal(m_strAd);
    	stream.Marshal(m_dwMinMemberLevel);
    	stream.Marshal(m_eAccessType);
    	stream.Marshal(m_bCanStartQuestion);
    	stream.Marshal(m_bQuestionRunning);
    	stream.Marshal(m_dwQuestionCountDown);
    	stream.Marshal(m_dwGuildBossStartTime);
    	stream.Marshal(m_dwGuildBossLastTime);
    	stream.Marshal(m_wGuildWarRewardAmount);
    	return os;
    }

    // 交换datastream -> unsigned int
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream=(COctetsStream)os;
    	stream.UnMarshal(ref m_qwGuildID);
    	stream.UnMarshal(ref m_strGuildName);
    	stream.UnMarshal(ref m_qwExp);
    	stream.UnMarshal(ref m_dwLevel);
    	stream.UnMarshal(ref m_dwIconID);
    	stream.UnMarshal(ref m_strNotice);
    	stream.UnMarshal(ref m_dwMemberCountLimit);
    	stream.UnMarshal(m_oMembers);
    	stream.UnMarshal(m_oMsgList);
    	stream.UnMarshal(m_oConstructList);
    	stream.UnMarshal(ref m_strAd);
    	stream.UnMarshal(ref m_dwMinMemberLevel);
    	stream.UnMarshal(ref m_eAccessType);
    	stream.UnMarshal(ref m_bCanStartQuestion);
    	stream.UnMarshal(ref m_bQuestionRunning);
    	stream.UnMarshal(ref m_dwQuestionCountDown);
    	stream.UnMarshal(ref m_dwGuildBossStartTime);
    	stream.UnMarshal(ref m_dwGuildBossLastTime);
    	stream.UnMarshal(ref m_wGuildWarRewardAmount);
    	return os;
    }

    // 交换数据->string
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder builder=(CStringBuilder)sb;
    	builder.Marshal("GuildClientData{");
    	builder.Marshal("m_qwGuildID = ");
    	builder.Marshal(m_qwGuildID);
    	builder.Marshal(", m_strGuildName = ");
    	builder.Marshal(m_strGuildName);
    	builder.Marshal(", m_qwExp = ");
    	builder.Marshal(m_qwExp);
    	builder.Marshal(", m_dwLevel = ");
    	builder.Marshal(m_dwLevel);
    	builder.Marshal(", m_dwIconID = ");
    	builder.Marshal(m_dwIconID);
    	builder.Marshal(", m_strNotice = ");
    	builder.Marshal(m_strNotice);
    	builder.Marshal(", m_dwMemberCountLimit = ");
    	builder.Marshal(m_dwMemberCountLimit);
    	builder.Marshal(", m_oMembers = ");
    	builder.Marshal(m_oMembers);
    	builder.Marshal(", m_oMsgList = ");
    	builder.Marshal(m_oMsgList);
    	builder.Marshal(", m_oConstructList = ");
    	builder.Marshal(m_oConstructList);
    	builder.Marshal(", m_strAd = ");
    	builder.Marshal(m_strAd);
    	builder.Marshal(", m_dwMinMemberLevel = ");
    	builder.Marshal(m_dwMinMemberLevel);
    	builder.Marshal(", m_eAccessType = ");
    	builder.Marshal(m_eAccessType.ToString());
    	builder.Marshal(", m_bCanStartQuestion = ");
    	builder.Marshal(m_bCanStartQuestion);
    	builder.Marshal(", m_bQuestionRunning = ");
    	builder.Marshal(m_bQuestionRunning);
    	builder.Marshal(", m_dwQuestionCountDown = ");
    	builder.Marshal(m_dwQuestionCountDown);
    	builder.Marshal(", m_dwGuildBossStartTime = ");
    	builder.Marshal(m_dwGuildBossStartTime);
    	builder.Marshal(", m_dwGuildBossLastTime = ");
    	builder.Marshal(m_dwGuildBossLastTime);
    	builder.Marshal(", m_wGuildWarRewardAmount = ");
    	builder.Marshal(m_wGuildWarRewardAmount);
	    builder.Marshal("}");
	    return sb;
    }


    // 属性成员	
    public UInt64 m_qwGuildID;
    public string m_strGuildName;
    public UInt64 m_qwExp;
    public UInt32 m_dwLevel;
    public UInt32 m_dwIconID;
    public string m_strNotice;
    public UInt32 m_dwMemberCountLimit;
    public List<GuildMemberClientData> m_oMembers;
    public List<GuildMsg> m_oMsgList;
    public List<ConstructMsg> m_oConstructList;
    public string m_strAd;
    public UInt32 m_dwMinMemberLevel;
    public EGuildAccessType m_eAccessType;
    public Boolean m_bCanStartQuestion;
    public Boolean m_bQuestionRunning;
    public UInt32 m_dwQuestionCountDown;
    public UInt32 m_dwGuildBossStartTime;
    public UInt32 m_dwGuildBossLastTime;
    public UInt16 m_wGuildWarRewardAmount;
}
