/*
 * Defines network message classes that each derive from CData and turn their public fields into
 * bytes, back into fields, and into readable text. Marshal writes the fields to a COctetsStream in
 * a fixed order, and UnMarshal reads them back in that same order into an existing instance. Clone
 * combines the two: it marshals the object into a temporary stream and unmarshals the result into
 * a blank instance made by CreateData. Clear puts every field back to the value the constructor
 * gives it, and MarshalString writes a "TypeName{field = value, ...}" text form through a
 * CStringBuilder. Classes with no fields marshal to nothing at all.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Holds a result code, a creation time, a leader ID and a member list. The result starts as
/// ECRC_SUCCESS, so a new or cleared instance reports success until a caller or UnMarshal sets
/// another code.
/// </summary>
public class GetGroupInfoRes : CData
{
    public ECliRetCode m_eResult;
    public uint m_dwCreateTime;
    public ulong m_qwLeaderID;
    /// <summary>
    /// The constructor creates this list, and this class only empties it and never replaces it, so
    /// the field stays non-null unless outside code assigns null to it.
    /// </summary>
    public List<GroupMemberDetail> m_oMemberList;
    
    public GetGroupInfoRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwCreateTime = 0;
        m_qwLeaderID = 0;
        m_oMemberList = new List<GroupMemberDetail>();
    }

    /// <summary>
    /// Restores the constructor values. The member list is emptied in place with List.Clear rather
    /// than reallocated, so any outside reference to the same list also sees it empty.
    /// </summary>
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwCreateTime = 0;
        m_qwLeaderID = 0;
        m_oMemberList.Clear();
    }

    /// <summary>
    /// Returns a new instance of this exact type. Clone uses it to get a blank target that has the
    /// right runtime type.
    /// </summary>
    public override CData CreateData()
    {
        return new GetGroupInfoRes();
    }

    public override CData Clone()
    {
        // Marshals this object into a fresh stream, then unmarshals those bytes into the blank
        // instance. The copy therefore holds only what Marshal writes and UnMarshal reads, and any
        // field left out of that pair would come back at its constructor default.
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException unless the stream passed in is a COctetsStream. The
        // enum and the list go through COctetsStream methods, while the integers go through the
        // IOctetsStream interface; the casts decide which overload each call binds to.
        COctetsStream ss = (COctetsStream)os;
        // The write order is result, creation time, leader ID, member list. UnMarshal must read in
        // exactly this order, so adding or moving a field means changing both methods together.
        ss.Marshal(m_eResult);
        ((IOctetsStream)ss).Marshal(m_dwCreateTime);
        ((IOctetsStream)ss).Marshal(m_qwLeaderID);
        ss.Marshal(m_oMemberList);
        // Returns the same stream it was given so calls can be chained.
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        // The enum is read by ref straight into the field, in the same position Marshal wrote it.
        ss.UnMarshal(ref m_eResult);
        ((IOctetsStream)ss).UnMarshal(ref m_dwCreateTime);
        ((IOctetsStream)ss).UnMarshal(ref m_qwLeaderID);
        // The list is passed as an object, not by ref, so the read fills the instance the field
        // already holds. That instance was created by the constructor.
        ss.UnMarshal(m_oMemberList);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        // Produces text like "GetGroupInfoRes{m_eResult = ECRC_SUCCESS, m_dwCreateTime = ...,
        // m_qwLeaderID = ..., m_oMemberList = ...}". The enum goes through ToString, so it appears
        // as its member name rather than a number.
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGroupInfoRes{");
        ((IStringBuilder)ssb).Marshal("m_eResult = ");
        ((IStringBuilder)ssb).Marshal(m_eResult.ToString());
        ((IStringBuilder)ssb).Marshal(", m_dwCreateTime = ");
        ((IStringBuilder)ssb).Marshal(m_dwCreateTime);
        ((IStringBuilder)ssb).Marshal(", m_qwLeaderID = ");
        ((IStringBuilder)ssb).Marshal(m_qwLeaderID);
        ((IStringBuilder)ssb).Marshal(", m_oMemberList = ");
        // The list goes to the CStringBuilder overload, which decides how the elements are
        // rendered.
        ssb.Marshal(m_oMemberList);
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Has no fields. Marshal writes nothing and UnMarshal reads nothing, so it adds zero bytes to a
/// stream, and Clone just produces another empty instance.
/// </summary>
public class GetGroupListArg : CData
{
    
    public GetGroupListArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetGroupListArg();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    /// <summary>
    /// There are no fields, so the stream comes back unchanged. A message of this type is fully
    /// described by its type alone.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

	/// <summary>
	/// The text form is only the type name and empty braces, "GetGroupListArg{}".
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGroupListArg{");
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Carries only a group list and has no result code field, so a reader learns the outcome from the
/// list contents alone.
/// </summary>
public class GetGroupListRes : CData
{
    public List<GroupBriefInfo> m_oGroupList;
    
    public GetGroupListRes()
    {
        m_oGroupList = new List<GroupBriefInfo>();
    }

    public override void Clear()
    {
        // Empties the existing list in place, keeping the same object the constructor created.
        m_oGroupList.Clear();
    }

    public override CData CreateData()
    {
        return new GetGroupListRes();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        // The list is the only content written, so the wire form of this message is just the
        // serialized list.
        ss.Marshal(m_oGroupList);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        ss.UnMarshal(m_oGroupList);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGroupListRes{");
        ((IStringBuilder)ssb).Marshal("m_oGroupList = ");
        ssb.Marshal(m_oGroupList);
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Has no fields. Marshal and UnMarshal move no bytes, and the text form is
/// "GetGuildActivityInfoArg{}".
/// </summary>
public class GetGuildActivityInfoArg : CData
{
    
    public GetGuildActivityInfoArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetGuildActivityInfoArg();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildActivityInfoArg{");
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Holds two flags and three unsigned values. All of them are false or zero both after construction
/// and after Clear, so a cleared instance marshals the same bytes as a new one.
/// </summary>
public class GetGuildActivityInfoRes : CData
{
    public bool m_bCanStartQuestion;
    public bool m_bQuestionRunning;
    public uint m_dwQuestionCountDown;
    public uint m_dwGuildBossStartTime;
    public uint m_dwGuildBossLastTime;
    
    public GetGuildActivityInfoRes()
    {
        m_bCanStartQuestion = false;
        m_bQuestionRunning = false;
        m_dwQuestionCountDown = 0;
        m_dwGuildBossStartTime = 0;
        m_dwGuildBossLastTime = 0;
    }

    public override void Clear()
    {
        m_bCanStartQuestion = false;
        m_bQuestionRunning = false;
        m_dwQuestionCountDown = 0;
        m_dwGuildBossStartTime = 0;
        m_dwGuildBossLastTime = 0;
    }

    public override CData CreateData()
    {
        return new GetGuildActivityInfoRes();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The write order is the two bools, then the question countdown, the boss start time and
        // the boss last time. The UnMarshal below reads in the same sequence.
        COctetsStream ss = (COctetsStream)os;
        ((IOctetsStream)ss).Marshal(m_bCanStartQuestion);
        ((IOctetsStream)ss).Marshal(m_bQuestionRunning);
        ((IOctetsStream)ss).Marshal(m_dwQuestionCountDown);
        ((IOctetsStream)ss).Marshal(m_dwGuildBossStartTime);
        ((IOctetsStream)ss).Marshal(m_dwGuildBossLastTime);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Each value is read by ref into its field in the order Marshal wrote it. Reading the two
        // bools in swapped order would exchange their values without any error.
        COctetsStream ss = (COctetsStream)os;
        ((IOctetsStream)ss).UnMarshal(ref m_bCanStartQuestion);
        ((IOctetsStream)ss).UnMarshal(ref m_bQuestionRunning);
        ((IOctetsStream)ss).UnMarshal(ref m_dwQuestionCountDown);
        ((IOctetsStream)ss).UnMarshal(ref m_dwGuildBossStartTime);
        ((IOctetsStream)ss).UnMarshal(ref m_dwGuildBossLastTime);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        // The booleans and uints go to the builder's own overloads for those types, so their text
        // form is whatever those overloads produce.
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildActivityInfoRes{");
        ((IStringBuilder)ssb).Marshal("m_bCanStartQuestion = ");
        ((IStringBuilder)ssb).Marshal(m_bCanStartQuestion);
        ((IStringBuilder)ssb).Marshal(", m_bQuestionRunning = ");
        ((IStringBuilder)ssb).Marshal(m_bQuestionRunning);
        ((IStringBuilder)ssb).Marshal(", m_dwQuestionCountDown = ");
        ((IStringBuilder)ssb).Marshal(m_dwQuestionCountDown);
        ((IStringBuilder)ssb).Marshal(", m_dwGuildBossStartTime = ");
        ((IStringBuilder)ssb).Marshal(m_dwGuildBossStartTime);
        ((IStringBuilder)ssb).Marshal(", m_dwGuildBossLastTime = ");
        ((IStringBuilder)ssb).Marshal(m_dwGuildBossLastTime);
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Has no fields. Marshal and UnMarshal leave the stream untouched, and Clone yields a new empty
/// instance.
/// </summary>
public class GetGuildApplierListArg : CData
{
    
    public GetGuildApplierListArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetGuildApplierListArg();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildApplierListArg{");
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Pairs a result code with a list of appliers. The result defaults to ECRC_SUCCESS, and the list
/// is created once and only emptied afterwards.
/// </summary>
public class GetGuildApplierListRes : CData
{
    public ECliRetCode m_eResult;
    public List<GuildApplierData> m_oList;
    
    public GetGuildApplierListRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oList = new List<GuildApplierData>();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oList.Clear();
    }

    public override CData CreateData()
    {
        return new GetGuildApplierListRes();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        // The result is written first and the list second. The UnMarshal below keeps this order.
        ss.Marshal(m_eResult);
        ss.Marshal(m_oList);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        ss.UnMarshal(ref m_eResult);
        // Fills the existing list object rather than assigning a new one, which is why the
        // constructor must have created it.
        ss.UnMarshal(m_oList);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildApplierListRes{");
        ((IStringBuilder)ssb).Marshal("m_eResult = ");
        ((IStringBuilder)ssb).Marshal(m_eResult.ToString());
        ((IStringBuilder)ssb).Marshal(", m_oList = ");
        ssb.Marshal(m_oList);
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Has no fields. Its Marshal and UnMarshal are empty, and its text form is the type name in empty
/// braces.
/// </summary>
public class GetGuildConstructDataArg : CData
{
    
    public GetGuildConstructDataArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetGuildConstructDataArg();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildConstructDataArg{");
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Holds a result code and a single nested CData object rather than a list. The nested object is
/// created in the constructor.
/// </summary>
public class GetGuildConstructDataRes : CData
{
    public ECliRetCode m_eResult;
    public GuildConstructClientData m_oData;
    
    public GetGuildConstructDataRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oData = new GuildConstructClientData();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Delegates to the nested object's own Clear instead of replacing it, so what it resets
        // depends on that type.
        m_oData.Clear();
    }

    public override CData CreateData()
    {
        return new GetGuildConstructDataRes();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        // The result goes first, then the nested object through the interface's CData overload, so
        // its bytes follow the result code inline in the same stream.
        ss.Marshal(m_eResult);
        ((IOctetsStream)ss).Marshal((CData)m_oData);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        // Reads the result, then lets the nested object read its own fields into the existing
        // m_oData instance.
        ss.UnMarshal(ref m_eResult);
        ((IOctetsStream)ss).UnMarshal((CData)m_oData);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        // The nested object is passed as CData, so its own MarshalString-style rendering appears
        // between "m_oData = " and the closing brace.
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildConstructDataRes{");
        ((IStringBuilder)ssb).Marshal("m_eResult = ");
        ((IStringBuilder)ssb).Marshal(m_eResult.ToString());
        ((IStringBuilder)ssb).Marshal(", m_oData = ");
        ((IStringBuilder)ssb).Marshal((CData)m_oData);
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Carries a single name string used as the request value.
/// </summary>
public class GetGuildForApplyDataByNameArg : CData
{
    public string m_strName;
    
    public GetGuildForApplyDataByNameArg()
    {
        // Starts as an empty string rather than null, and Clear restores the same value, so a new
        // or cleared instance marshals a string field instead of a null.
        m_strName = "";
    }

    public override void Clear()
    {
        m_strName = "";
    }

    public override CData CreateData()
    {
        return new GetGuildForApplyDataByNameArg();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The name is the only field written, through the IOctetsStream string overload.
        COctetsStream ss = (COctetsStream)os;
        ((IOctetsStream)ss).Marshal(m_strName);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        ((IOctetsStream)ss).UnMarshal(ref m_strName);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildForApplyDataByNameArg{");
        ((IStringBuilder)ssb).Marshal("m_strName = ");
        ((IStringBuilder)ssb).Marshal(m_strName);
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Returns a result code plus a list of entries. The list is created once and only emptied by
/// Clear.
/// </summary>
public class GetGuildForApplyDataByNameRes : CData
{
    public ECliRetCode m_eResult;
    public List<GuildForApplyData> m_oData;
    
    public GetGuildForApplyDataByNameRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oData = new List<GuildForApplyData>();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oData.Clear();
    }

    public override CData CreateData()
    {
        return new GetGuildForApplyDataByNameRes();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        // The result is written first, then the list. The UnMarshal below reads them back in the
        // same order.
        ss.Marshal(m_eResult);
        ss.Marshal(m_oData);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        ss.UnMarshal(ref m_eResult);
        ss.UnMarshal(m_oData);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildForApplyDataByNameRes{");
        ((IStringBuilder)ssb).Marshal("m_eResult = ");
        ((IStringBuilder)ssb).Marshal(m_eResult.ToString());
        ((IStringBuilder)ssb).Marshal(", m_oData = ");
        ssb.Marshal(m_oData);
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Has no fields, so Marshal and UnMarshal move no bytes and the text form is
/// "GetGuildListForApplyArg{}".
/// </summary>
public class GetGuildListForApplyArg : CData
{
    
    public GetGuildListForApplyArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetGuildListForApplyArg();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildListForApplyArg{");
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Holds a result code and two lists: one of guild entries and one of ulong IDs.
/// </summary>
public class GetGuildListForApplyRes : CData
{
    public ECliRetCode m_eResult;
    public List<GuildForApplyData> m_oGuilds;
    public List<ulong> m_oAppliedGuildID;
    
    public GetGuildListForApplyRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oGuilds = new List<GuildForApplyData>();
        // Both lists are created here and are only emptied by Clear, never reallocated, so
        // UnMarshal can fill them directly.
        m_oAppliedGuildID = new List<ulong>();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oGuilds.Clear();
        m_oAppliedGuildID.Clear();
    }

    public override CData CreateData()
    {
        return new GetGuildListForApplyRes();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        // The write order is result, guild list, then ID list. The two lists hold different
        // element types, so swapping their order on one side would make the reader decode each
        // list's bytes as the wrong type.
        ss.Marshal(m_eResult);
        ss.Marshal(m_oGuilds);
        ss.Marshal(m_oAppliedGuildID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        // Mirrors Marshal step for step: the enum is read by ref, then each list is filled in
        // place.
        ss.UnMarshal(ref m_eResult);
        ss.UnMarshal(m_oGuilds);
        ss.UnMarshal(m_oAppliedGuildID);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        // Renders the result name and then both lists in field order, each list through the
        // CStringBuilder overload.
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildListForApplyRes{");
        ((IStringBuilder)ssb).Marshal("m_eResult = ");
        ((IStringBuilder)ssb).Marshal(m_eResult.ToString());
        ((IStringBuilder)ssb).Marshal(", m_oGuilds = ");
        ssb.Marshal(m_oGuilds);
        ((IStringBuilder)ssb).Marshal(", m_oAppliedGuildID = ");
        ssb.Marshal(m_oAppliedGuildID);
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Has no fields. Marshal and UnMarshal leave the stream as given, and Clone yields a fresh empty
/// instance.
/// </summary>
public class GetGuildMsgListArg : CData
{
    
    public GetGuildMsgListArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetGuildMsgListArg();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildMsgListArg{");
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Pairs a result code with a list of messages. Both take their constructor values again on Clear.
/// </summary>
public class GetGuildMsgListRes : CData
{
    public ECliRetCode m_eResult;
    public List<GuildMsg> m_oMsgList;
    
    public GetGuildMsgListRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oMsgList = new List<GuildMsg>();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oMsgList.Clear();
    }

    public override CData CreateData()
    {
        return new GetGuildMsgListRes();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        // The result is written before the message list, and the UnMarshal below reads them in
        // that order.
        ss.Marshal(m_eResult);
        ss.Marshal(m_oMsgList);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        ss.UnMarshal(ref m_eResult);
        ss.UnMarshal(m_oMsgList);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        // Produces "GetGuildMsgListRes{m_eResult = <enum name>, m_oMsgList = <list text>}".
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildMsgListRes{");
        ((IStringBuilder)ssb).Marshal("m_eResult = ");
        ((IStringBuilder)ssb).Marshal(m_eResult.ToString());
        ((IStringBuilder)ssb).Marshal(", m_oMsgList = ");
        ssb.Marshal(m_oMsgList);
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}

/// <summary>
/// Carries one 64-bit account ID as the request value.
/// </summary>
public class GetGuildOfAccountArg : CData
{
    public ulong m_qwAccountID;
    
    public GetGuildOfAccountArg()
    {
        // Starts at zero, and Clear sets it back to zero, so a new and a cleared instance marshal
        // identically.
        m_qwAccountID = 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0;
    }

    public override CData CreateData()
    {
        return new GetGuildOfAccountArg();
    }

    public override CData Clone()
    {
        var os = new COctetsStream();
        var instance = CreateData();
        ((IOctetsStream)os).Marshal((CData)this);
        ((IOctetsStream)os).UnMarshal(instance);
        return instance;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The ID is the only value written, through the interface's ulong overload. The UnMarshal
        // below reads it back by ref.
        COctetsStream ss = (COctetsStream)os;
        ((IOctetsStream)ss).Marshal(m_qwAccountID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream ss = (COctetsStream)os;
        ((IOctetsStream)ss).UnMarshal(ref m_qwAccountID);
        return os;
    }

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        // The text form is the type name with the single ID field inside braces.
        CStringBuilder ssb = (CStringBuilder)sb;
		((IStringBuilder)ssb).Marshal("GetGuildOfAccountArg{");
        ((IStringBuilder)ssb).Marshal("m_qwAccountID = ");
        ((IStringBuilder)ssb).Marshal(m_qwAccountID);
		((IStringBuilder)ssb).Marshal("}");
		return sb;
	}
}
