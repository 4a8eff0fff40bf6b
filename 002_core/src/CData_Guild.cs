/*
 * Defines request (Arg) and response (Res) payloads for guild and group queries, each a CData
 * subclass that writes its fields to a COctetsStream in a fixed order and reads them back in that
 * same order. Most Res types begin with an ECliRetCode result and then carry their data, which can
 * be scalars, a nested CData object or a list. Clone copies an object by marshalling it into a
 * fresh stream and unmarshalling into a blank instance from CreateData, so a copy holds exactly
 * what Marshal emits. Clear restores the constructor's values, emptying nested objects and lists
 * in place instead of replacing them. MarshalString renders the fields as readable text.
 */
using System.Collections.Generic;
using System;
using OBBENOR;
/// <summary>
/// Response holding a guild ID and guild name; on the wire the ID comes first and the name second.
/// </summary>
public class GetGuildOfAccountRes : CData //查询角色所在的公会(聊天用)
{
    /// <summary>
    /// Zero after construction and after Clear.
    /// </summary>
    public UInt64 m_qwGuildID;
    public String m_strGuildName;
    public GetGuildOfAccountRes()
    {
        m_qwGuildID=0;
        // Starts as an empty string rather than null, and Clear restores the same value.
        m_strGuildName="";
    } 

    /// <summary>
    /// Sets the same values as the constructor, so a reused instance reads the same as a new one.
    /// </summary>
    public override void Clear()
    {
        m_qwGuildID=0;
        m_strGuildName="";
    }
    /// <summary>
    /// Returns a blank instance of this exact type; Clone relies on it to get a target whose
    /// UnMarshal matches this Marshal.
    /// </summary>
    public override CData CreateData()
    {
        return new GetGuildOfAccountRes();
    }
    /// <summary>
    /// Copies by serialization round trip: an instance with ID 42 and name "A" is written as 42
    /// then "A", and the new instance reads 42 into m_qwGuildID and "A" into m_strGuildName.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GetGuildOfAccountRes)this));
        // The stream is fully written before it is read, so the new instance receives every field
        // Marshal emitted, in order.
        os.UnMarshal(cd);
        return cd;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException if the caller passes any IOctetsStream that is not
        // a COctetsStream.
        COctetsStream sm = (COctetsStream)os;
        sm.Marshal(m_qwGuildID);
        sm.Marshal(m_strGuildName);
        return os;
    }
    /// <summary>
    /// Reads by ref into the fields in exactly the order Marshal wrote them; swapping two reads
    /// here or there would misread every later field.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        sm.UnMarshal(ref m_qwGuildID);
        sm.UnMarshal(ref m_strGuildName);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        // Writes the type name, then each field as a label followed by its value, then a closing
        // brace.
        tsb.Marshal("GetGuildOfAccountRes{");
        tsb.Marshal("m_qwGuildID = ");
        tsb.Marshal(m_qwGuildID);
        tsb.Marshal(", m_strGuildName = ");
        tsb.Marshal(m_strGuildName);
        tsb.Marshal("}");
        return sb;
    }
};

/// <summary>
/// Request whose only parameter is the ID of the guild to look up.
/// </summary>
public class GetGuildRankFullDataArg : CData //获取某个公会的完整信息
{
    public UInt64 m_qwGuildID;
    public GetGuildRankFullDataArg()
    {
        m_qwGuildID=0;
    } 

    public override void Clear()
    {
        m_qwGuildID=0;
    }
    public override CData CreateData()
    {
        return new GetGuildRankFullDataArg();
    }
    /// <summary>
    /// Same round-trip copy as the other types; with one field, the copy gets only m_qwGuildID.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GetGuildRankFullDataArg)this));
        os.UnMarshal(cd);
        return cd;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        // The ID is the whole body of this message.
        sm.Marshal(m_qwGuildID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        sm.UnMarshal(ref m_qwGuildID);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        tsb.Marshal("GetGuildRankFullDataArg{");
        tsb.Marshal("m_qwGuildID = ");
        tsb.Marshal(m_qwGuildID);
        tsb.Marshal("}");
        return sb;
    }
};

