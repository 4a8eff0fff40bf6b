/*
 * Defines three message records for the PK2V2 mode. MoveHeroArg carries a match ID, an account ID
 * and two hero IDs, MoveHeroRes carries one result code, and NewPK2V2Data wraps a
 * NewPK2V2ResultData. Each follows the same CData pattern as the config record: a zeroing
 * constructor and Clear, Marshal and UnMarshal in a fixed order over a COctetsStream, Clone by a
 * serialization round trip, and a text form for logs.
 */
using OBBENOR;

/////////// ge_h::MoveHeroArg ///////////

public class MoveHeroArg : CData
{
    /// <summary>
    /// Marshal and UnMarshal both use the order match ID, account ID, then the two hero IDs. Of
    /// these four fields, m_qwAccountID is the only 64-bit one.
    /// </summary>
    public uint m_dwMatchID;
    public ulong m_qwAccountID;
    /// <summary>
    /// Both hero slots are zero after construction or Clear. This class does not check them for
    /// zero or for equal values.
    /// </summary>
    public uint m_dwHeroID1;
    public uint m_dwHeroID2;

    public MoveHeroArg()
    {
        m_dwMatchID = 0U;
        m_qwAccountID = 0UL;
        m_dwHeroID1 = 0U;
        m_dwHeroID2 = 0U;
    }

    public override void Clear()
    {
        m_dwMatchID = 0;
        m_qwAccountID = 0;
        m_dwHeroID1 = 0;
        m_dwHeroID2 = 0;
    }

    // override
    public override CData CreateData()
    {
        return new MoveHeroArg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    // codec
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os2 = (COctetsStream)os;
        os2.Marshal(m_dwMatchID);
        os2.Marshal(m_qwAccountID);
        os2.Marshal(m_dwHeroID1);
        os2.Marshal(m_dwHeroID2);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os2 = (COctetsStream)os;
        os2.UnMarshal(ref m_dwMatchID);
        os2.UnMarshal(ref m_qwAccountID);
        os2.UnMarshal(ref m_dwHeroID1);
        os2.UnMarshal(ref m_dwHeroID2);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder sb2 = (CStringBuilder)sb;
        sb2.Marshal("MoveHeroArg{");
        sb2.Marshal("m_dwMatchID = ");
        sb2.Marshal(m_dwMatchID);
        sb2.Marshal(", m_qwAccountID = ");
        sb2.Marshal(m_qwAccountID);
        sb2.Marshal(", m_dwHeroID1 = ");
        sb2.Marshal(m_dwHeroID1);
        sb2.Marshal(", m_dwHeroID2 = ");
        sb2.Marshal(m_dwHeroID2);
        sb2.Marshal("}");
        return sb2;
    }
}

/////////// gs_h::MoveHeroRes ///////////

public class MoveHeroRes : CData
{
    /// <summary>
    /// Both the constructor and Clear set this to ECRC_SUCCESS, so a new or reset response reads as
    /// success until a real result is unmarshalled.
    /// </summary>
    public ECliRetCode m_eResult; // ECliRetCode 0:成功|1:操作正在进行中|1:活动时间已经过了|2:帐号状态不正确|3:角色未找到|4:玩家不在线|100:没找到活动|101:活动没开启|102:参加次数已满上限|103:玩家等级不符合要求|104:报名时间不符合|105:buff-npc不存在

    public MoveHeroRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS; // 0
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS; // 0
    }

    // override
    public override CData CreateData()
    {
        return new MoveHeroRes();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    // codec
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os2 = (COctetsStream)os;
        os2.Marshal(m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os2 = (COctetsStream)os;
        os2.UnMarshal(ref m_eResult);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder sb2 = (CStringBuilder)sb;
        sb2.Marshal("MoveHeroRes{");
        sb2.Marshal("m_eResult = ");
        // ToString gives the enum member's name, or the bare number when the value matches no
        // declared member, so undeclared codes still show up in logs.
        sb2.Marshal(m_eResult.ToString());
        sb2.Marshal("}");
        return sb2;
    }
}

// 服务器返回
public class NewPK2V2Data : CData
{
    /// <summary>
    /// Created once in the constructor, emptied by Clear and filled in place by UnMarshal. This
    /// class never replaces it, so its Clear and UnMarshal calls always find an object.
    /// </summary>
    public NewPK2V2ResultData m_oResultData;

    public NewPK2V2Data()
    {
        m_oResultData = new NewPK2V2ResultData();
    }

    public override void Clear()
    {
        m_oResultData.Clear();
    }

    // override
    public override CData CreateData()
    {
        return new NewPK2V2Data();
    }

    /// <summary>
    /// The round trip serializes the nested result data and reads it back into the new wrapper's
    /// own NewPK2V2ResultData, made by its constructor.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    // codec
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os2 = (COctetsStream)os;
        os2.Marshal(m_oResultData);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os2 = (COctetsStream)os;
        os2.UnMarshal(m_oResultData);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder sb2 = (CStringBuilder)sb;
        sb2.Marshal("NewPK2V2Data{");
        sb2.Marshal("m_oResultData = ");
        sb2.Marshal(m_oResultData);
        sb2.Marshal("}");
        return sb2;
    }
}
