/*
 * Defines message and record types that can be serialized. Each type derives from CData or
 * CProtocol, keeps its payload in public fields, and writes and reads those fields on a
 * COctetsStream in one fixed order. Clone makes a copy by marshalling the instance into a fresh
 * stream and unmarshalling it into a new object from CreateData, so CreateData and the two stream
 * methods must stay consistent. MarshalString writes the same fields as readable text into a
 * CStringBuilder. The CProtocol types also pass a numeric type id to their base constructor,
 * repeat it in a PROTOCOL_TYPE constant, and report a fixed name, a profile level of 0 and that
 * they can be cached.
 */
using OBBENOR;

/// <summary>
/// Record of thirteen per-account fields, including a name and a list of hero ids, that is written
/// and read as one unit.
/// </summary>
public class RankAccountData : CData
{

    public ulong m_qwAccountID;

    public uint m_dwScore;

    public uint m_dwWinGameCount;

    public uint m_dwTotalGameCount;

    public uint m_dwRank;

    public ushort m_wSrcZoneID;

    public ushort m_wBirthZoneID;

    public string m_strAccountName;

    public uint m_dwHeadImageID;

    public ushort m_wLevel;

    public byte m_btVipLevel;

    public uint m_dwHeadFrameID;

    /// <summary>
    /// The constructor creates this list once and it is then reused: Clear empties it in place and
    /// UnMarshal fills it in place, so code holding a reference to it sees those changes.
    /// </summary>
    public System.Collections.Generic.List<uint> m_oFrequentUsedHeroIDs;

    /// <summary>
    /// Sets every field explicitly, to the same values Clear uses, so a new instance and a cleared
    /// one start out identical.
    /// </summary>
    public RankAccountData()
    {
        m_qwAccountID = 0uL;
        m_dwScore = 0u;
        m_dwWinGameCount = 0u;
        m_dwTotalGameCount = 0u;
        m_dwRank = 0u;
        m_wSrcZoneID = 0;
        m_wBirthZoneID = 0;
        // The name starts as an empty string rather than null, so a fresh object hands Marshal and
        // MarshalString a string instance.
        m_strAccountName = "";
        m_dwHeadImageID = 0u;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwHeadFrameID = 0u;
        m_oFrequentUsedHeroIDs = new System.Collections.Generic.List<uint>();
    }

    /// <summary>
    /// Resets every field to the constructor's values so a reused instance carries nothing from its
    /// last use; a field added to the class must be reset here as well as set in the constructor.
    /// </summary>
    public override void Clear()
    {
        m_qwAccountID = 0uL;
        m_dwScore = 0u;
        m_dwWinGameCount = 0u;
        m_dwTotalGameCount = 0u;
        m_dwRank = 0u;
        m_wSrcZoneID = 0;
        m_wBirthZoneID = 0;
        m_strAccountName = "";
        m_dwHeadImageID = 0u;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_dwHeadFrameID = 0u;
        // Empties the existing list instead of allocating a new one, keeping the same List object
        // that UnMarshal later fills.
        m_oFrequentUsedHeroIDs.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new RankAccountData();
    }

    /// <summary>
    /// Copies by round trip: this object is marshalled into a fresh stream, and that stream is then
    /// unmarshalled into a new instance from CreateData. The copy has its own list because the new
    /// instance's constructor creates one, and any field that Marshal skips would keep its default
    /// value in the copy.
    /// </summary>
    public override OBBENOR.CData Clone()
    {
        var octetsStream = new COctetsStream();
        var cData = CreateData();
        octetsStream.Marshal(this);
        octetsStream.UnMarshal(cData);
        return cData;
    }

    /// <summary>
    /// The call order here is the wire layout: account id (ulong); score, win count, total count
    /// and rank (uint each); the two zone ids (ushort); the name; head image (uint); level
    /// (ushort); VIP level (byte); head frame (uint); then the hero id list. UnMarshal must read in
    /// exactly this order with the same types, or every later field is read from the wrong bytes.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(IOctetsStream os)
    {
        // The explicit cast throws InvalidCastException if the stream is any other IOctetsStream
        // implementation, because the typed Marshal overloads used below are called on
        // COctetsStream.
        var outOs = (COctetsStream)os;
        outOs.Marshal(m_qwAccountID);
        outOs.Marshal(m_dwScore);
        outOs.Marshal(m_dwWinGameCount);
        outOs.Marshal(m_dwTotalGameCount);
        outOs.Marshal(m_dwRank);
        outOs.Marshal(m_wSrcZoneID);
        outOs.Marshal(m_wBirthZoneID);
        outOs.Marshal(m_strAccountName);
        outOs.Marshal(m_dwHeadImageID);
        outOs.Marshal(m_wLevel);
        outOs.Marshal(m_btVipLevel);
        outOs.Marshal(m_dwHeadFrameID);
        outOs.Marshal(m_oFrequentUsedHeroIDs);
        // Returns the stream that was passed in, not the cast variable; both refer to the same
        // object, so calls can be chained.
        return os;
    }

