/*
 * Defines serializable configuration records and client request messages that all follow one
 * pattern built on CData and CProtocol. In each type, Marshal writes the fields to a COctetsStream
 * in a fixed order, and UnMarshal reads them back in that same order. Clone reuses that pair: it
 * marshals into a fresh stream and unmarshals into a new instance from CreateData. Clear puts
 * fields back to their constructor defaults, and MarshalString renders Name{field = value, ...}
 * text through CStringBuilder. Each protocol class also passes a numeric type to its base
 * constructor and repeats that number in PROTOCOL_TYPE.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OBBENOR;

/// <summary>
/// Three unsigned values whose wire layout is m_dwRank, m_dwDropID, m_dwGuildExp in exactly that
/// order. It derives from CData rather than CProtocol, so it carries no protocol type number.
/// </summary>
public class QuestionRewardCfg : CData
{
    public uint m_dwRank;
    public uint m_dwDropID;
    public uint m_dwGuildExp;
    public QuestionRewardCfg()
    {
        m_dwRank=0;
        m_dwDropID=0;
        m_dwGuildExp=0;
    }

    /// <summary>
    /// Resets to the same zeros the constructor sets, so a cleared instance marshals exactly like a
    /// new one.
    /// </summary>
    public override void Clear()
    {
        m_dwRank=0;
        m_dwDropID=0;
        m_dwGuildExp=0;
    }
    public override CData CreateData()
    {
        return new QuestionRewardCfg();
    }

    /// <summary>
    /// Copies by round trip: the fields are written into a new stream and read back into a new
    /// instance from CreateData. Any field left out of Marshal or UnMarshal is not copied and keeps
    /// its constructor default in the clone.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od=CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        // The cast throws InvalidCastException if another IOctetsStream implementation is passed
        // in, so callers must supply a COctetsStream.
        COctetsStream os = (COctetsStream)os_;
        // This write order is the wire order. UnMarshal must read the same fields, in the same
        // order and with the same types, or every later value is misread.
        os.Marshal(this.m_dwRank);
        os.Marshal(this.m_dwDropID);
        os.Marshal(this.m_dwGuildExp);


        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // ref lets the stream overwrite each value field in place. The sequence mirrors Marshal
        // one for one.
        os.UnMarshal(ref this.m_dwRank);
        os.UnMarshal(ref this.m_dwDropID);
        os.UnMarshal(ref this.m_dwGuildExp);


        return os;
    }


    /// <summary>
    /// Produces text shaped like QuestionRewardCfg{m_dwRank = &lt;rank&gt;, m_dwDropID =
    /// &lt;drop&gt;, m_dwGuildExp = &lt;exp&gt;}, with each value formatted by CStringBuilder.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("QuestionRewardCfg{");

        sb.Marshal("m_dwRank = ");
        sb.Marshal(this.m_dwRank);

        sb.Marshal(", m_dwDropID = ");
        sb.Marshal(this.m_dwDropID);

        sb.Marshal(", m_dwGuildExp = ");
        sb.Marshal(this.m_dwGuildExp);

        sb.Marshal("}");
        return sb;
    }
}//end:public class QuestionRewardCfg : CData


/// <summary>
/// One uint followed by three double rates, serialized in declaration order. The constructor and
/// Clear both set every field to zero.
/// </summary>
public class RankSeasonCfg : CData
{
    public uint m_dwRankGameSeq;
    public double m_dLowLimitRate;
    public double m_dUpLimitRate;
    public double m_dWinAddSoreRate;
    public RankSeasonCfg()
    {
        m_dwRankGameSeq=0;
        m_dLowLimitRate=0.00;
        m_dUpLimitRate=0.00;
        m_dWinAddSoreRate=0.00;
    }

    /// <summary>
    /// Uses the same values as the constructor, so Clear followed by Marshal yields the same bytes
    /// as a fresh instance.
    /// </summary>
    public override void Clear()
    {
        m_dwRankGameSeq=0;
        m_dLowLimitRate=0.00;
        m_dUpLimitRate=0.00;
        m_dWinAddSoreRate=0.00;
    }
    public override CData CreateData()
    {
        return new RankSeasonCfg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od=CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    /// <summary>
    /// Each call binds to the Marshal overload for its field's declared type. Swapping two of the
    /// double lines keeps the encoded size the same but silently exchanges their meanings for the
    /// reader.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        os.Marshal(this.m_dwRankGameSeq);
        os.Marshal(this.m_dLowLimitRate);
        os.Marshal(this.m_dUpLimitRate);
        os.Marshal(this.m_dWinAddSoreRate);


        return os;
    }

    /// <summary>
    /// Must stay in lockstep with Marshal: the uint first, then low, up and win rates.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        os.UnMarshal(ref this.m_dwRankGameSeq);
        os.UnMarshal(ref this.m_dLowLimitRate);
        os.UnMarshal(ref this.m_dUpLimitRate);
        os.UnMarshal(ref this.m_dWinAddSoreRate);


        return os;
    }


    /// <summary>
    /// Doubles are formatted by CStringBuilder's double overload. Rounding in the text does not
    /// affect the values stored in the fields.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("RankSeasonCfg{");

        sb.Marshal("m_dwRankGameSeq = ");
        sb.Marshal(this.m_dwRankGameSeq);

        sb.Marshal(", m_dLowLimitRate = ");
        sb.Marshal(this.m_dLowLimitRate);

        sb.Marshal(", m_dUpLimitRate = ");
        sb.Marshal(this.m_dUpLimitRate);

        sb.Marshal(", m_dWinAddSoreRate = ");
        sb.Marshal(this.m_dWinAddSoreRate);

        sb.Marshal("}");
        return sb;
    }
}//end:public class RankSeasonCfg : CData


/// <summary>
/// Holds a string plus a map from uint keys to RewardChargeDropLevel values. Because the map is a
/// SortedDictionary, enumerating it yields entries in ascending key order.
/// </summary>
public class RewardCharge : CData
{
    public string m_strSumChargeBeginTime;
    public SortedDictionary<uint,RewardChargeDropLevel> m_oMapRewardDropID;
    public RewardCharge()
    {
        m_strSumChargeBeginTime="";
        // The map is allocated once here. Clear empties it and UnMarshal receives it without ref,
        // so neither replaces the object, and references to it stay valid across resets.
        m_oMapRewardDropID=new SortedDictionary<uint,RewardChargeDropLevel>();
    }

    /// <summary>
    /// Empties the existing map instead of allocating a new one, and sets the string back to empty
    /// rather than null.
    /// </summary>
    public override void Clear()
    {
        m_strSumChargeBeginTime="";
        m_oMapRewardDropID.Clear();
    }
    public override CData CreateData()
    {
        return new RewardCharge();
    }

    /// <summary>
    /// The new instance from CreateData already owns its own map from the constructor, and
    /// UnMarshal fills that map. The clone therefore does not share a dictionary with the source.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od=CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // The string goes first and the map second. UnMarshal reads them in that order.
        os.Marshal(this.m_strSumChargeBeginTime);
        os.Marshal(this.m_oMapRewardDropID);


        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        os.UnMarshal(ref this.m_strSumChargeBeginTime);
        // The map is passed as an object reference without ref, so UnMarshal can only fill the
        // instance already stored in the field. The field must therefore be non-null before this
        // call.
        os.UnMarshal(this.m_oMapRewardDropID);


        return os;
    }


    /// <summary>
    /// How the map's entries appear in the text depends on CStringBuilder's overload for
    /// SortedDictionary.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("RewardCharge{");

        sb.Marshal("m_strSumChargeBeginTime = ");
        sb.Marshal(this.m_strSumChargeBeginTime);

        sb.Marshal(", m_oMapRewardDropID = ");
        sb.Marshal(this.m_oMapRewardDropID);

        sb.Marshal("}");
        return sb;
    }
}//end:public class RewardCharge : CData


/// <summary>
/// Protocol 203 whose whole body is one LoginArg. Unlike the other protocol classes in this file,
/// it does not override IsCanCache, so it keeps whatever CProtocol returns.
/// </summary>
public class PtcC2RReq_Login : CProtocol
{
    /// <summary>
    /// This constant and the literal passed to base must stay equal. Nothing in the code ties them
    /// together, so changing one without the other splits the reported type from the constructed
    /// type.
    /// </summary>
    public const uint PROTOCOL_TYPE = 203;
    public LoginArg m_oLoginArg;
    public PtcC2RReq_Login()
        : base(203)
    {
        // The payload is created here and then reused: Clear and UnMarshal both work on this same
        // LoginArg object rather than replacing it.
        m_oLoginArg = new LoginArg();
    }

    public override string GetName()
    {
        return "PtcC2RReq_Login";
    }

    /// <summary>
    /// Returns 0, like most protocols here. Only the fund, tower, TianTi and PK3V3 rank queries
    /// return 3.
    /// </summary>
    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Delegates to the payload's own Clear and keeps the same object.
    /// </summary>
    public override void Clear()
    {
        m_oLoginArg.Clear();
    }
    public override CData CreateData()
    {
        return new PtcC2RReq_Login();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // The body is whatever LoginArg's own Marshal writes, so this protocol's layout changes
        // whenever LoginArg's layout does.
        os.Marshal(this.m_oLoginArg);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // Passed without ref, so the stream fills the existing LoginArg; m_oLoginArg must not be
        // null here.
        os.UnMarshal(this.m_oLoginArg);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2RReq_Login{");

        sb.Marshal("m_oLoginArg = ");
        sb.Marshal(this.m_oLoginArg);

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2RReq_Login : CProtocol

/// <summary>
/// Protocol 116 with an empty body: Marshal writes nothing and UnMarshal reads nothing.
/// </summary>
public class PtcC2RReq_Logout : CProtocol
{
    public const uint PROTOCOL_TYPE = 116;
    public PtcC2RReq_Logout()
        : base(116)
    {
    }

    public override string GetName()
    {
        return "PtcC2RReq_Logout";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
    }

    /// <summary>
    /// Overrides the base answer with true, as every protocol class in this file except
    /// PtcC2RReq_Login does.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2RReq_Logout();
    }

    /// <summary>
    /// With no fields, the round trip writes and reads nothing and simply returns a fresh
    /// PtcC2RReq_Logout.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        // The cast still runs, so an argument that is not a COctetsStream throws even though
        // nothing is written.
        COctetsStream os = (COctetsStream)os_;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2RReq_Logout{");

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2RReq_Logout : CProtocol

/// <summary>
/// Protocol 510 carrying a single string. The constructor and Clear both set it to empty rather
/// than null.
/// </summary>
public class PtcC2MReq_NewbieCard : CProtocol
{
    public const uint PROTOCOL_TYPE = 510;
    public string m_strCardID;
    public PtcC2MReq_NewbieCard()
        : base(510)
    {
        m_strCardID="";
    }

    public override string GetName()
    {
        return "PtcC2MReq_NewbieCard";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_strCardID="";
    }

    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2MReq_NewbieCard();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // The only field in the body, so the encoded size depends entirely on the string's length.
        os.Marshal(this.m_strCardID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // Read by ref, because the stream must replace the string reference itself.
        os.UnMarshal(ref this.m_strCardID);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2MReq_NewbieCard{");

        sb.Marshal("m_strCardID = ");
        sb.Marshal(this.m_strCardID);

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2MReq_NewbieCard : CProtocol

/// <summary>
/// Protocol 564 with an empty body and a profile level of 3.
/// </summary>
public class PtcC2MReq_GetFundSaleNumber : CProtocol
{
    public const uint PROTOCOL_TYPE = 564;
    public PtcC2MReq_GetFundSaleNumber()
        : base(564)
    {
    }

    public override string GetName()
    {
        return "PtcC2MReq_GetFundSaleNumber";
    }

    /// <summary>
    /// Returns 3, the same as the tower, TianTi and PK3V3 rank queries. The other protocols in this
    /// file return 0.
    /// </summary>
    public override UInt16 GetProfileLevel()
    {
        return 3;
    }

    public override void Clear()
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2MReq_GetFundSaleNumber();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        // Nothing is serialized, so the clone is just a new empty instance.
        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2MReq_GetFundSaleNumber{");

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2MReq_GetFundSaleNumber : CProtocol

/// <summary>
/// Protocol 677 whose body is a ulong m_qwAccountID followed by a uint m_dwHeroID.
/// </summary>
public class PtcC2MReq_GetHeroInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 677;
    public ulong m_qwAccountID;
    public uint m_dwHeroID;
    public PtcC2MReq_GetHeroInfo()
        : base(677)
    {
        m_qwAccountID=0;
        m_dwHeroID=0;
    }

    public override string GetName()
    {
        return "PtcC2MReq_GetHeroInfo";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_qwAccountID=0;
        m_dwHeroID=0;
    }

    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2MReq_GetHeroInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // The account ID goes before the hero ID. Reversing either method alone would mix the
        // 64-bit and 32-bit values on read.
        os.Marshal(this.m_qwAccountID);
        os.Marshal(this.m_dwHeroID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // Same order as Marshal, with each value read in place through ref.
        os.UnMarshal(ref this.m_qwAccountID);
        os.UnMarshal(ref this.m_dwHeroID);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2MReq_GetHeroInfo{");

        sb.Marshal("m_qwAccountID = ");
        sb.Marshal(this.m_qwAccountID);

        sb.Marshal(", m_dwHeroID = ");
        sb.Marshal(this.m_dwHeroID);

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2MReq_GetHeroInfo : CProtocol

/// <summary>
/// Protocol 665 with an empty body and a profile level of 3.
/// </summary>
public class PtcC2MReq_GetCurrentTowersRank : CProtocol
{
    public const uint PROTOCOL_TYPE = 665;
    public PtcC2MReq_GetCurrentTowersRank()
        : base(665)
    {
    }

    public override string GetName()
    {
        return "PtcC2MReq_GetCurrentTowersRank";
    }

    public override UInt16 GetProfileLevel()
    {
        return 3;
    }

    public override void Clear()
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2MReq_GetCurrentTowersRank();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        // Empty body; only the cast's type check has any effect.
        COctetsStream os = (COctetsStream)os_;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2MReq_GetCurrentTowersRank{");

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2MReq_GetCurrentTowersRank : CProtocol

/// <summary>
/// Protocol 614 with an empty body and a profile level of 3.
/// </summary>
public class PtcC2MReq_GetTianTiRank : CProtocol
{
    public const uint PROTOCOL_TYPE = 614;
    public PtcC2MReq_GetTianTiRank()
        : base(614)
    {
    }

    public override string GetName()
    {
        return "PtcC2MReq_GetTianTiRank";
    }

    public override UInt16 GetProfileLevel()
    {
        return 3;
    }

    public override void Clear()
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2MReq_GetTianTiRank();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2MReq_GetTianTiRank{");

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2MReq_GetTianTiRank : CProtocol

/// <summary>
/// Protocol 888 with an empty body and a profile level of 3.
/// </summary>
public class PtcC2MReq_GetPK3V3Rank : CProtocol
{
    public const uint PROTOCOL_TYPE = 888;
    public PtcC2MReq_GetPK3V3Rank()
        : base(888)
    {
    }

    public override string GetName()
    {
        return "PtcC2MReq_GetPK3V3Rank";
    }

    public override UInt16 GetProfileLevel()
    {
        return 3;
    }

    public override void Clear()
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2MReq_GetPK3V3Rank();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2MReq_GetPK3V3Rank{");

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2MReq_GetPK3V3Rank : CProtocol

/// <summary>
/// Protocol 1341 carrying an EPKType followed by a uint season. The constructor and Clear both
/// default the enum to EPKType.PK1V1 and the season to 0.
/// </summary>
public class PtcC2MReq_GetHistoryRankInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 1341;
    public EPKType m_eType;
    public uint m_dwSeasonID;
    public PtcC2MReq_GetHistoryRankInfo()
        : base(1341)
    {
        m_eType= EPKType.PK1V1;
        m_dwSeasonID=0;
    }

    public override string GetName()
    {
        return "PtcC2MReq_GetHistoryRankInfo";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_eType=EPKType.PK1V1;
        m_dwSeasonID=0;
    }

    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2MReq_GetHistoryRankInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // The enum is written before the season, and UnMarshal must read them in the same order.
        os.Marshal(this.m_eType);
        os.Marshal(this.m_dwSeasonID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // The enum is read by ref into the field, so whatever value the stream yields replaces
        // PK1V1.
        os.UnMarshal(ref this.m_eType);
        os.UnMarshal(ref this.m_dwSeasonID);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2MReq_GetHistoryRankInfo{");

        sb.Marshal("m_eType = ");
        // ToString gives the enum member name, for example PK1V1 for the default. If the stored
        // number matches no defined member, it gives the numeric value instead.
        sb.Marshal(this.m_eType.ToString());

        sb.Marshal(", m_dwSeasonID = ");
        sb.Marshal(this.m_dwSeasonID);

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2MReq_GetHistoryRankInfo : CProtocol

/// <summary>
/// Protocol 566 carrying a single uint, m_dwPeopleCount, which is zero until it is set or read.
/// </summary>
public class PtcC2MReq_GetNationalWelfare : CProtocol
{
    public const uint PROTOCOL_TYPE = 566;
    public uint m_dwPeopleCount;
    public PtcC2MReq_GetNationalWelfare()
        : base(566)
    {
        m_dwPeopleCount=0;
    }

    public override string GetName()
    {
        return "PtcC2MReq_GetNationalWelfare";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwPeopleCount=0;
    }

    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2MReq_GetNationalWelfare();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // The only field in the body. UnMarshal reads it back into the same field.
        os.Marshal(this.m_dwPeopleCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        os.UnMarshal(ref this.m_dwPeopleCount);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2MReq_GetNationalWelfare{");

        sb.Marshal("m_dwPeopleCount = ");
        sb.Marshal(this.m_dwPeopleCount);

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2MReq_GetNationalWelfare : CProtocol

/// <summary>
/// Protocol 908 carrying one UInt16. Changing the field's declared type would change which Marshal
/// and UnMarshal overloads C# binds to, so both ends of the protocol would have to change together.
/// </summary>
public class PtcC2MReq_ApplyPK3V3Queue : CProtocol
{
    public const uint PROTOCOL_TYPE = 908;
    public UInt16 m_wQueueCfgID;
    public PtcC2MReq_ApplyPK3V3Queue()
        : base(908)
    {
        m_wQueueCfgID=0;
    }

    public override string GetName()
    {
        return "PtcC2MReq_ApplyPK3V3Queue";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_wQueueCfgID=0;
    }

    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2MReq_ApplyPK3V3Queue();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // Bound to the UInt16 overload by the field's type, so the written width follows that type
        // rather than the literal 0 it starts with.
        os.Marshal(this.m_wQueueCfgID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        COctetsStream os = (COctetsStream)os_;
        // Mirrors Marshal, reading the UInt16 in place through ref.
        os.UnMarshal(ref this.m_wQueueCfgID);
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2MReq_ApplyPK3V3Queue{");

        sb.Marshal("m_wQueueCfgID = ");
        sb.Marshal(this.m_wQueueCfgID);

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2MReq_ApplyPK3V3Queue : CProtocol

/// <summary>
/// Protocol 1350 with an empty body. Its profile level is 0, unlike the empty-bodied rank queries
/// that return 3.
/// </summary>
public class PtcC2MReq_GetHistoryRankRewardInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 1350;
    public PtcC2MReq_GetHistoryRankRewardInfo()
        : base(1350)
    {
    }

    public override string GetName()
    {
        return "PtcC2MReq_GetHistoryRankRewardInfo";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2MReq_GetHistoryRankRewardInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData od = CreateData();

        os.Marshal(this);
        os.UnMarshal(od);

        return od;
    }

    public override IOctetsStream Marshal(IOctetsStream os_)
    {
        // Nothing is written, so the encoded body of this protocol has zero length.
        COctetsStream os = (COctetsStream)os_;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os_)
    {
        // Nothing is read, which keeps the stream position where the caller left it.
        COctetsStream os = (COctetsStream)os_;
        return os;
    }


    public override IStringBuilder MarshalString(IStringBuilder sb_)
    {
        CStringBuilder sb = (CStringBuilder)sb_;
        sb.Marshal("PtcC2MReq_GetHistoryRankRewardInfo{");

        sb.Marshal("}");
        return sb;
    }
}//end:public class PtcC2MReq_GetHistoryRankRewardInfo : CProtocol
