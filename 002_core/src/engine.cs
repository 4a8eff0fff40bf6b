/// <summary>
/// Client-side handlers for several request/reply calls and several incoming server messages, built
/// on the OBBENOR CRpc and CProtocol base classes. Each RPC class fixes its protocol number and
/// reads its timeout from a static field. Its CData overrides downcast the generic argument and
/// result objects and forward them to typed overloads. Only the two buy-count replies change state:
/// they copy counters into the account held by GameCore.CCore. Message classes write their fields
/// to a COctetsStream and read them back in the same order, and Clone relies on that round trip.
/// Most Process methods wrap the received fields in a message and post it to the core's
/// MessageDispatcher.
/// </summary>
public class RpcC2BReq_GetSummonBossDamage : OBBENOR.CRpc {
    /// <summary>
    /// Must equal the number passed to the base constructor below; the constant and the constructor
    /// argument are separate literals, so change both together.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1255u;
    /// <summary>
    /// Static and writable, so one value is shared by every instance of this class. GetTimeOut
    /// reads it on each call, so assigning a new value changes the timeout of later requests of
    /// this type without touching existing objects.
    /// </summary>
    public static uint sm_dwTimeout = 30000u;

    /// <summary>
    /// The callback is cast directly to GameCore.CCore, which throws InvalidCastException if any
    /// other INetworkCallBack implementation is passed in.
    /// </summary>
    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetSummonBossDamageArg roArg, GetSummonBossDamageRes roRes)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetSummonBossDamageArg roArg)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetSummonBossDamageArg roArg, GetSummonBossDamageRes roRes)
    {
    }

    /// <summary>
    /// Hands the base class the protocol number and new, empty argument and result objects; each
    /// instance owns its own pair.
    /// </summary>
    public RpcC2BReq_GetSummonBossDamage() : base(1255u, new GetSummonBossDamageArg(), new GetSummonBossDamageRes())
    {
    }

    public override string GetName()
    {
        return "RpcC2BReq_GetSummonBossDamage";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override uint GetTimeOut()
    {
        return RpcC2BReq_GetSummonBossDamage.sm_dwTimeout;
    }

    /// <summary>
    /// Returns a new instance rather than this, so every caller gets separate argument and result
    /// objects and no state is shared between calls.
    /// </summary>
    public override OBBENOR.CRpc Create()
    {
        return new RpcC2BReq_GetSummonBossDamage();
    }

    /// <summary>
    /// The three CData overrides below bridge the base signatures to the typed overloads. Because
    /// they use 'as', an object of any other type reaches the typed method as null rather than
    /// raising an exception.
    /// </summary>
    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        this.OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetSummonBossDamageArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        this.OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetSummonBossDamageArg, roRes as GetSummonBossDamageRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        this.OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetSummonBossDamageArg, roRes as GetSummonBossDamageRes);
    }
}
/// <summary>
/// Request to buy extra summon-boss enter counts; on a successful reply the account's daily and
/// remaining enter-purchase counters are replaced with the server's values.
/// </summary>
public class RpcC2GReq_BuySummonBossEnterCount : OBBENOR.CRpc {
    public const uint PROTOCOL_TYPE = 1293u;
    public static uint sm_dwTimeout = 30000u;