    /// <summary>
    /// Mirror of Marshal: reads each field by ref into this instance in the same order, overwriting
    /// whatever it held.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.UnMarshal(ref m_qwAccountID);
        outOs.UnMarshal(ref m_dwScore);
        outOs.UnMarshal(ref m_dwWinGameCount);
        outOs.UnMarshal(ref m_dwTotalGameCount);
        outOs.UnMarshal(ref m_dwRank);
        outOs.UnMarshal(ref m_wSrcZoneID);
        outOs.UnMarshal(ref m_wBirthZoneID);
        outOs.UnMarshal(ref m_strAccountName);
        outOs.UnMarshal(ref m_dwHeadImageID);
        outOs.UnMarshal(ref m_wLevel);
        outOs.UnMarshal(ref m_btVipLevel);
        outOs.UnMarshal(ref m_dwHeadFrameID);
        // The list is passed without ref, so the call can only fill the existing list object and
        // never swap in a new one.
        outOs.UnMarshal(m_oFrequentUsedHeroIDs);
        return os;
    }

    /// <summary>
    /// Builds debug text of the form RankAccountData{m_qwAccountID = ..., m_dwScore = ..., ...},
    /// listing the fields in the same order as the wire layout.
    /// </summary>
    public override OBBENOR.IStringBuilder MarshalString(IStringBuilder sb)
    {
        var outSb = (CStringBuilder)sb;
        outSb.Marshal("RankAccountData{");
        outSb.Marshal("m_qwAccountID = ");
        outSb.Marshal(m_qwAccountID);
        outSb.Marshal(", m_dwScore = ");
        outSb.Marshal(m_dwScore);
        outSb.Marshal(", m_dwWinGameCount = ");
        outSb.Marshal(m_dwWinGameCount);
        outSb.Marshal(", m_dwTotalGameCount = ");
        outSb.Marshal(m_dwTotalGameCount);
        outSb.Marshal(", m_dwRank = ");
        outSb.Marshal(m_dwRank);
        outSb.Marshal(", m_wSrcZoneID = ");
        outSb.Marshal(m_wSrcZoneID);
        outSb.Marshal(", m_wBirthZoneID = ");
        outSb.Marshal(m_wBirthZoneID);
        outSb.Marshal(", m_strAccountName = ");
        outSb.Marshal(m_strAccountName);
        outSb.Marshal(", m_dwHeadImageID = ");
        outSb.Marshal(m_dwHeadImageID);
        outSb.Marshal(", m_wLevel = ");
        outSb.Marshal(m_wLevel);
        outSb.Marshal(", m_btVipLevel = ");
        // The byte is cast to int so it goes through the integer overload and appears as a number.
        outSb.Marshal((int)m_btVipLevel);
        outSb.Marshal(", m_dwHeadFrameID = ");
        outSb.Marshal(m_dwHeadFrameID);
        outSb.Marshal(", m_oFrequentUsedHeroIDs = ");
        outSb.Marshal(m_oFrequentUsedHeroIDs);
        outSb.Marshal("}");
        return sb;
    }

}

/// <summary>
/// Argument with three fields: a match id (uint), an account id (ulong) and a signed position
/// (int).
/// </summary>
public class Select2V2HeroArg : CData
{

    public uint m_dwMatchID;

    public ulong m_qwAccountID;

    /// <summary>
    /// Signed int that defaults to 0; nothing in this class limits its range.
    /// </summary>
    public int m_nPosition;

    public Select2V2HeroArg()
    {
        m_dwMatchID = 0u;
        m_qwAccountID = 0uL;
        m_nPosition = 0;
    }

    public override void Clear()
    {
        m_dwMatchID = 0u;
        m_qwAccountID = 0uL;
        m_nPosition = 0;
    }

    public override OBBENOR.CData CreateData()
    {
        return new Select2V2HeroArg();
    }

