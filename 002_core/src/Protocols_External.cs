/*
 * Defines request (Arg) and response (Res) messages for a group lookup, collection lists and
 * details, and the defend-Kaifeng info, damage and reward exchanges, each as a CData that
 * serializes itself to a COctetsStream. Every class follows one pattern. The constructor and Clear
 * set the same defaults, and Marshal and UnMarshal visit the fields in one fixed order. Clone
 * round-trips through a fresh stream into a CreateData instance, and MarshalString renders the
 * fields as text. Arg classes without fields write and read nothing, so those messages carry an
 * empty payload.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class GetGroupInfoArg : CData
{
    public UInt64 m_qwGroupID;

    public GetGroupInfoArg()
    {
        m_qwGroupID = 0;
    }

    public override void Clear()
    {
        m_qwGroupID = 0;
    }
    public override CData CreateData()
    {
        return new GetGroupInfoArg();
    }

    /// <summary>
    /// Deep copy by round trip: Marshal writes the id into a new stream, and UnMarshal reads it
    /// into the instance CreateData returns, so the copy shares nothing with the source.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    /// <summary>
    /// Requires a COctetsStream; the explicit cast throws InvalidCastException for any other
    /// IOctetsStream implementation.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_qwGroupID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_qwGroupID);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetGroupInfoArg{");
        oos.Marshal("m_qwGroupID = ");
        oos.Marshal(m_qwGroupID);
        oos.Marshal("}");
        return sb;
    }
}

public class GetCollectionListArg : CData
{
    public ECollectionType m_eCollectionType;

    public GetCollectionListArg()
    {
        // Both the constructor and Clear set COLLECTION_DEFEND_KAIFENG, so a new or cleared
        // request names that collection type unless the caller changes it.
        m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
    }

    public override void Clear()
    {
        m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
    }
    public override CData CreateData()
    {
        return new GetCollectionListArg();
    }

    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_eCollectionType);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_eCollectionType);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetCollectionListArg{");
        oos.Marshal("m_eCollectionType = ");
        // Enum ToString gives the member's name, or its number when the value matches no declared
        // member.
        oos.Marshal(m_eCollectionType.ToString());
        oos.Marshal("}");
        return sb;
    }
}

public class GetCollectionListRes : CData
{
    /// <summary>
    /// Created once in the constructor and never reassigned here. Clear empties it in place and
    /// UnMarshal works on this same object, so anyone already holding the list reference sees the
    /// new contents.
    /// </summary>
    public List<CollectionInfo> m_oCollectionList;

    public GetCollectionListRes()
    {
        m_oCollectionList = new List<CollectionInfo>();
    }

    public override void Clear()
    {
        // Empties rather than replaces the list, keeping the field non-null for the next
        // UnMarshal.
        m_oCollectionList.Clear();
    }
    public override CData CreateData()
    {
        return new GetCollectionListRes();
    }

    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_oCollectionList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        // The list is passed without ref, so the stream works on the object already held here
        // instead of assigning a new one. That is why the field must be non-null before reading.
        oos.UnMarshal(m_oCollectionList);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetCollectionListRes{");
        oos.Marshal("m_oCollectionList = ");
        oos.Marshal(m_oCollectionList);
        oos.Marshal("}");
        return sb;
    }
}

public class GetCollectionDetailArg : CData
{
    public UInt64 m_qwCollectionID;

    public GetCollectionDetailArg()
    {
        m_qwCollectionID = 0;
    }

    public override void Clear()
    {
        m_qwCollectionID = 0;
    }
    public override CData CreateData()
    {
        return new GetCollectionDetailArg();
    }

    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_qwCollectionID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_qwCollectionID);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetCollectionDetailArg{");
        oos.Marshal("m_qwCollectionID = ");
        oos.Marshal(m_qwCollectionID);
        oos.Marshal("}");
        return sb;
    }
}

public class GetCollectionDetailRes : CData
{
    /// <summary>
    /// Result code goes first on the wire. It defaults to ECRC_SUCCESS, so a response sent without
    /// setting it serializes as success.
    /// </summary>
    public ECliRetCode m_eResult;
    public UInt64 m_qwLeaderID;
    public string m_strCollectionName;
    public List<CollectionClientMember> m_oCollectionMembers;
    
    public GetCollectionDetailRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_qwLeaderID = 0;
        // Starts as an empty string rather than null, here and in Clear, so a constructed or
        // cleared instance never hands Marshal a null name.
        m_strCollectionName = "";
        m_oCollectionMembers = new List<CollectionClientMember>();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_qwLeaderID = 0;
        m_strCollectionName = "";
        m_oCollectionMembers.Clear();
    }
    public override CData CreateData()
    {
        return new GetCollectionDetailRes();
    }

    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    /// <summary>
    /// Order is result, leader id, name, then member list. UnMarshal reads the same sequence, and
    /// reordering only one side makes every later field decode from the wrong bytes.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_eResult);
        oos.Marshal(m_qwLeaderID);
        oos.Marshal(m_strCollectionName);
        oos.Marshal(m_oCollectionMembers);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_eResult);
        oos.UnMarshal(ref m_qwLeaderID);
        oos.UnMarshal(ref m_strCollectionName);
        // The member list is filled in the existing instance, like the collection list above,
        // while the scalar fields are assigned through ref.
        oos.UnMarshal(m_oCollectionMembers);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetCollectionDetailRes{");
        oos.Marshal("m_eResult = ");
        oos.Marshal(m_eResult.ToString());
        oos.Marshal(", m_qwLeaderID = ");
        oos.Marshal(m_qwLeaderID);
        oos.Marshal(", m_strCollectionName = ");
        oos.Marshal(m_strCollectionName);
        oos.Marshal(", m_oCollectionMembers = ");
        oos.Marshal(m_oCollectionMembers);
        oos.Marshal("}");
        return sb;
    }
}

public class GetDefendKaiFengInfoArg : CData
{
    public GetDefendKaiFengInfoArg()
    {
    }

    public override void Clear()
    {
    }
    public override CData CreateData()
    {
        return new GetDefendKaiFengInfoArg();
    }

    /// <summary>
    /// Clone still round-trips through a stream; with nothing written, it simply yields a fresh
    /// instance.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    /// <summary>
    /// Writes zero bytes because the request has no fields, and UnMarshal correspondingly reads
    /// nothing.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetDefendKaiFengInfoArg{");
        oos.Marshal("}");
        return sb;
    }
}

public class GetDefendKaiFengInfoRes : CData
{
    /// <summary>
    /// Fields are serialized in declaration order, with the four flags between the head total and
    /// the boss id. Inserting a field in the middle changes the layout for every reader.
    /// </summary>
    public UInt32 m_dwTotalEnemyHead;
    public bool m_bCanGetSpecialReward;
    public bool m_bGotNormalReward;
    public bool m_bGotSpecialReward;
    public bool m_bGotFinalReward;
    public UInt32 m_dwBossID;
    public byte m_btWeekDay;
    public UInt32 m_dwGuildContribution;
    public UInt32 m_dwGuildExp;

    public GetDefendKaiFengInfoRes()
    {
        m_dwTotalEnemyHead = 0;
        m_bCanGetSpecialReward = false;
        m_bGotNormalReward = false;
        m_bGotSpecialReward = false;
        m_bGotFinalReward = false;
        m_dwBossID = 0;
        m_btWeekDay = 0;
        m_dwGuildContribution = 0;
        m_dwGuildExp = 0;
    }

    public override void Clear()
    {
        m_dwTotalEnemyHead = 0;
        m_bCanGetSpecialReward = false;
        m_bGotNormalReward = false;
        m_bGotSpecialReward = false;
        m_bGotFinalReward = false;
        m_dwBossID = 0;
        m_btWeekDay = 0;
        m_dwGuildContribution = 0;
        m_dwGuildExp = 0;
    }
    public override CData CreateData()
    {
        return new GetDefendKaiFengInfoRes();
    }

    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_dwTotalEnemyHead);
        // Each flag goes through the stream's bool overload in turn. UnMarshal reads them back in
        // the same sequence, so swapping two of these lines would silently exchange flag values.
        oos.Marshal(m_bCanGetSpecialReward);
        oos.Marshal(m_bGotNormalReward);
        oos.Marshal(m_bGotSpecialReward);
        oos.Marshal(m_bGotFinalReward);
        oos.Marshal(m_dwBossID);
        oos.Marshal(m_btWeekDay);
        oos.Marshal(m_dwGuildContribution);
        oos.Marshal(m_dwGuildExp);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_dwTotalEnemyHead);
        oos.UnMarshal(ref m_bCanGetSpecialReward);
        oos.UnMarshal(ref m_bGotNormalReward);
        oos.UnMarshal(ref m_bGotSpecialReward);
        oos.UnMarshal(ref m_bGotFinalReward);
        oos.UnMarshal(ref m_dwBossID);
        oos.UnMarshal(ref m_btWeekDay);
        oos.UnMarshal(ref m_dwGuildContribution);
        oos.UnMarshal(ref m_dwGuildExp);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetDefendKaiFengInfoRes{");
        oos.Marshal("m_dwTotalEnemyHead = ");
        oos.Marshal(m_dwTotalEnemyHead);
        oos.Marshal(", m_bCanGetSpecialReward = ");
        oos.Marshal(m_bCanGetSpecialReward);
        oos.Marshal(", m_bGotNormalReward = ");
        oos.Marshal(m_bGotNormalReward);
        oos.Marshal(", m_bGotSpecialReward = ");
        oos.Marshal(m_bGotSpecialReward);
        oos.Marshal(", m_bGotFinalReward = ");
        oos.Marshal(m_bGotFinalReward);
        oos.Marshal(", m_dwBossID = ");
        oos.Marshal(m_dwBossID);
        oos.Marshal(", m_btWeekDay = ");
        // Cast to int so the weekday byte prints through the int overload, the same way
        // EnemyHeadConfig prints its level byte.
        oos.Marshal((int)m_btWeekDay);
        oos.Marshal(", m_dwGuildContribution = ");
        oos.Marshal(m_dwGuildContribution);
        oos.Marshal(", m_dwGuildExp = ");
        oos.Marshal(m_dwGuildExp);
        oos.Marshal("}");
        return sb;
    }
}

public class GetDefendKaiFengDamageArg : CData
{
    public GetDefendKaiFengDamageArg()
    {
    }

    public override void Clear()
    {
    }
    public override CData CreateData()
    {
        return new GetDefendKaiFengDamageArg();
    }

    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    /// <summary>
    /// Another empty request: nothing is written or read, only the type itself is sent.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetDefendKaiFengDamageArg{");
        oos.Marshal("}");
        return sb;
    }
}

public class GetDefendKaiFengDamageRes : CData
{
    /// <summary>
    /// Maps string keys to 32-bit values. SortedDictionary keeps entries ordered by key with the
    /// default string comparer and allows each key once, so a repeated key overwrites through the
    /// indexer or throws through Add.
    /// </summary>
    public SortedDictionary<String, UInt32> m_oDamageList;

    public GetDefendKaiFengDamageRes()
    {
        m_oDamageList = new SortedDictionary<string, uint>();
    }

    public override void Clear()
    {
        m_oDamageList.Clear();
    }
    public override CData CreateData()
    {
        return new GetDefendKaiFengDamageRes();
    }

    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_oDamageList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        // Like the lists, the dictionary is passed without ref and must already exist, which the
        // constructor ensures.
        oos.UnMarshal(m_oDamageList);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetDefendKaiFengDamageRes{");
        oos.Marshal("m_oDamageList = ");
        oos.Marshal(m_oDamageList);
        oos.Marshal("}");
        return sb;
    }
}

public class GetDefendKaiFengFinalRewardArg : CData
{
    public GetDefendKaiFengFinalRewardArg()
    {
    }

    public override void Clear()
    {
    }
    public override CData CreateData()
    {
        return new GetDefendKaiFengFinalRewardArg();
    }

    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetDefendKaiFengFinalRewardArg{");
        oos.Marshal("}");
        return sb;
    }
}

public class GetDefendKaiFengFinalRewardRes : CData
{
    /// <summary>
    /// The only field on the wire. ECRC_SUCCESS is set by both the constructor and Clear, so an
    /// unset result serializes as success.
    /// </summary>
    public ECliRetCode m_eResult;

    public GetDefendKaiFengFinalRewardRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override CData CreateData()
    {
        return new GetDefendKaiFengFinalRewardRes();
    }

    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_eResult);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_eResult);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetDefendKaiFengFinalRewardRes{");
        oos.Marshal("m_eResult = ");
        oos.Marshal(m_eResult.ToString());
        oos.Marshal("}");
        return sb;
    }
}

/// <summary>
/// Same empty-payload shape as the final-reward request; only the type differs.
/// </summary>
public class GetDefendKaiFengSpecialRewardArg : CData
{
    public GetDefendKaiFengSpecialRewardArg()
    {
    }

    public override void Clear()
    {
    }
    public override CData CreateData()
    {
        return new GetDefendKaiFengSpecialRewardArg();
    }

    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        oos.Marshal("GetDefendKaiFengSpecialRewardArg{");
        oos.Marshal("}");
        return sb;
    }
}

public class GetDefendKaiFengSpecialRewardRes : CData
{
    /// <summary>
    /// Same single result-code layout as the final-reward response. The two classes differ only in
    /// type and in the name MarshalString prints.
    /// </summary>
    public ECliRetCode m_eResult;

    public GetDefendKaiFengSpecialRewardRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    public override CData CreateData()
    {
        return new GetDefendKaiFengSpecialRewardRes();
    }

    public override CData Clone()
    {
        COctetsStream oss = new COctetsStream();
        CData rst = CreateData();
        oss.Marshal(this);
        oss.UnMarshal(rst);

        return rst;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.Marshal(m_eResult);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = (COctetsStream)os;
        oos.UnMarshal(ref m_eResult);

        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder oos = (CStringBuilder)sb;
        // Prints the type name followed by the result's enum name, giving text like
        // GetDefendKaiFengSpecialRewardRes{m_eResult = ECRC_SUCCESS}.
        oos.Marshal("GetDefendKaiFengSpecialRewardRes{");
        oos.Marshal("m_eResult = ");
        oos.Marshal(m_eResult.ToString());
        oos.Marshal("}");
        return sb;
    }
}