    /// <summary>
    /// The two counters are overwritten, not incremented. For example, if the account held 1 bought
    /// today and 4 remaining, and the reply carries 2 and 3, the account afterwards shows 2 and 3.
    /// </summary>
    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuySummonBossEnterCountArg roArg, BuySummonBossEnterCountRes roRes)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
        // Any result code other than ECRC_SUCCESS leaves the account data exactly as it was, so a
        // failed purchase never changes the locally shown counts.
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            ccore.GetAccount().AccountInfo.m_oAccountMainData.m_oMySummonBossInfo.m_wBuySummonBossEnterCountToday = roRes.m_wBuySummonBossEnterCountToday;
            ccore.GetAccount().AccountInfo.m_oAccountMainData.m_oMySummonBossInfo.m_dwRemainSummonBossEnterBuyCount = roRes.m_dwRemainSummonBossEnterBuyCount;
        }
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuySummonBossEnterCountArg roArg)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuySummonBossEnterCountArg roArg, BuySummonBossEnterCountRes roRes)
    {
    }

    public RpcC2GReq_BuySummonBossEnterCount() : base(1293u, new BuySummonBossEnterCountArg(), new BuySummonBossEnterCountRes())
    {
    }

    /// <summary>
    /// Answers true for this request. The GetSummonBossDamage and GetSummonBossTopDamage classes
    /// here don't override this method, so they keep whatever the base class returns.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_BuySummonBossEnterCount";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override uint GetTimeOut()
    {
        return RpcC2GReq_BuySummonBossEnterCount.sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        return new RpcC2GReq_BuySummonBossEnterCount();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        this.OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BuySummonBossEnterCountArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        this.OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BuySummonBossEnterCountArg, roRes as BuySummonBossEnterCountRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        this.OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BuySummonBossEnterCountArg, roRes as BuySummonBossEnterCountRes);
    }
}
/// <summary>
/// Same shape as the enter-count purchase, but it writes the start-count fields: the count bought
/// today and the remaining start purchases.
/// </summary>
public class RpcC2GReq_BuySummonBossStartCount : OBBENOR.CRpc {
    public const uint PROTOCOL_TYPE = 1294u;
    public static uint sm_dwTimeout = 30000u;

    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuySummonBossStartCountArg roArg, BuySummonBossStartCountRes roRes)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
        // Only a successful result touches account data. Both fields are written from the reply in
        // one step, so the two counters stay consistent with each other.
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            ccore.GetAccount().AccountInfo.m_oAccountMainData.m_oMySummonBossInfo.m_wBuySummonBossStartCountToday = roRes.m_wBuySummonBossStartCountToday;
            ccore.GetAccount().AccountInfo.m_oAccountMainData.m_oMySummonBossInfo.m_dwRemainSummonBossStartBuyCount = roRes.m_dwRemainSummonBossStartBuyCount;
        }
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuySummonBossStartCountArg roArg)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuySummonBossStartCountArg roArg, BuySummonBossStartCountRes roRes)
    {
    }

    public RpcC2GReq_BuySummonBossStartCount() : base(1294u, new BuySummonBossStartCountArg(), new BuySummonBossStartCountRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_BuySummonBossStartCount";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override uint GetTimeOut()
    {
        return RpcC2GReq_BuySummonBossStartCount.sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        return new RpcC2GReq_BuySummonBossStartCount();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        this.OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BuySummonBossStartCountArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        this.OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BuySummonBossStartCountArg, roRes as BuySummonBossStartCountRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        this.OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BuySummonBossStartCountArg, roRes as BuySummonBossStartCountRes);
    }
}
/// <summary>
/// Unlike the other requests, the result type here is MaxMilitaryLevelInfo rather than a matching
/// *Res class. The constructor and both forwarding casts must name that same type, or the typed
/// OnCall and OnReply receive null.
/// </summary>
public class RpcC2GReq_GetMaxMilitaryLevel : OBBENOR.CRpc {
    public const uint PROTOCOL_TYPE = 1382u;
    public static uint sm_dwTimeout = 30000u;

    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMaxMilitaryLevelArg roArg, MaxMilitaryLevelInfo roRes)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMaxMilitaryLevelArg roArg)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMaxMilitaryLevelArg roArg, MaxMilitaryLevelInfo roRes)
    {
    }

    public RpcC2GReq_GetMaxMilitaryLevel() : base(1382u, new GetMaxMilitaryLevelArg(), new MaxMilitaryLevelInfo())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_GetMaxMilitaryLevel";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override uint GetTimeOut()
    {
        return RpcC2GReq_GetMaxMilitaryLevel.sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        return new RpcC2GReq_GetMaxMilitaryLevel();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        this.OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetMaxMilitaryLevelArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        this.OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetMaxMilitaryLevelArg, roRes as MaxMilitaryLevelInfo);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        this.OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetMaxMilitaryLevelArg, roRes as MaxMilitaryLevelInfo);
    }
}
/// <summary>
/// Request for summon-boss top-damage data. It is the only RPC in this set with a non-zero profile
/// level.
/// </summary>
public class RpcC2GReq_GetSummonBossTopDamage : OBBENOR.CRpc {
    public const uint PROTOCOL_TYPE = 1274u;
    public static uint sm_dwTimeout = 30000u;

    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetSummonBossTopDamageArg roArg, GetSummonBossTopDamageRes roRes)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetSummonBossTopDamageArg roArg)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetSummonBossTopDamageArg roArg, GetSummonBossTopDamageRes roRes)
    {
    }

    public RpcC2GReq_GetSummonBossTopDamage() : base(1274u, new GetSummonBossTopDamageArg(), new GetSummonBossTopDamageRes())
    {
    }

    public override string GetName()
    {
        return "RpcC2GReq_GetSummonBossTopDamage";
    }

    public override ushort GetProfileLevel()
    {
        // Returns 3, where every other class here returns 0.
        return 3;
    }

    public override uint GetTimeOut()
    {
        return RpcC2GReq_GetSummonBossTopDamage.sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        return new RpcC2GReq_GetSummonBossTopDamage();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        this.OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetSummonBossTopDamageArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        this.OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetSummonBossTopDamageArg, roRes as GetSummonBossTopDamageRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        this.OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetSummonBossTopDamageArg, roRes as GetSummonBossTopDamageRes);
    }
}
/// <summary>
/// Incoming message with a success flag and a BattleDropInfo. Process turns both into a
/// CheckBaoBoxMessage for the dispatcher.
/// </summary>
public class PtcG2CAck_CheckBaoBox : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 411u;
    public bool m_bSuccess;
    public BattleDropInfo m_oBattleDropInfo;

    /// <summary>
    /// These defaults match what Clear restores, so a new instance and a cleared one hold the same
    /// state.
    /// </summary>
    public PtcG2CAck_CheckBaoBox() : base(411u)
    {
        this.m_bSuccess = false;
        this.m_oBattleDropInfo = new BattleDropInfo();
    }

    /// <summary>
    /// Builds the message from the current field values and posts it. Nothing else in the client
    /// state is changed here.
    /// </summary>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
        core.taohua.CheckBaoBoxMessage m = new core.taohua.CheckBaoBoxMessage(this.m_bSuccess, this.m_oBattleDropInfo);
        ccore.MessageDispatcher.PostMessage(m);
    }

    public override string GetName()
    {
        return "PtcG2CAck_CheckBaoBox";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Resets the flag and clears the existing BattleDropInfo in place. The field keeps the same
    /// object reference instead of being replaced with a new one.
    /// </summary>
    public override void Clear()
    {
        this.m_bSuccess = false;
        this.m_oBattleDropInfo.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_CheckBaoBox();
    }

    /// <summary>
    /// Copies the object by writing it to a fresh stream and reading that stream into a new
    /// instance from CreateData. The copy is only as complete as Marshal and UnMarshal, so a field
    /// added to one must be added to the other.
    /// </summary>
    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData cdata = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(cdata);
        return cdata;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        return this.Marshal(os as COctetsStream);
    }

    /// <summary>
    /// Wire order is the success flag first, then the drop info. The private UnMarshal below must
    /// read the same fields in the same order, or later fields are read from the wrong bytes.
    /// </summary>
    private OBBENOR.IOctetsStream Marshal(COctetsStream os)
    {
        os.Marshal(this.m_bSuccess);
        os.Marshal(this.m_oBattleDropInfo);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        return this.UnMarshal(os as COctetsStream);
    }

    /// <summary>
    /// Reads back in the order Marshal writes. The bool is filled through ref, while the drop info
    /// object is filled in place.
    /// </summary>
    private OBBENOR.IOctetsStream UnMarshal(COctetsStream os)
    {
        os.UnMarshal(ref this.m_bSuccess);
        os.UnMarshal(this.m_oBattleDropInfo);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        return this.MarshalString(sb as CStringBuilder);
    }

    /// <summary>
    /// Produces text such as PtcG2CAck_CheckBaoBox{m_bSuccess = ..., m_oBattleDropInfo = ...}, with
    /// the nested object written by its own marshaller.
    /// </summary>
    private OBBENOR.IStringBuilder MarshalString(CStringBuilder sb)
    {
        sb.Marshal("PtcG2CAck_CheckBaoBox{");
        sb.Marshal("m_bSuccess = ");
        sb.Marshal(this.m_bSuccess);
        sb.Marshal(", m_oBattleDropInfo = ");
        sb.Marshal(this.m_oBattleDropInfo);
        sb.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Same layout and behaviour as PtcG2CAck_CheckBaoBox. It differs only in protocol number 426 and
/// in posting a CheckBigBaoBoxMessage.
/// </summary>
public class PtcG2CAck_CheckBigBaoBox : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 426u;
    public bool m_bSuccess;
    public BattleDropInfo m_oBattleDropInfo;

    public PtcG2CAck_CheckBigBaoBox() : base(426u)
    {
        this.m_bSuccess = false;
        this.m_oBattleDropInfo = new BattleDropInfo();
    }

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
        core.taohua.CheckBigBaoBoxMessage m = new core.taohua.CheckBigBaoBoxMessage(this.m_bSuccess, this.m_oBattleDropInfo);
        ccore.MessageDispatcher.PostMessage(m);
    }

    public override string GetName()
    {
        return "PtcG2CAck_CheckBigBaoBox";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Like the constructor's defaults: the flag becomes false and the existing drop info object is
    /// cleared rather than replaced.
    /// </summary>
    public override void Clear()
    {
        this.m_bSuccess = false;
        this.m_oBattleDropInfo.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_CheckBigBaoBox();
    }

    /// <summary>
    /// Deep copy via a marshal/unmarshal round trip into a new instance. It depends on the two
    /// private stream methods staying symmetric.
    /// </summary>
    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData cdata = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(cdata);
        return cdata;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        return this.Marshal(os as COctetsStream);
    }

    /// <summary>
    /// Field order here is part of the wire format: the flag, then the drop info.
    /// </summary>
    private OBBENOR.IOctetsStream Marshal(COctetsStream os)
    {
        os.Marshal(this.m_bSuccess);
        os.Marshal(this.m_oBattleDropInfo);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        return this.UnMarshal(os as COctetsStream);
    }

    private OBBENOR.IOctetsStream UnMarshal(COctetsStream os)
    {
        os.UnMarshal(ref this.m_bSuccess);
        os.UnMarshal(this.m_oBattleDropInfo);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        return this.MarshalString(sb as CStringBuilder);
    }

    private OBBENOR.IStringBuilder MarshalString(CStringBuilder sb)
    {
        sb.Marshal("PtcG2CAck_CheckBigBaoBox{");
        sb.Marshal("m_bSuccess = ");
        sb.Marshal(this.m_bSuccess);
        sb.Marshal(", m_oBattleDropInfo = ");
        sb.Marshal(this.m_oBattleDropInfo);
        sb.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Incoming reply carrying a success flag and the full TaoHuaData. Unlike the other messages here,
/// it can also update a core processor.
/// </summary>
public class PtcG2CAck_EnterTaoHua : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 389u;
    public bool m_bSuccess;
    public TaoHuaData m_oTaoHuaData;

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Clear relies on m_oTaoHuaData being non-null, which the constructor guarantees by creating
    /// it.
    /// </summary>
    public override void Clear()
    {
        this.m_bSuccess = false;
        this.m_oTaoHuaData.Clear();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData cdata = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(cdata);
        return cdata;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        return this.Marshal(os as COctetsStream);
    }

    /// <summary>
    /// Writes the flag before the TaoHuaData. The private UnMarshal reads them back in that order.
    /// </summary>
    private OBBENOR.IOctetsStream Marshal(COctetsStream os)
    {
        os.Marshal(this.m_bSuccess);
        os.Marshal(this.m_oTaoHuaData);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        return this.UnMarshal(os as COctetsStream);
    }

    private OBBENOR.IOctetsStream UnMarshal(COctetsStream os)
    {
        os.UnMarshal(ref this.m_bSuccess);
        os.UnMarshal(this.m_oTaoHuaData);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        return this.MarshalString(sb as CStringBuilder);
    }

    private OBBENOR.IStringBuilder MarshalString(CStringBuilder sb)
    {
        sb.Marshal("PtcG2CAck_EnterTaoHua{");
        sb.Marshal("m_bSuccess = ");
        sb.Marshal(this.m_bSuccess);
        sb.Marshal(", m_oTaoHuaData = ");
        sb.Marshal(this.m_oTaoHuaData);
        sb.Marshal("}");
        return sb;
    }

    /// <summary>
    /// The message is posted whether or not the request succeeded, so listeners see failures too.
    /// Only when m_bSuccess is true does the method go on to update the processor.
    /// </summary>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
        core.taohua.EnterTaoHuaMessage m = new core.taohua.EnterTaoHuaMessage(this.m_oTaoHuaData, this.m_bSuccess);
        ccore.MessageDispatcher.PostMessage(m);
        // Early return: on failure the TaoHuaProcessor keeps its previous data and does not
        // receive the reply's default or partial TaoHuaData.
        if (!this.m_bSuccess)
        {
            return;
        }
        // The processor update happens after PostMessage, so the message is already queued before
        // UpdateTaoHuaData runs with the same data object.
        GameCore.TaoHuaProcessor taoHua = ccore.GetTaoHua();
        taoHua.UpdateTaoHuaData(this.m_oTaoHuaData);
    }

    /// <summary>
    /// The constructor is declared after the other members here, but it still sets the same
    /// defaults that Clear restores.
    /// </summary>
    public PtcG2CAck_EnterTaoHua() : base(389u)
    {
        this.m_bSuccess = false;
        this.m_oTaoHuaData = new TaoHuaData();
    }

    public override string GetName()
    {
        return "PtcG2CAck_EnterTaoHua";
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_EnterTaoHua();
    }
}
/// <summary>
/// Single-flag reply. Process reports only m_bSuccess, through an AfterOpenHighMessage.
/// </summary>
public class PtcG2CAck_OpenHighTaoHua : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 424u;
    public bool m_bSuccess;

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
        core.taohua.AfterOpenHighMessage m = new core.taohua.AfterOpenHighMessage(this.m_bSuccess);
        ccore.MessageDispatcher.PostMessage(m);
    }

    public PtcG2CAck_OpenHighTaoHua() : base(424u)
    {
        this.m_bSuccess = false;
    }

    public override string GetName()
    {
        return "PtcG2CAck_OpenHighTaoHua";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        this.m_bSuccess = false;
    }

    /// <summary>
    /// Overridden to true for this message and for PtcG2CAck_RequestRefreshTaohua; the other
    /// message classes here keep the base answer.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_OpenHighTaoHua();
    }

    /// <summary>
    /// Round-trip copy. With only one bool field, the stream carries just that flag.
    /// </summary>
    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData cdata = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(cdata);
        return cdata;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        return this.Marshal(os as COctetsStream);
    }

    /// <summary>
    /// Only the flag is written; the private UnMarshal must read exactly one bool to stay aligned.
    /// </summary>
    private OBBENOR.IOctetsStream Marshal(COctetsStream os)
    {
        os.Marshal(this.m_bSuccess);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        return this.UnMarshal(os as COctetsStream);
    }

    private OBBENOR.IOctetsStream UnMarshal(COctetsStream os)
    {
        os.UnMarshal(ref this.m_bSuccess);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        return this.MarshalString(sb as CStringBuilder);
    }

    private OBBENOR.IStringBuilder MarshalString(CStringBuilder sb)
    {
        sb.Marshal("PtcG2CAck_OpenHighTaoHua{");
        sb.Marshal("m_bSuccess = ");
        sb.Marshal(this.m_bSuccess);
        sb.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Same single-flag pattern as PtcG2CAck_OpenHighTaoHua, posting a RefreshTaoHuaMessage. Its public
/// overrides come before the private ones, but the pairing of each public method with its typed
/// overload is unchanged.
/// </summary>
public class PtcG2CAck_RequestRefreshTaohua : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 419u;
    public bool m_bSuccess;

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
        core.taohua.RefreshTaoHuaMessage m = new core.taohua.RefreshTaoHuaMessage(this.m_bSuccess);
        ccore.MessageDispatcher.PostMessage(m);
    }

    public PtcG2CAck_RequestRefreshTaohua() : base(419u)
    {
        this.m_bSuccess = false;
    }

    public override string GetName()
    {
        return "PtcG2CAck_RequestRefreshTaohua";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        this.m_bSuccess = false;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_RequestRefreshTaohua();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData cdata = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(cdata);
        return cdata;
    }

    /// <summary>
    /// The three public overrides forward through 'as' casts. A stream or builder of another type
    /// reaches the private method as null.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        return this.Marshal(os as COctetsStream);
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        return this.UnMarshal(os as COctetsStream);
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        return this.MarshalString(sb as CStringBuilder);
    }

    /// <summary>
    /// Writes the single flag. This must stay matched with the private UnMarshal below, which reads
    /// one bool.
    /// </summary>
    private OBBENOR.IOctetsStream Marshal(COctetsStream os)
    {
        os.Marshal(this.m_bSuccess);
        return os;
    }

    private OBBENOR.IOctetsStream UnMarshal(COctetsStream os)
    {
        os.UnMarshal(ref this.m_bSuccess);
        return os;
    }

    private OBBENOR.IStringBuilder MarshalString(CStringBuilder sb)
    {
        sb.Marshal("PtcG2CAck_RequestRefreshTaohua{");
        sb.Marshal("m_bSuccess = ");
        sb.Marshal(this.m_bSuccess);
        sb.Marshal("}");
        return sb;
    }
}
/// <summary>
/// Reply carrying a result code and a SaoDangRes. Its defaults start the result at ECRC_SUCCESS,
/// not at a failure value.
/// </summary>
public class PtcG2CAck_SaoDangTaoHua : OBBENOR.CProtocol {
    public const uint PROTOCOL_TYPE = 1205u;
    public ECliRetCode m_eResult;
    public SaoDangRes m_oSaoDangRes;

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
    }

    /// <summary>
    /// Both the constructor and Clear set m_eResult to ECRC_SUCCESS, so an instance that was never
    /// filled from a stream reports success.
    /// </summary>
    public PtcG2CAck_SaoDangTaoHua() : base(1205u)
    {
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
        this.m_oSaoDangRes = new SaoDangRes();
    }

    public override string GetName()
    {
        return "PtcG2CAck_SaoDangTaoHua";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
        this.m_oSaoDangRes.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_SaoDangTaoHua();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData cdata = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(cdata);
        return cdata;
    }

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        return this.Marshal(os as COctetsStream);
    }

    /// <summary>
    /// Wire order is the result code, then the SaoDangRes. UnMarshal reads the enum through ref in
    /// that same order.
    /// </summary>
    private OBBENOR.IOctetsStream Marshal(COctetsStream os)
    {
        os.Marshal(this.m_eResult);
        os.Marshal(this.m_oSaoDangRes);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        return this.UnMarshal(os as COctetsStream);
    }

    /// <summary>
    /// The enum is read back into the field by reference before the nested result object is filled
    /// in place.
    /// </summary>
    private OBBENOR.IOctetsStream UnMarshal(COctetsStream os)
    {
        os.UnMarshal(ref this.m_eResult);
        os.UnMarshal(this.m_oSaoDangRes);
        return os;
    }

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
    {
        return this.MarshalString(sb as CStringBuilder);
    }

    private OBBENOR.IStringBuilder MarshalString(CStringBuilder sb)
    {
        sb.Marshal("PtcG2CAck_SaoDangTaoHua{");
        sb.Marshal("m_eResult = ");
        // The enum is written through ToString, so the text shows the member name rather than its
        // numeric value.
        sb.Marshal(this.m_eResult.ToString());
        sb.Marshal(", m_oSaoDangRes = ");
        sb.Marshal(this.m_oSaoDangRes);
        sb.Marshal("}");
        return sb;
    }
}