/// <summary>
/// Response with a result code followed by a nested GuildRankFullData object.
/// </summary>
public class GetGuildRankFullDataRes : CData //获取某个公会的完整信息
{
    public ECliRetCode m_eResult;
    public GuildRankFullData m_oData;
    public GetGuildRankFullDataRes()
    {
        m_eResult=ECliRetCode.ECRC_SUCCESS;
        // Created in the constructor because UnMarshal passes this object without ref and fills it
        // in place; it must be non-null before UnMarshal runs.
        m_oData=new GuildRankFullData();
    } 

    public override void Clear()
    {
        m_eResult=ECliRetCode.ECRC_SUCCESS;
        // Resets the nested object in place instead of allocating a new one, so any other
        // reference to m_oData sees the reset.
        m_oData.Clear();
    }
    public override CData CreateData()
    {
        return new GetGuildRankFullDataRes();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GetGuildRankFullDataRes)this));
        os.UnMarshal(cd);
        return cd;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        // The result code is written before the data, so a reader must take m_eResult first.
        sm.Marshal(m_eResult);
        sm.Marshal(m_oData);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        sm.UnMarshal(ref m_eResult);
        // No ref here: the existing m_oData instance is filled, not replaced.
        sm.UnMarshal(m_oData);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        tsb.Marshal("GetGuildRankFullDataRes{");
        tsb.Marshal("m_eResult = ");
        // Enum ToString gives the member name, or the number if the value is not a defined member.
        tsb.Marshal(m_eResult.ToString());
        tsb.Marshal(", m_oData = ");
        tsb.Marshal(m_oData);
        tsb.Marshal("}");
        return sb;
    }
};

/// <summary>
/// Request naming a collection type and a team type.
/// </summary>
public class GetInviteListArg : CData //获取邀请列表
{
    public ECollectionType m_eCollectionType;
    public ETeamType m_eTeamType;
    public GetInviteListArg()
    {
        // These defaults are repeated in Clear; changing one without the other would make a
        // cleared instance differ from a new one.
        m_eCollectionType=ECollectionType.COLLECTION_DEFEND_KAIFENG;
        m_eTeamType=ETeamType.ETT_NORMAL_TEAM;
    } 

    public override void Clear()
    {
        m_eCollectionType=ECollectionType.COLLECTION_DEFEND_KAIFENG;
        m_eTeamType=ETeamType.ETT_NORMAL_TEAM;
    }
    public override CData CreateData()
    {
        return new GetInviteListArg();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GetInviteListArg)this));
        os.UnMarshal(cd);
        return cd;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        // Collection type is written before team type; UnMarshal reads in the same order.
        sm.Marshal(m_eCollectionType);
        sm.Marshal(m_eTeamType);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        sm.UnMarshal(ref m_eCollectionType);
        sm.UnMarshal(ref m_eTeamType);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        tsb.Marshal("GetInviteListArg{");
        tsb.Marshal("m_eCollectionType = ");
        // Both enums are logged by name through ToString.
        tsb.Marshal(m_eCollectionType.ToString());
        tsb.Marshal(", m_eTeamType = ");
        tsb.Marshal(m_eTeamType.ToString());
        tsb.Marshal("}");
        return sb;
    }
};

/// <summary>
/// Response carrying a list of CollectionInviteInfo entries.
/// </summary>
public class GetInviteListRes : CData //获取邀请列表
{
    public List< CollectionInviteInfo> m_oInviteList;
    public GetInviteListRes()
    {
        // Allocated once here; UnMarshal reads into this same list object.
        m_oInviteList= new List< CollectionInviteInfo>();
    } 

    public override void Clear()
    {
        // Empties the list rather than assigning a new one, so the list object itself is kept.
        m_oInviteList.Clear();
    }
    public override CData CreateData()
    {
        return new GetInviteListRes();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GetInviteListRes)this));
        os.UnMarshal(cd);
        return cd;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        // The list is the whole body; its encoding is left to COctetsStream.
        sm.Marshal(m_oInviteList);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        // Reads into the existing list object without ref, so m_oInviteList must not be null.
        sm.UnMarshal(m_oInviteList);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        tsb.Marshal("GetInviteListRes{");
        tsb.Marshal("m_oInviteList = ");
        tsb.Marshal(m_oInviteList);
        tsb.Marshal("}");
        return sb;
    }
};

