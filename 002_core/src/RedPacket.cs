/*
 * Defines the argument and result records for red packet calls: a rank query and its ranked list,
 * a give request and its result code, a grab request and its result, and a GrabInfo record holding
 * an account, name, amount and time. Each type follows one pattern: the constructor and Clear set
 * identical defaults, Marshal and UnMarshal move fields in one shared order, MarshalString prints
 * them, and Clone copies by writing to a new COctetsStream and reading back into a blank instance.
 * Enum fields and lists go through the concrete COctetsStream and CStringBuilder, so those methods
 * require those implementations.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Query argument naming which red packet rank to fetch; the enum defaults to
/// RED_PACKET_GUILD_GIVE_RANK in both the constructor and Clear, so an unset or cleared argument
/// asks for that rank.
/// </summary>
public class GetRedPacketRankArg : CData
{
    public ERedPacketRankType m_eRedPacketRankType;

    public GetRedPacketRankArg()
    {
        m_eRedPacketRankType = ERedPacketRankType.RED_PACKET_GUILD_GIVE_RANK;
    }

    public override void Clear()
    {
        m_eRedPacketRankType = ERedPacketRankType.RED_PACKET_GUILD_GIVE_RANK;
    }

    public override CData CreateData()
    {
        return new GetRedPacketRankArg();
    }

    public override CData Clone()
    {
        IOctetsStream t_Os = new COctetsStream();
        CData t_Clone = CreateData();
        t_Os.Marshal(this);
        t_Os.UnMarshal(t_Clone);
        return t_Clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream t_Stream = (COctetsStream)os;
        // Enum values go through the COctetsStream overload, hence the cast; a different
        // IOctetsStream implementation throws InvalidCastException here.
        t_Stream.Marshal(m_eRedPacketRankType);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream t_Stream = (COctetsStream)os;
        t_Stream.UnMarshal(ref m_eRedPacketRankType);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("GetRedPacketRankArg{");
        sb.Marshal("m_eRedPacketRankType = ");
        // ToString prints the enum member name, or the plain number for a value that matches no
        // member.
        sb.Marshal(m_eRedPacketRankType.ToString());
        sb.Marshal("}");
        return sb;
    }
}


/// <summary>
/// Query result: the ranked list, then m_dwSelfRank and m_dwSelfYuanBao, in that order on the
/// stream; both numbers return to zero on Clear.
/// </summary>
public class GetRedPacketRankRes : CData
{
    public List<RedPacketRankItem> m_oRedPacketRankList;
    public uint m_dwSelfRank;
    public uint m_dwSelfYuanBao;

    public GetRedPacketRankRes()
    {
        m_oRedPacketRankList = new List<RedPacketRankItem>();
        m_dwSelfRank = 0;
        m_dwSelfYuanBao = 0;
    }

    public override void Clear()
    {
        // Empties the list in place, keeping the same list object the constructor created.
        m_oRedPacketRankList.Clear();
        m_dwSelfRank = 0;
        m_dwSelfYuanBao = 0;
    }

    public override CData CreateData()
    {
        return new GetRedPacketRankRes();
    }

    public override CData Clone()
    {
        IOctetsStream t_Os = new COctetsStream();
        CData t_Clone = CreateData();
        t_Os.Marshal(this);
        t_Os.UnMarshal(t_Clone);
        return t_Clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream t_Stream = (COctetsStream)os;
        // The list comes first on the wire, so UnMarshal must read it before the two numbers; the
        // cast to COctetsStream is needed for the list overload.
        t_Stream.Marshal(m_oRedPacketRankList);
        os.Marshal(m_dwSelfRank);
        os.Marshal(m_dwSelfYuanBao);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream t_Stream = (COctetsStream)os;
        // Fills the existing list object; Clone relies on this, since CreateData hands it a fresh
        // empty list.
        t_Stream.UnMarshal(m_oRedPacketRankList);
        os.UnMarshal(ref m_dwSelfRank);
        os.UnMarshal(ref m_dwSelfYuanBao);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder t_Sb = (CStringBuilder)sb;
        sb.Marshal("GetRedPacketRankRes{");
        sb.Marshal("m_oRedPacketRankList = ");
        t_Sb.Marshal(m_oRedPacketRankList);
        sb.Marshal(", m_dwSelfRank = ");
        sb.Marshal(m_dwSelfRank);
        sb.Marshal(", m_dwSelfYuanBao = ");
        sb.Marshal(m_dwSelfYuanBao);
        sb.Marshal("}");
        return sb;
    }
}


/// <summary>
/// Give request whose four fields travel in declaration order m_dwYuanBao, m_dwFraction,
/// m_bIsRandom, m_qwAssignID; the constructor and Clear set every one to zero or false.
/// </summary>
public class GiveRedPacketArg : CData
{
    public uint m_dwYuanBao;
    public uint m_dwFraction;
    public bool m_bIsRandom;
    public ulong m_qwAssignID;

    public GiveRedPacketArg()
    {
        m_dwYuanBao = 0;
        m_dwFraction = 0;
        m_bIsRandom = false;
        m_qwAssignID = 0L;
    }

    public override void Clear()
    {
        m_dwYuanBao = 0;
        m_dwFraction = 0;
        m_bIsRandom = false;
        m_qwAssignID = 0L;
    }

    public override CData CreateData()
    {
        return new GiveRedPacketArg();
    }

    public override CData Clone()
    {
        IOctetsStream t_Os = new COctetsStream();
        CData t_Clone = CreateData();
        t_Os.Marshal(this);
        t_Os.UnMarshal(t_Clone);
        return t_Clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // Uses only IOctetsStream overloads, so unlike the enum and list types in this file, this
        // record's Marshal and UnMarshal work with any stream implementation.
        os.Marshal(m_dwYuanBao);
        os.Marshal(m_dwFraction);
        os.Marshal(m_bIsRandom);
        os.Marshal(m_qwAssignID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_dwYuanBao);
        os.UnMarshal(ref m_dwFraction);
        os.UnMarshal(ref m_bIsRandom);
        os.UnMarshal(ref m_qwAssignID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("GiveRedPacketArg{");
        sb.Marshal("m_dwYuanBao = ");
        sb.Marshal(m_dwYuanBao);
        sb.Marshal(", m_dwFraction = ");
        sb.Marshal(m_dwFraction);
        sb.Marshal(", m_bIsRandom = ");
        sb.Marshal(m_bIsRandom);
        sb.Marshal(", m_qwAssignID = ");
        sb.Marshal(m_qwAssignID);
        sb.Marshal("}");
        return sb;
    }
}


/// <summary>
/// Give result holding just a return code; it defaults to ECRC_SUCCESS, so a new or cleared
/// instance reads as success until a real code is unmarshaled into it.
/// </summary>
public class GiveRedPacketRes : CData
{
    public ECliRetCode m_eResult;

    public GiveRedPacketRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new GiveRedPacketRes();
    }

    public override CData Clone()
    {
        IOctetsStream t_Os = new COctetsStream();
        CData t_Clone = CreateData();
        t_Os.Marshal(this);
        t_Os.UnMarshal(t_Clone);
        return t_Clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream t_Stream = (COctetsStream)os;
        // Cast required for the enum overload on COctetsStream; UnMarshal uses the same cast for
        // the matching read.
        t_Stream.Marshal(m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream t_Stream = (COctetsStream)os;
        t_Stream.UnMarshal(ref m_eResult);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("GiveRedPacketRes{");
        sb.Marshal("m_eResult = ");
        sb.Marshal(m_eResult.ToString());
        sb.Marshal("}");
        return sb;
    }
}


/// <summary>
/// Record of one grab: account ID, name, amount and time, written in that order; the name starts as
/// an empty string, so a new or cleared record never holds a null name.
/// </summary>
public class GrabInfo : CData
{
    public ulong m_qwAccountID;
    public string m_strAccountName;
    public uint m_dwYuanBao;
    public uint m_dwTime;

    public GrabInfo()
    {
        m_qwAccountID = 0L;
        m_strAccountName = "";
        m_dwYuanBao = 0;
        m_dwTime = 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0L;
        m_strAccountName = "";
        m_dwYuanBao = 0;
        m_dwTime = 0;
    }

    public override CData CreateData()
    {
        return new GrabInfo();
    }

    public override CData Clone()
    {
        IOctetsStream t_Os = new COctetsStream();
        CData t_Clone = CreateData();
        t_Os.Marshal(this);
        t_Os.UnMarshal(t_Clone);
        return t_Clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        os.Marshal(m_qwAccountID);
        // The string sits between two numeric fields, so any change in how it is encoded shifts
        // the position of m_dwYuanBao and m_dwTime on read.
        os.Marshal(m_strAccountName);
        os.Marshal(m_dwYuanBao);
        os.Marshal(m_dwTime);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_qwAccountID);
        os.UnMarshal(ref m_strAccountName);
        os.UnMarshal(ref m_dwYuanBao);
        os.UnMarshal(ref m_dwTime);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("GrabInfo{");
        sb.Marshal("m_qwAccountID = ");
        sb.Marshal(m_qwAccountID);
        sb.Marshal(", m_strAccountName = ");
        sb.Marshal(m_strAccountName);
        sb.Marshal(", m_dwYuanBao = ");
        sb.Marshal(m_dwYuanBao);
        sb.Marshal(", m_dwTime = ");
        sb.Marshal(m_dwTime);
        sb.Marshal("}");
        return sb;
    }
}


/// <summary>
/// Grab request naming one red packet by its 64-bit ID; zero is the value after construction and
/// after Clear.
/// </summary>
public class GrabRedPacketArg : CData
{
    public ulong m_qwRedPacketID;

    public GrabRedPacketArg()
    {
        m_qwRedPacketID = 0L;
    }

    public override void Clear()
    {
        m_qwRedPacketID = 0L;
    }

    public override CData CreateData()
    {
        return new GrabRedPacketArg();
    }

    public override CData Clone()
    {
        IOctetsStream t_Os = new COctetsStream();
        CData t_Clone = CreateData();
        t_Os.Marshal(this);
        t_Os.UnMarshal(t_Clone);
        return t_Clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        os.Marshal(m_qwRedPacketID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_qwRedPacketID);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("GrabRedPacketArg{");
        sb.Marshal("m_qwRedPacketID = ");
        sb.Marshal(m_qwRedPacketID);
        sb.Marshal("}");
        return sb;
    }
}


/// <summary>
/// Grab result: a return code followed by m_dwGrabYuanBao; a new or cleared instance holds
/// ECRC_SUCCESS and zero.
/// </summary>
public class GrabRedPacketRes : CData
{
    public ECliRetCode m_eResult;
    public uint m_dwGrabYuanBao;

    public GrabRedPacketRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwGrabYuanBao = 0;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwGrabYuanBao = 0;
    }

    public override CData CreateData()
    {
        return new GrabRedPacketRes();
    }

    public override CData Clone()
    {
        IOctetsStream t_Os = new COctetsStream();
        CData t_Clone = CreateData();
        t_Os.Marshal(this);
        t_Os.UnMarshal(t_Clone);
        return t_Clone;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream t_Stream = (COctetsStream)os;
        // The enum goes through COctetsStream while the amount uses the plain interface overload;
        // both must stay in this order to match UnMarshal.
        t_Stream.Marshal(m_eResult);
        os.Marshal(m_dwGrabYuanBao);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream t_Stream = (COctetsStream)os;
        t_Stream.UnMarshal(ref m_eResult);
        os.UnMarshal(ref m_dwGrabYuanBao);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        sb.Marshal("GrabRedPacketRes{");
        sb.Marshal("m_eResult = ");
        // Prints the result code by member name via ToString, then the amount, e.g. a cleared
        // instance shows ECRC_SUCCESS followed by 0.
        sb.Marshal(m_eResult.ToString());
        sb.Marshal(", m_dwGrabYuanBao = ");
        sb.Marshal(m_dwGrabYuanBao);
        sb.Marshal("}");
        return sb;
    }
}