    public override OBBENOR.CData Clone()
    {
        var octetsStream = new COctetsStream();
        var cData = CreateData();
        octetsStream.Marshal(this);
        octetsStream.UnMarshal(cData);
        return cData;
    }

    /// <summary>
    /// Writes match id, account id and position in that order; UnMarshal reads the same order, so
    /// reordering one method without the other corrupts the data.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.Marshal(m_dwMatchID);
        outOs.Marshal(m_qwAccountID);
        outOs.Marshal(m_nPosition);
        return os;
    }

    /// <summary>
    /// Reads match id, account id and position by ref, replacing the current values.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.UnMarshal(ref m_dwMatchID);
        outOs.UnMarshal(ref m_qwAccountID);
        outOs.UnMarshal(ref m_nPosition);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(IStringBuilder sb)
    {
        var outSb = (CStringBuilder)sb;
        outSb.Marshal("Select2V2HeroArg{");
        outSb.Marshal("m_dwMatchID = ");
        outSb.Marshal(m_dwMatchID);
        outSb.Marshal(", m_qwAccountID = ");
        outSb.Marshal(m_qwAccountID);
        outSb.Marshal(", m_nPosition = ");
        outSb.Marshal(m_nPosition);
        outSb.Marshal("}");
        return sb;
    }

}

/// <summary>
/// Result holder with a single ECliRetCode field, which is ECRC_SUCCESS both after construction and
/// after Clear.
/// </summary>
public class Select2V2HeroRes : CData
{

    public ECliRetCode m_eResult;

    public Select2V2HeroRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override OBBENOR.CData CreateData()
    {
        return new Select2V2HeroRes();
    }

    public override OBBENOR.CData Clone()
    {
        var octetsStream = new COctetsStream();
        var cData = CreateData();
        octetsStream.Marshal(this);
        octetsStream.UnMarshal(cData);
        return cData;
    }

    public override OBBENOR.IOctetsStream Marshal(IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.Marshal(m_eResult);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.UnMarshal(ref m_eResult);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(IStringBuilder sb)
    {
        var outSb = (CStringBuilder)sb;
        outSb.Marshal("Select2V2HeroRes{");
        outSb.Marshal("m_eResult = ");
        // ToString gives the enum member's name; a value with no named member prints as its
        // number.
        outSb.Marshal(m_eResult.ToString());
        outSb.Marshal("}");
        return sb;
    }

}

/// <summary>
/// Protocol message carrying two account ids, with type id 1140.
/// </summary>
public class PtcC2BReq_InvitePK2V2Team : OBBENOR.CProtocol
{

    /// <summary>
    /// Must equal the value passed to the base constructor below; the constructor does not read
    /// this constant, so editing one does not update the other.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1140u;

    public ulong m_qwAccountID;

    public ulong m_qwInviteeID;

    /// <summary>
    /// Passes 1140 to the CProtocol constructor; Clear resets only the two ids, not anything set up
    /// by the base.
    /// </summary>
    public PtcC2BReq_InvitePK2V2Team()
        : base(1140u)
    {
        m_qwAccountID = 0uL;
        m_qwInviteeID = 0uL;
    }

    /// <summary>
    /// Returns a fixed literal equal to the class name, so renaming the class does not change what
    /// this reports.
    /// </summary>
    public override string GetName()
    {
        return "PtcC2BReq_InvitePK2V2Team";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0uL;
        m_qwInviteeID = 0uL;
    }

    /// <summary>
    /// Returns true unconditionally, declaring instances of this message cacheable; Clear resets
    /// both ids to 0.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2BReq_InvitePK2V2Team();
    }

    public override OBBENOR.CData Clone()
    {
        var octetsStream = new COctetsStream();
        var cData = CreateData();
        octetsStream.Marshal(this);
        octetsStream.UnMarshal(cData);
        return cData;
    }

    /// <summary>
    /// Writes the account id before the invitee id, both as ulong; UnMarshal reads them back in
    /// that order.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.Marshal(m_qwAccountID);
        outOs.Marshal(m_qwInviteeID);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.UnMarshal(ref m_qwAccountID);
        outOs.UnMarshal(ref m_qwInviteeID);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(IStringBuilder sb)
    {
        var outSb = (CStringBuilder)sb;
        outSb.Marshal("PtcC2BReq_InvitePK2V2Team{");
        outSb.Marshal("m_qwAccountID = ");
        outSb.Marshal(m_qwAccountID);
        outSb.Marshal(", m_qwInviteeID = ");
        outSb.Marshal(m_qwInviteeID);
        outSb.Marshal("}");
        return sb;
    }

}