/// <summary>
/// Request with no fields; its body on the wire is empty.
/// </summary>
public class GetMyGroupArg : CData //获取我的队伍概要信息
{
    public GetMyGroupArg()
    {} 

    public override void Clear()
    {}
    public override CData CreateData()
    {
        return new GetMyGroupArg();
    }
    /// <summary>
    /// Still goes through a stream round trip, which here just yields a new empty instance.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GetMyGroupArg)this));
        os.UnMarshal(cd);
        return cd;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast still runs, so a stream of another IOctetsStream type throws even though
        // nothing is written.
        COctetsStream sm = (COctetsStream)os;
      
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Reads nothing, leaving the stream position where it was.
        COctetsStream sm = (COctetsStream)os;
      
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        tsb.Marshal("GetMyGroupArg{");
        tsb.Marshal("}");
        return sb;
    }
};

/// <summary>
/// Response describing the caller's group: result code, name and visibility, leader ID and message,
/// map and boss IDs, guild contribution and experience, remaining days, a box flag and the member
/// list.
/// </summary>
public class GetMyGroupRes : CData //获取我的队伍概要信息
{
    public ECliRetCode m_eResult;
    public String m_strGroupName;
    public Boolean m_bIsPublic;
    public UInt64 m_qwLeaderID;
    public String m_strLeaderMessage;
    public UInt16 m_wMapID;
    public UInt32 m_dwBossID;
    public UInt32 m_dwGuildContribution;
    public UInt32 m_dwGuildExp;
    public UInt32 m_dwRemainDays;
    public Boolean m_bOpenDefendBossBox;
    /// <summary>
    /// Filled in place by UnMarshal, so it is allocated in the constructor and only emptied by
    /// Clear.
    /// </summary>
    public List< GroupMemberDetail> m_oMemberList;
    public GetMyGroupRes()
    {
        m_eResult=ECliRetCode.ECRC_SUCCESS;
        m_strGroupName="";
        m_bIsPublic=false;
        m_qwLeaderID=0;
        m_strLeaderMessage="";
        m_wMapID=0;
        m_dwBossID=0;
        m_dwGuildContribution=0;
        m_dwGuildExp=0;
        m_dwRemainDays=0;
        m_bOpenDefendBossBox=false;
        m_oMemberList= new List< GroupMemberDetail>();
    } 

