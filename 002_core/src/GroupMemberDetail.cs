using System;
using System.Collections.Generic;

// AUTO-GENERATED FILE, DO NOT EDIT!
public class GroupMemberDetail : OBBENOR.CData
{
    // Ctor
    public GroupMemberDetail() 
    {
        m_qwAccountID = 0;
        m_strAccountName = "";
        m_wLevel = 0;
        m_dwHeadImageID = 0;
        m_btPosition = 0;
        m_dwEnemyHead = 0;
        m_dwTotalEnemyHead = 0;
        m_bDefendToday = false;
        m_eMemberState = EMemberState.EMS_OFFLINE;
        m_dwDefendHeroID = 0;
        m_wHeroKungfuLevel = 0;
        m_wHeroLevel = 0;
        m_wStarLevel = 0;
        m_oKaiFengRewardTaken = new List<ushort>();
        m_dwHeadFrameID = 0;
    }

    // 清理
    public override void Clear()
    {
        m_qwAccountID = 0;
        m_strAccountName = "";
        m_wLevel = 0;
        m_dwHeadImageID = 0;
        m_btPosition = 0;
        m_dwEnemyHead = 0;
        m_dwTotalEnemyHead = 0;
        m_bDefendToday = false;
        m_eMemberState = EMemberState.EMS_OFFLINE;
        m_dwDefendHeroID = 0;
        m_wHeroKungfuLevel = 0;
        m_wHeroLevel = 0;
        m_wStarLevel = 0;
        m_oKaiFengRewardTaken.Clear();
        m_dwHeadFrameID = 0;
    }

    // 创建
    public override OBBENOR.CData CreateData()
    {
        return new GroupMemberDetail();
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
    	stream.Marshal(m_qwAccountID);
    	stream.Marshal(m_strAccountName);
    	stream.Marshal(m_wLevel);
    	stream.Marshal(m_dwHeadImageID);
    	stream.Marshal(m_btPosition);
    	stream.Marshal(m_dwEnemyHead);
    	stream.Marshal(m_dwTotalEnemyHead);
    	stream.Marshal(m_bDefendToday);
    	stream.Marshal(m_eMemberState);
    	stream.Marshal(m_dwDefendHeroID);
    	stream.Marshal(m_wHeroKungfuLevel);
    	stream.Marshal(m_wHeroLevel);
    	stream.Marshal(m_wStarLevel);
    	stream.Marshal(m_oKaiFengRewardTaken);
    	stream.Marshal(m_dwHeadFrameID);
    	return os;
    }

    // 交换datastream -> unsigned int
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream=(COctetsStream)os;
    	stream.UnMarshal(ref m_qwAccountID);
    	stream.UnMarshal(ref m_strAccountName);
    	stream.UnMarshal(ref m_wLevel);
    	stream.UnMarshal(ref m_dwHeadImageID);
    	stream.UnMarshal(ref m_btPosition);
    	stream.UnMarshal(ref m_dwEnemyHead);
    	stream.UnMarshal(ref m_dwTotalEnemyHead);
    	stream.UnMarshal(ref m_bDefendToday);
    	stream.UnMarshal(ref m_eMemberState);
    	stream.UnMarshal(ref m_dwDefendHeroID);
    	stream.UnMarshal(ref m_wHeroKungfuLevel);
    	stream.UnMarshal(ref m_wHeroLevel);
    	stream.UnMarshal(ref m_wStarLevel);
    	stream.UnMarshal(m_oKaiFengRewardTaken);
    	stream.UnMarshal(ref m_dwHeadFrameID);
    	return os;
    }

    // 交换数据->string
    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        CStringBuilder builder=(CStringBuilder)sb;
    	builder.Marshal("GroupMemberDetail{");
    	builder.Marshal("m_qwAccountID = ");
    	builder.Marshal(m_qwAccountID);
    	builder.Marshal(", m_strAccountName = ");
    	builder.Marshal(m_strAccountName);
    	builder.Marshal(", m_wLevel = ");
    	builder.Marshal(m_wLevel);
    	builder.Marshal(", m_dwHeadImageID = ");
    	builder.Marshal(m_dwHeadImageID);
    	builder.Marshal(", m_btPosition = ");
    	builder.Marshal(m_btPosition);
    	builder.Marshal(", m_dwEnemyHead = ");
    	builder.Marshal(m_dwEnemyHead);
    	builder.Marshal(", m_dwTotalEnemyHead = ");
    	builder.Marshal(m_dwTotalEnemyHead);
    	builder.Marshal(", m_bDefendToday = ");
    	builder.Marshal(m_bDefendToday);
    	builder.Marshal(", m_eMemberState = ");
    	builder.Marshal(m_eMemberState.ToString());
    	builder.Marshal(", m_dwDefendHeroID = ");
    	builder.Marshal(m_dwDefendHeroID);
    	builder.Marshal(", m_wHeroKungfuLevel = ");
    	builder.Marshal(m_wHeroKungfuLevel);
    	builder.Marshal(", m_wHeroLevel = ");
    	builder.Marshal(m_wHeroLevel);
    	builder.Marshal(", m_wStarLevel = ");
    	builder.Marshal(m_wStarLevel);
    	builder.Marshal(", m_oKaiFengRewardTaken = ");
    	builder.Marshal(m_oKaiFengRewardTaken);
    	builder.Marshal(", m_dwHeadFrameID = ");
    	builder.Marshal(m_dwHeadFrameID);
	    builder.Marshal("}");
	    return sb;
    }


    // 属性成员	
    public UInt64 m_qwAccountID;
    public string m_strAccountName;
    public UInt16 m_wLevel;
    public UInt32 m_dwHeadImageID;
    public Byte m_btPosition;
    public UInt32 m_dwEnemyHead;
    public UInt32 m_dwTotalEnemyHead;
    public Boolean m_bDefendToday;
    public EMemberState m_eMemberState;
    public UInt32 m_dwDefendHeroID;
    public UInt16 m_wHeroKungfuLevel;
    public UInt16 m_wHeroLevel;
    public UInt16 m_wStarLevel;
    public List<UInt16> m_oKaiFengRewardTaken;
    public UInt32 m_dwHeadFrameID;
}