/// <summary>
/// Reply message, type id 1141, with inviter and invitee ids, an agree flag, a result code and a
/// team id.
/// </summary>
public class PtcC2BReq_ReplyInvitePK2V2Team : OBBENOR.CProtocol
{

    public const uint PROTOCOL_TYPE = 1141u;

    public ulong m_qwInviterID;

    public ulong m_qwInviteeID;

    /// <summary>
    /// Defaults to false on construction and on Clear.
    /// </summary>
    public bool m_bAgree;

    public ECliRetCode m_eResult;

    public uint m_dwTeamID;

    public PtcC2BReq_ReplyInvitePK2V2Team()
        : base(1141u)
    {
        m_qwInviterID = 0uL;
        m_qwInviteeID = 0uL;
        m_bAgree = false;
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwTeamID = 0u;
    }

    public override string GetName()
    {
        return "PtcC2BReq_ReplyInvitePK2V2Team";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_qwInviterID = 0uL;
        m_qwInviteeID = 0uL;
        m_bAgree = false;
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwTeamID = 0u;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2BReq_ReplyInvitePK2V2Team();
    }

    public override OBBENOR.CData Clone()
    {
        var octetsStream = new COctetsStream();
        var cData = CreateData();
        octetsStream.Marshal(this);
        octetsStream.UnMarshal(cData);
        return cData;
    }

    /// <summary>
    /// Layout: inviter id and invitee id (ulong each), agree flag (bool), result (ECliRetCode),
    /// team id (uint); UnMarshal matches this order one for one.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.Marshal(m_qwInviterID);
        outOs.Marshal(m_qwInviteeID);
        outOs.Marshal(m_bAgree);
        outOs.Marshal(m_eResult);
        outOs.Marshal(m_dwTeamID);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.UnMarshal(ref m_qwInviterID);
        outOs.UnMarshal(ref m_qwInviteeID);
        outOs.UnMarshal(ref m_bAgree);
        outOs.UnMarshal(ref m_eResult);
        outOs.UnMarshal(ref m_dwTeamID);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(IStringBuilder sb)
    {
        var outSb = (CStringBuilder)sb;
        outSb.Marshal("PtcC2BReq_ReplyInvitePK2V2Team{");
        outSb.Marshal("m_qwInviterID = ");
        outSb.Marshal(m_qwInviterID);
        outSb.Marshal(", m_qwInviteeID = ");
        outSb.Marshal(m_qwInviteeID);
        outSb.Marshal(", m_bAgree = ");
        outSb.Marshal(m_bAgree);
        outSb.Marshal(", m_eResult = ");
        // The enum is rendered by name through ToString, while the bool and the numbers use the
        // builder's own overloads.
        outSb.Marshal(m_eResult.ToString());
        outSb.Marshal(", m_dwTeamID = ");
        outSb.Marshal(m_dwTeamID);
        outSb.Marshal("}");
        return sb;
    }

}

/// <summary>
/// Leave message, type id 1142: an account id, a team type as ushort, and an ELeaveTeamReason that
/// defaults to ETLEAVE_NORMAL.
/// </summary>
public class PtcC2BReq_LeavePK2V2Team : OBBENOR.CProtocol
{

    public const uint PROTOCOL_TYPE = 1142u;

    public ulong m_qwAccountID;

    public ushort m_wTeamType;

    public ELeaveTeamReason m_eReason;

    public PtcC2BReq_LeavePK2V2Team()
        : base(1142u)
    {
        m_qwAccountID = 0uL;
        m_wTeamType = 0;
        m_eReason = ELeaveTeamReason.ETLEAVE_NORMAL;
    }

    public override string GetName()
    {
        return "PtcC2BReq_LeavePK2V2Team";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0uL;
        m_wTeamType = 0;
        m_eReason = ELeaveTeamReason.ETLEAVE_NORMAL;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2BReq_LeavePK2V2Team();
    }

    public override OBBENOR.CData Clone()
    {
        var octetsStream = new COctetsStream();
        var cData = CreateData();
        octetsStream.Marshal(this);
        octetsStream.UnMarshal(cData);
        return cData;
    }