    /// <summary>
    /// Puts all twelve fields back to their constructor values; the member list is emptied, not
    /// replaced.
    /// </summary>
    public override void Clear()
    {
        m_eResult=ECliRetCode.ECRC_SUCCESS;
        m_strGroupName="";
        m_bIsPublic=false;
        m_qwLeaderID=0;
        m_strLeaderMessage="";
        m_wMapID=0;
        m_dwBossID=0;
        m_dwGuildContribution=0;
        m_dwGuildExp=0;
        m_dwRemainDays=0;
        m_bOpenDefendBossBox=false;
        m_oMemberList.Clear();
    }
    public override CData CreateData()
    {
        return new GetMyGroupRes();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GetMyGroupRes)this));
        os.UnMarshal(cd);
        return cd;
    }
    /// <summary>
    /// Twelve fields go out in this order; any added field must go in at the same position in both
    /// Marshal and UnMarshal.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        sm.Marshal(m_eResult);
        sm.Marshal(m_strGroupName);
        sm.Marshal(m_bIsPublic);
        sm.Marshal(m_qwLeaderID);
        sm.Marshal(m_strLeaderMessage);
        sm.Marshal(m_wMapID);
        sm.Marshal(m_dwBossID);
        sm.Marshal(m_dwGuildContribution);
        sm.Marshal(m_dwGuildExp);
        sm.Marshal(m_dwRemainDays);
        sm.Marshal(m_bOpenDefendBossBox);
        sm.Marshal(m_oMemberList);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        // For example, the fifth read fills m_strLeaderMessage because the fifth write was
        // m_strLeaderMessage.
        sm.UnMarshal(ref m_eResult);
        sm.UnMarshal(ref m_strGroupName);
        sm.UnMarshal(ref m_bIsPublic);
        sm.UnMarshal(ref m_qwLeaderID);
        sm.UnMarshal(ref m_strLeaderMessage);
        sm.UnMarshal(ref m_wMapID);
        sm.UnMarshal(ref m_dwBossID);
        sm.UnMarshal(ref m_dwGuildContribution);
        sm.UnMarshal(ref m_dwGuildExp);
        sm.UnMarshal(ref m_dwRemainDays);
        sm.UnMarshal(ref m_bOpenDefendBossBox);
        // The member list comes last; it is read into the existing list without ref.
        sm.UnMarshal(m_oMemberList);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        tsb.Marshal("GetMyGroupRes{");
        tsb.Marshal("m_eResult = ");
        // Only the result code is logged through ToString; the other fields use their own Marshal
        // overloads.
        tsb.Marshal(m_eResult.ToString());
        tsb.Marshal(", m_strGroupName = ");
        tsb.Marshal(m_strGroupName);
        tsb.Marshal(", m_bIsPublic = ");
        tsb.Marshal(m_bIsPublic);
        tsb.Marshal(", m_qwLeaderID = ");
        tsb.Marshal(m_qwLeaderID);
        tsb.Marshal(", m_strLeaderMessage = ");
        tsb.Marshal(m_strLeaderMessage);
        tsb.Marshal(", m_wMapID = ");
        tsb.Marshal(m_wMapID);
        tsb.Marshal(", m_dwBossID = ");
        tsb.Marshal(m_dwBossID);
        tsb.Marshal(", m_dwGuildContribution = ");
        tsb.Marshal(m_dwGuildContribution);
        tsb.Marshal(", m_dwGuildExp = ");
        tsb.Marshal(m_dwGuildExp);
        tsb.Marshal(", m_dwRemainDays = ");
        tsb.Marshal(m_dwRemainDays);
        tsb.Marshal(", m_bOpenDefendBossBox = ");
        tsb.Marshal(m_bOpenDefendBossBox);
        tsb.Marshal(", m_oMemberList = ");
        // The list is handed to tsb.Marshal as a whole, so how entries are printed is up to
        // CStringBuilder.
        tsb.Marshal(m_oMemberList);
        tsb.Marshal("}");
        return sb;
    }
};

/// <summary>
/// Request with no fields, like GetMyGroupArg.
/// </summary>
public class GetMyGuildArg : CData //获取我的公会
{
    public GetMyGuildArg()
    {} 

    public override void Clear()
    {}
    public override CData CreateData()
    {
        return new GetMyGuildArg();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GetMyGuildArg)this));
        os.UnMarshal(cd);
        return cd;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast still runs, so a non-COctetsStream stream throws here.
        COctetsStream sm = (COctetsStream)os;
      
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
      
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        tsb.Marshal("GetMyGuildArg{");
        tsb.Marshal("}");
        return sb;
    }
};

/// <summary>
/// Response with a result code followed by a nested GuildClientData object.
/// </summary>
public class GetMyGuildRes : CData //获取我的公会
{
    public ECliRetCode m_eResult;
    public GuildClientData m_oData;
    public GetMyGuildRes()
    {
        m_eResult=ECliRetCode.ECRC_SUCCESS;
        // Allocated eagerly because UnMarshal fills this object in place.
        m_oData=new GuildClientData();
    } 

    public override void Clear()
    {
        m_eResult=ECliRetCode.ECRC_SUCCESS;
        // Resets the nested data in place, keeping the same object.
        m_oData.Clear();
    }
    public override CData CreateData()
    {
        return new GetMyGuildRes();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GetMyGuildRes)this));
        os.UnMarshal(cd);
        return cd;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        // Result code first, then the guild data, matching the read order below.
        sm.Marshal(m_eResult);
        sm.Marshal(m_oData);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        sm.UnMarshal(ref m_eResult);
        // Without ref, the existing m_oData is filled rather than replaced.
        sm.UnMarshal(m_oData);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        tsb.Marshal("GetMyGuildRes{");
        tsb.Marshal("m_eResult = ");
        tsb.Marshal(m_eResult.ToString());
        tsb.Marshal(", m_oData = ");
        tsb.Marshal(m_oData);
        tsb.Marshal("}");
        return sb;
    }
};