    /// <summary>
    /// Writes account id, team type, reason in that order. The kick-out message below puts the team
    /// type first, so the two layouts are not interchangeable.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.Marshal(m_qwAccountID);
        outOs.Marshal(m_wTeamType);
        outOs.Marshal(m_eReason);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.UnMarshal(ref m_qwAccountID);
        outOs.UnMarshal(ref m_wTeamType);
        outOs.UnMarshal(ref m_eReason);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(IStringBuilder sb)
    {
        var outSb = (CStringBuilder)sb;
        outSb.Marshal("PtcC2BReq_LeavePK2V2Team{");
        outSb.Marshal("m_qwAccountID = ");
        outSb.Marshal(m_qwAccountID);
        outSb.Marshal(", m_wTeamType = ");
        outSb.Marshal(m_wTeamType);
        outSb.Marshal(", m_eReason = ");
        outSb.Marshal(m_eReason.ToString());
        outSb.Marshal("}");
        return sb;
    }

}

/// <summary>
/// Kick-out message, type id 1190, naming the requesting account and the account to remove, plus a
/// ushort team type.
/// </summary>
public class PtcC2BReq_KickOutPK2V2Team : OBBENOR.CProtocol
{

    public const uint PROTOCOL_TYPE = 1190u;

    public ushort m_wTeamType;

    public ulong m_qwAccountID;

    public ulong m_qwKickOutAccountID;

    public PtcC2BReq_KickOutPK2V2Team()
        : base(1190u)
    {
        m_wTeamType = 0;
        m_qwAccountID = 0uL;
        m_qwKickOutAccountID = 0uL;
    }

    public override string GetName()
    {
        return "PtcC2BReq_KickOutPK2V2Team";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_wTeamType = 0;
        m_qwAccountID = 0uL;
        m_qwKickOutAccountID = 0uL;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2BReq_KickOutPK2V2Team();
    }

    public override OBBENOR.CData Clone()
    {
        var octetsStream = new COctetsStream();
        var cData = CreateData();
        octetsStream.Marshal(this);
        octetsStream.UnMarshal(cData);
        return cData;
    }

    /// <summary>
    /// Team type comes first here, then the requester id and the removed account id; UnMarshal
    /// reads the same sequence.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.Marshal(m_wTeamType);
        outOs.Marshal(m_qwAccountID);
        outOs.Marshal(m_qwKickOutAccountID);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.UnMarshal(ref m_wTeamType);
        outOs.UnMarshal(ref m_qwAccountID);
        outOs.UnMarshal(ref m_qwKickOutAccountID);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(IStringBuilder sb)
    {
        var outSb = (CStringBuilder)sb;
        outSb.Marshal("PtcC2BReq_KickOutPK2V2Team{");
        outSb.Marshal("m_wTeamType = ");
        outSb.Marshal(m_wTeamType);
        outSb.Marshal(", m_qwAccountID = ");
        outSb.Marshal(m_qwAccountID);
        outSb.Marshal(", m_qwKickOutAccountID = ");
        outSb.Marshal(m_qwKickOutAccountID);
        outSb.Marshal("}");
        return sb;
    }

}

/// <summary>
/// Rank query, type id 1194, carrying an account id and an EPKType.
/// </summary>
public class PtcC2BReq_GetPK2V2Rank : OBBENOR.CProtocol
{

    public const uint PROTOCOL_TYPE = 1194u;

    public ulong m_qwAccountID;

    public EPKType m_ePKType;

    public PtcC2BReq_GetPK2V2Rank()
        : base(1194u)
    {
        m_qwAccountID = 0uL;
        // Defaults to PK1V1 on construction and Clear; a caller wanting another EPKType value must
        // set it before marshalling.
        m_ePKType = EPKType.PK1V1;
    }

    public override string GetName()
    {
        return "PtcC2BReq_GetPK2V2Rank";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0uL;
        m_ePKType = EPKType.PK1V1;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2BReq_GetPK2V2Rank();
    }

    public override OBBENOR.CData Clone()
    {
        var octetsStream = new COctetsStream();
        var cData = CreateData();
        octetsStream.Marshal(this);
        octetsStream.UnMarshal(cData);
        return cData;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.Marshal(m_qwAccountID);
        outOs.Marshal(m_ePKType);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.UnMarshal(ref m_qwAccountID);
        outOs.UnMarshal(ref m_ePKType);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(IStringBuilder sb)
    {
        var outSb = (CStringBuilder)sb;
        outSb.Marshal("PtcC2BReq_GetPK2V2Rank{");
        outSb.Marshal("m_qwAccountID = ");
        outSb.Marshal(m_qwAccountID);
        outSb.Marshal(", m_ePKType = ");
        outSb.Marshal(m_ePKType.ToString());
        outSb.Marshal("}");
        return sb;
    }

}

/// <summary>
/// List query, type id 1182, with an account id, an EPKType, a begin account id and a uint count;
/// these default to zero, or PK1V1 for the type.
/// </summary>
public class PtcC2BReq_GetPK2V2TopRankAccountList : OBBENOR.CProtocol
{