/// <summary>
/// Summary of one group: ID, leader name and level, group name and member count, written in that
/// order.
/// </summary>
public class GroupBriefInfo : CData //队伍概要信息
{
    public UInt64 m_qwGroupID;
    public String m_strLeaderName;
    public UInt16 m_wLeaderLevel;
    public String m_strGroupName;
    /// <summary>
    /// A Byte holds 0 to 255.
    /// </summary>
    public Byte m_btMemberCount;
    public GroupBriefInfo()
    {
        m_qwGroupID=0;
        m_strLeaderName="";
        m_wLeaderLevel=0;
        m_strGroupName="";
        // All fields return to these values on Clear as well.
        m_btMemberCount=0;
    } 

    public override void Clear()
    {
        m_qwGroupID=0;
        m_strLeaderName="";
        m_wLeaderLevel=0;
        m_strGroupName="";
        m_btMemberCount=0;
    }
    public override CData CreateData()
    {
        return new GroupBriefInfo();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GroupBriefInfo)this));
        os.UnMarshal(cd);
        return cd;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        // Order on the wire: group ID, leader name, leader level, group name, member count.
        sm.Marshal(m_qwGroupID);
        sm.Marshal(m_strLeaderName);
        sm.Marshal(m_wLeaderLevel);
        sm.Marshal(m_strGroupName);
        sm.Marshal(m_btMemberCount);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        // Reads mirror the writes above one for one; each ref writes straight into the field.
        sm.UnMarshal(ref m_qwGroupID);
        sm.UnMarshal(ref m_strLeaderName);
        sm.UnMarshal(ref m_wLeaderLevel);
        sm.UnMarshal(ref m_strGroupName);
        sm.UnMarshal(ref m_btMemberCount);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        tsb.Marshal("GroupBriefInfo{");
        tsb.Marshal("m_qwGroupID = ");
        tsb.Marshal(m_qwGroupID);
        tsb.Marshal(", m_strLeaderName = ");
        tsb.Marshal(m_strLeaderName);
        tsb.Marshal(", m_wLeaderLevel = ");
        tsb.Marshal(m_wLeaderLevel);
        tsb.Marshal(", m_strGroupName = ");
        tsb.Marshal(m_strGroupName);
        tsb.Marshal(", m_btMemberCount = ");
        // The cast to int selects the int overload of tsb.Marshal instead of any Byte overload.
        tsb.Marshal((int)m_btMemberCount);
        tsb.Marshal("}");
        return sb;
    }
};

/// <summary>
/// Request with no fields; the message type alone carries it.
/// </summary>
public class GroupChallengeArg : CData //发起队伍挑战
{
    public GroupChallengeArg()
    {} 

    public override void Clear()
    {}
    public override CData CreateData()
    {
        return new GroupChallengeArg();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GroupChallengeArg)this));
        os.UnMarshal(cd);
        return cd;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // Nothing is written; the cast still requires a COctetsStream.
        COctetsStream sm = (COctetsStream)os;
      
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
      
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        tsb.Marshal("GroupChallengeArg{");
        tsb.Marshal("}");
        return sb;
    }
};

/// <summary>
/// Response whose only content is the result code.
/// </summary>
public class GroupChallengeRes : CData //发起队伍挑战
{
    public ECliRetCode m_eResult;
    public GroupChallengeRes()
    {
        // Defaults to ECRC_SUCCESS, so a new or cleared instance reports success until a value is
        // read or set.
        m_eResult=ECliRetCode.ECRC_SUCCESS;
    } 

    public override void Clear()
    {
        m_eResult=ECliRetCode.ECRC_SUCCESS;
    }
    public override CData CreateData()
    {
        return new GroupChallengeRes();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cd = CreateData();
        os.Marshal(((GroupChallengeRes)this));
        os.UnMarshal(cd);
        return cd;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        // The result code is the whole body of this message.
        sm.Marshal(m_eResult);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream sm = (COctetsStream)os;
        // Reads the result code by ref, overwriting the ECRC_SUCCESS default.
        sm.UnMarshal(ref m_eResult);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder tsb = (CStringBuilder)sb;
        tsb.Marshal("GroupChallengeRes{");
        tsb.Marshal("m_eResult = ");
        // Logged by enum name, or by number if the value is not a defined member.
        tsb.Marshal(m_eResult.ToString());
        tsb.Marshal("}");
        return sb;
    }
};