    public const uint PROTOCOL_TYPE = 1182u;

    public ulong m_qwAccountID;

    public EPKType m_ePKType;

    public ulong m_qwBeginAccountID;

    public uint m_dwCount;

    public PtcC2BReq_GetPK2V2TopRankAccountList()
        : base(1182u)
    {
        m_qwAccountID = 0uL;
        m_ePKType = EPKType.PK1V1;
        m_qwBeginAccountID = 0uL;
        m_dwCount = 0u;
    }

    public override string GetName()
    {
        return "PtcC2BReq_GetPK2V2TopRankAccountList";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0uL;
        m_ePKType = EPKType.PK1V1;
        m_qwBeginAccountID = 0uL;
        m_dwCount = 0u;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2BReq_GetPK2V2TopRankAccountList();
    }

    public override OBBENOR.CData Clone()
    {
        var octetsStream = new COctetsStream();
        var cData = CreateData();
        octetsStream.Marshal(this);
        octetsStream.UnMarshal(cData);
        return cData;
    }

    /// <summary>
    /// Order: account id, pk type, begin account id, count. The enum sits between the two ulong
    /// ids, so its encoded width decides where the begin id starts.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.Marshal(m_qwAccountID);
        outOs.Marshal(m_ePKType);
        outOs.Marshal(m_qwBeginAccountID);
        outOs.Marshal(m_dwCount);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        outOs.UnMarshal(ref m_qwAccountID);
        outOs.UnMarshal(ref m_ePKType);
        outOs.UnMarshal(ref m_qwBeginAccountID);
        outOs.UnMarshal(ref m_dwCount);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(IStringBuilder sb)
    {
        var outSb = (CStringBuilder)sb;
        outSb.Marshal("PtcC2BReq_GetPK2V2TopRankAccountList{");
        outSb.Marshal("m_qwAccountID = ");
        outSb.Marshal(m_qwAccountID);
        outSb.Marshal(", m_ePKType = ");
        outSb.Marshal(m_ePKType.ToString());
        outSb.Marshal(", m_qwBeginAccountID = ");
        outSb.Marshal(m_qwBeginAccountID);
        outSb.Marshal(", m_dwCount = ");
        outSb.Marshal(m_dwCount);
        outSb.Marshal("}");
        return sb;
    }

}

/// <summary>
/// Request with no payload fields, type id 1165; instances differ only by their type.
/// </summary>
public class PtcC2GReq_GetPK2V2Data : OBBENOR.CProtocol
{

    public const uint PROTOCOL_TYPE = 1165u;

    public PtcC2GReq_GetPK2V2Data()
        : base(1165u)
    {
    }

    public override string GetName()
    {
        return "PtcC2GReq_GetPK2V2Data";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Nothing to reset, since the class has no fields.
    /// </summary>
    public override void Clear()
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2GReq_GetPK2V2Data();
    }

    /// <summary>
    /// Clone still round-trips through a stream, but with nothing written the copy is simply a new
    /// default instance.
    /// </summary>
    public override OBBENOR.CData Clone()
    {
        var octetsStream = new COctetsStream();
        var cData = CreateData();
        octetsStream.Marshal(this);
        octetsStream.UnMarshal(cData);
        return cData;
    }

    /// <summary>
    /// Writes no bytes; the cast is still made, so passing a stream that is not a COctetsStream
    /// still throws InvalidCastException here.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        return os;
    }

    /// <summary>
    /// Consumes nothing from the stream, so whatever follows this message is read next unchanged.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        var outOs = (COctetsStream)os;
        return os;
    }

    /// <summary>
    /// Produces just PtcC2GReq_GetPK2V2Data{} because there are no fields to list.
    /// </summary>
    public override OBBENOR.IStringBuilder MarshalString(IStringBuilder sb)
    {
        var outSb = (CStringBuilder)sb;
        outSb.Marshal("PtcC2GReq_GetPK2V2Data{");
        outSb.Marshal("}");
        return sb;
    }

}
