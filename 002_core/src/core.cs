/*
 * Client-side request wrappers and push-message classes for the game's network layer. Each request
 * class passes its protocol number and empty argument and result objects of its own types to the
 * base constructor. Its untyped overrides cast the framework's CData with "as" and forward to
 * typed overloads. Two of the reply handlers set the shared GameCore.online1v1Processor.showScore
 * flag from a week count. The push classes write and read their fields in one fixed order, which
 * Clone relies on, and the two chat pushes hand their fields to CCore.ProcessChat when processed.
 */
using System.Collections.Generic;
using System.Diagnostics;
using OBBENOR;

//CRpc远程调用
public class RpcC2BReq_GetEliminationInfo : CRpc
{
    /// <summary>
    /// Registers the call under PROTOCOL_TYPE with empty GetEliminationInfoArg and
    /// GetEliminationInfoRes objects; the untyped overrides below cast back to exactly these types.
    /// </summary>
    public RpcC2BReq_GetEliminationInfo()
        : base(PROTOCOL_TYPE, new GetEliminationInfoArg(), new GetEliminationInfoRes())
    {
    }

    /// <summary>
    /// Derives showScore from the reply's week count: true only when m_dwWeeks divided by 4 leaves
    /// 2. For example, 6 gives 6 % 4 = 2, so true; 7 gives 3, so false. roRes is read with no null
    /// check, so the reply must be a GetEliminationInfoRes.
    /// </summary>
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetEliminationInfoArg roArg, GetEliminationInfoRes roRes)
    {
        // 回调执行代码
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // Both branches assign the flag, so every reply overwrites it. The last reply handled
        // wins, whether it came from this call or from GetChampionOpponent, which applies the same
        // rule.
        if (roRes.m_dwWeeks % 4 == 2)
        {
            GameCore.online1v1Processor.showScore = true;
        }
        else
        {
            GameCore.online1v1Processor.showScore = false;
        }
    }
    /// <summary>
    /// Takes no action beyond the cast, so showScore keeps whatever value an earlier reply left
    /// when this call times out.
    /// </summary>
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetEliminationInfoArg roArg)
    {
        // An explicit cast, so a callback object that is not a GameCore.CCore throws
        // InvalidCastException before any handling.
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // 回调执行代码
    }

    /// <summary>
    /// Returns a new instance rather than this, so each produced call gets its own argument and
    /// result objects from the constructor.
    /// </summary>
    public override CRpc Create()
    {
        return new RpcC2BReq_GetEliminationInfo();
    }
    /// <summary>
    /// "as" yields null instead of throwing when the CData is some other type, so the typed
    /// overload then receives null.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetEliminationInfoArg);
    }
    /// <summary>
    /// Forwards to the typed OnCall below, which is empty, so an incoming call of this type changes
    /// nothing.
    /// </summary>
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetEliminationInfoArg, roRes as GetEliminationInfoRes);
    }

    /// <summary>
    /// The cast arguments make overload resolution choose the typed OnReply, which holds the
    /// showScore logic.
    /// </summary>
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetEliminationInfoArg, roRes as GetEliminationInfoRes);
    }

    /// <summary>
    /// Empty, so OnCall has no effect for this request type.
    /// </summary>
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetEliminationInfoArg roArg, GetEliminationInfoRes roRes)
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetEliminationInfo";
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }

    /// <summary>
    /// Reads the static field, so a change to sm_dwTimeout affects every instance of this class but
    /// no other request class, since each class declares its own.
    /// </summary>
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    /// <summary>
    /// A const value that is passed to the base constructor and names this request type to the
    /// framework.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1356;
    /// <summary>
    /// Static and writable, so it is shared by all instances of this class and can be changed at
    /// run time.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
}

/// <summary>
/// Same forwarding pattern as the class above. Its reply and timeout handlers only cast the
/// callback, and it is the only one of the four request classes here that overrides IsCanCache to
/// return true.
/// </summary>
public class RpcC2BReq_WatchChampion : CRpc
{
    public RpcC2BReq_WatchChampion()
        : base(PROTOCOL_TYPE, new WatchChampionArg(), new WatchChampionRes())
    {
    }

    /// <summary>
    /// Takes no action beyond the cast, so a reply has no visible effect in this class.
    /// </summary>
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, WatchChampionArg roArg, WatchChampionRes roRes)
    {
        // 回调执行代码
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
    }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, WatchChampionArg roArg)
    {
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // 回调执行代码
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CRpc Create()
    {
        return new RpcC2BReq_WatchChampion();
    }
    /// <summary>
    /// Same "as" forwarding as the other request types: an argument of the wrong type arrives as
    /// null in the typed overload.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as WatchChampionArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as WatchChampionArg, roRes as WatchChampionRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as WatchChampionArg, roRes as WatchChampionRes);
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, WatchChampionArg roArg, WatchChampionRes roRes)
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_WatchChampion";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Returns this class's own static timeout, independent of the other request classes.
    /// </summary>
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public const uint PROTOCOL_TYPE = 1394;
    public static uint sm_dwTimeout = 30000;
}

/// <summary>
/// Handles replies with the same week rule as RpcC2BReq_GetEliminationInfo, so either request can
/// set the shared flag.
/// </summary>
public class RpcC2BReq_GetChampionOpponent : CRpc
{
    public RpcC2BReq_GetChampionOpponent()
        : base(PROTOCOL_TYPE, new GetChampionOpponentArg(), new GetChampionOpponentRes())
    {
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChampionOpponentArg roArg, GetChampionOpponentRes roRes)
    {
        // 回调执行代码
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // For example, weeks 2 and 10 both leave remainder 2 and set the flag true, while 4 leaves
        // 0 and sets it false. roRes must be a GetChampionOpponentRes, since it is read with no
        // null check.
        if (roRes.m_dwWeeks % 4 == 2)
        {
            GameCore.online1v1Processor.showScore = true;
        }
        else
        {
            GameCore.online1v1Processor.showScore = false;
        }
    }
    /// <summary>
    /// The timeout only casts, leaving showScore unchanged.
    /// </summary>
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChampionOpponentArg roArg)
    {
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // 回调执行代码
    }

    public override CRpc Create()
    {
        return new RpcC2BReq_GetChampionOpponent();
    }
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionOpponentArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionOpponentArg, roRes as GetChampionOpponentRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionOpponentArg, roRes as GetChampionOpponentRes);
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChampionOpponentArg roArg, GetChampionOpponentRes roRes)
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetChampionOpponent";
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public const uint PROTOCOL_TYPE = 1357;
    public static uint sm_dwTimeout = 30000;
}

/// <summary>
/// Same forwarding pattern, but neither the reply nor the timeout handler does anything beyond
/// casting the callback.
/// </summary>
public class RpcC2BReq_GetChampionRecord : CRpc
{
    public RpcC2BReq_GetChampionRecord()
        : base(PROTOCOL_TYPE, new GetChampionRecordArg(), new GetChampionRecordRes())
    {
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChampionRecordArg roArg, GetChampionRecordRes roRes)
    {
        // 回调执行代码
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
    }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChampionRecordArg roArg)
    {
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // 回调执行代码
    }

    public override CRpc Create()
    {
        return new RpcC2BReq_GetChampionRecord();
    }
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionRecordArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionRecordArg, roRes as GetChampionRecordRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetChampionRecordArg, roRes as GetChampionRecordRes);
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChampionRecordArg roArg, GetChampionRecordRes roRes)
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetChampionRecord";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    /// <summary>
    /// The protocol number this request is registered under in the base constructor.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1398;
    public static uint sm_dwTimeout = 30000;
}

//推送协议
public class PtcG2CNtf_Chat : CProtocol
{
    /// <summary>
    /// Sets every field to the same defaults as Clear, so a cleared instance matches a fresh one.
    /// Keep the two lists in step when adding a field.
    /// </summary>
    public PtcG2CNtf_Chat()
        : base(PROTOCOL_TYPE)
    {
        m_eChannel = EChatChannel.CC_WORLD;
        m_qwSourceID = 0;
        m_strSourceName = "";
        m_wSourceLevel = 0;
        m_btSourceVipLevel = 0;
        m_dwSourceIconID = 0;
        m_qwTargetID = 0;
        m_strTargetName = "";
        m_dwTargetIconID = 0;
        m_bTargetOffline = false;
        m_strText = "";
        // The only place the voice list is allocated; Clear and UnMarshal reuse this same object.
        m_oVoice = new List<byte>();
        m_dwVoiceLength = 0;
        m_dwTime = 0;
        m_dwSourceHeadFrameID = 0;
        m_dwTargetHeadFrameID = 0;
    }

    public override string GetName()
    {
        return "PtcG2CNtf_Chat";
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }

    /// <summary>
    /// Resets every field to the constructor's values. The voice list is emptied in place rather
    /// than replaced, so the field keeps referring to the object allocated in the constructor.
    /// </summary>
    public override void Clear()
    {
        m_eChannel = EChatChannel.CC_WORLD;
        m_qwSourceID = 0;
        m_strSourceName = "";
        m_wSourceLevel = 0;
        m_btSourceVipLevel = 0;
        m_dwSourceIconID = 0;
        m_qwTargetID = 0;
        m_strTargetName = "";
        m_dwTargetIconID = 0;
        m_bTargetOffline = false;
        m_strText = "";
        m_oVoice.Clear();
        m_dwVoiceLength = 0;
        m_dwTime = 0;
        m_dwSourceHeadFrameID = 0;
        m_dwTargetHeadFrameID = 0;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_Chat();
    }

    /// <summary>
    /// Copies by round-tripping through a fresh stream: this instance is written, then read back
    /// into a new instance from CreateData. The copy is only complete if Marshal and UnMarshal
    /// cover the same fields in the same order.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os=new COctetsStream();
        CData ret=CreateData();
        // Writing must come before reading, since UnMarshal consumes what this call put into the
        // stream.
        os.Marshal(this);
        os.UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// The write order here is the wire layout, and UnMarshal must read field for field in the same
    /// sequence. A new field has to be inserted at the same position in both methods or every later
    /// field shifts.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_=(COctetsStream)os;
        _os_.Marshal(m_eChannel); //枚举类型 m_eChannel
        _os_.Marshal(m_qwSourceID); //m_qwSourceID
        _os_.Marshal(m_strSourceName); //m_strSourceName
        _os_.Marshal(m_wSourceLevel); //m_wSourceLevel
        _os_.Marshal(m_btSourceVipLevel); //m_btSourceVipLevel
        _os_.Marshal(m_dwSourceIconID); //m_dwSourceIconID
        _os_.Marshal(m_qwTargetID); //m_qwTargetID
        _os_.Marshal(m_strTargetName); //m_strTargetName
        _os_.Marshal(m_dwTargetIconID); //m_dwTargetIconID
        _os_.Marshal(m_bTargetOffline); //m_bTargetOffline
        _os_.Marshal(m_strText); //m_strText
        // The voice bytes are written as a list, and m_dwVoiceLength is written separately after
        // them. This method does not derive it from the list's count.
        _os_.Marshal(m_oVoice); //List m_oVoice
        _os_.Marshal(m_dwVoiceLength); //m_dwVoiceLength
        _os_.Marshal(m_dwTime); //m_dwTime
        _os_.Marshal(m_dwSourceHeadFrameID); //m_dwSourceHeadFrameID
        _os_.Marshal(m_dwTargetHeadFrameID); //m_dwTargetHeadFrameID
        return os;
    }

    /// <summary>
    /// Reads in exactly the order Marshal wrote. Each value field is passed by ref so the stream
    /// can overwrite it.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_=(COctetsStream)os;
        _os_.UnMarshal(ref m_eChannel); //枚举类型 m_eChannel
        _os_.UnMarshal(ref m_qwSourceID); //m_qwSourceID
        _os_.UnMarshal(ref m_strSourceName); //m_strSourceName
        _os_.UnMarshal(ref m_wSourceLevel); //m_wSourceLevel
        _os_.UnMarshal(ref m_btSourceVipLevel); //m_btSourceVipLevel
        _os_.UnMarshal(ref m_dwSourceIconID); //m_dwSourceIconID
        _os_.UnMarshal(ref m_qwTargetID); //m_qwTargetID
        _os_.UnMarshal(ref m_strTargetName); //m_strTargetName
        _os_.UnMarshal(ref m_dwTargetIconID); //m_dwTargetIconID
        _os_.UnMarshal(ref m_bTargetOffline); //m_bTargetOffline
        _os_.UnMarshal(ref m_strText); //m_strText
        // The list is passed without ref, so the stream can only fill the existing object; the
        // field reference itself cannot change.
        _os_.UnMarshal(m_oVoice); //List m_oVoice
        _os_.UnMarshal(ref m_dwVoiceLength); //m_dwVoiceLength
        _os_.UnMarshal(ref m_dwTime); //m_dwTime
        _os_.UnMarshal(ref m_dwSourceHeadFrameID); //m_dwSourceHeadFrameID
        _os_.UnMarshal(ref m_dwTargetHeadFrameID); //m_dwTargetHeadFrameID
        return os;
    }

    /// <summary>
    /// Builds a readable "PtcG2CNtf_Chat{m_eChannel = ..., m_qwSourceID = ..., ...}" text with the
    /// fields in wire order.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _os_ = (CStringBuilder)sb;
        _os_.Marshal("PtcG2CNtf_Chat{"); //PtcG2CNtf_Chat
        _os_.Marshal("m_eChannel = "); //m_eChannel
        // ToString writes the enum member's name rather than its numeric value.
        _os_.Marshal(m_eChannel.ToString()); //m_eChannel
        _os_.Marshal(", m_qwSourceID = "); //m_qwSourceID
        _os_.Marshal(m_qwSourceID); //m_qwSourceID
        _os_.Marshal(", m_strSourceName = "); //m_strSourceName
        _os_.Marshal(m_strSourceName); //m_strSourceName
        _os_.Marshal(", m_wSourceLevel = "); //m_wSourceLevel
        _os_.Marshal(m_wSourceLevel); //m_wSourceLevel
        _os_.Marshal(", m_btSourceVipLevel = "); //m_btSourceVipLevel
        // The byte is cast to int, so the builder's int overload formats it.
        _os_.Marshal((int)m_btSourceVipLevel); //m_btSourceVipLevel
        _os_.Marshal(", m_dwSourceIconID = "); //m_dwSourceIconID
        _os_.Marshal(m_dwSourceIconID); //m_dwSourceIconID
        _os_.Marshal(", m_qwTargetID = "); //m_qwTargetID
        _os_.Marshal(m_qwTargetID); //m_qwTargetID
        _os_.Marshal(", m_strTargetName = "); //m_strTargetName
        _os_.Marshal(m_strTargetName); //m_strTargetName
        _os_.Marshal(", m_dwTargetIconID = "); //m_dwTargetIconID
        _os_.Marshal(m_dwTargetIconID); //m_dwTargetIconID
        _os_.Marshal(", m_bTargetOffline = "); //m_bTargetOffline
        _os_.Marshal(m_bTargetOffline); //m_bTargetOffline
        _os_.Marshal(", m_strText = "); //m_strText
        _os_.Marshal(m_strText); //m_strText
        _os_.Marshal(", m_oVoice = "); //List m_oVoice
        _os_.Marshal(m_oVoice); //List m_oVoice
        _os_.Marshal(", m_dwVoiceLength = "); //m_dwVoiceLength
        _os_.Marshal(m_dwVoiceLength); //m_dwVoiceLength
        _os_.Marshal(", m_dwTime = "); //m_dwTime
        _os_.Marshal(m_dwTime); //m_dwTime
        _os_.Marshal(", m_dwSourceHeadFrameID = "); //m_dwSourceHeadFrameID
        _os_.Marshal(m_dwSourceHeadFrameID); //m_dwSourceHeadFrameID
        _os_.Marshal(", m_dwTargetHeadFrameID = "); //m_dwTargetHeadFrameID
        _os_.Marshal(m_dwTargetHeadFrameID); //m_dwTargetHeadFrameID
        _os_.Marshal("}");
        return sb;
    }

    /// <summary>
    /// Casts the callback to CCore and passes every field to ProcessChat. The cast throws if the
    /// callback is not a GameCore.CCore.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // 处理协议调用
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // The argument order differs from the wire order: m_strText comes before
        // m_btSourceVipLevel, and the target fields come after m_dwTime. It has to follow
        // ProcessChat's parameter list, not the field layout.
        pCore.ProcessChat(m_eChannel, m_qwSourceID, m_strSourceName, m_wSourceLevel, m_dwSourceIconID, m_strText, m_btSourceVipLevel, m_oVoice, m_dwVoiceLength, m_dwTime, m_bTargetOffline, m_qwTargetID, m_strTargetName, m_dwTargetIconID, m_dwSourceHeadFrameID, m_dwTargetHeadFrameID);
    }
    /// <summary>
    /// Public fields that the constructor, Clear, both stream methods and Process all read or write
    /// directly.
    /// </summary>
    public EChatChannel m_eChannel;
    public ulong m_qwSourceID;
    public string m_strSourceName;
    public ushort m_wSourceLevel;
    public byte m_btSourceVipLevel;
    public uint m_dwSourceIconID;
    public ulong m_qwTargetID;
    public string m_strTargetName;
    public uint m_dwTargetIconID;
    public bool m_bTargetOffline;
    public string m_strText;
    public List<byte> m_oVoice;
    public uint m_dwVoiceLength;
    public uint m_dwTime;
    public uint m_dwSourceHeadFrameID;
    public uint m_dwTargetHeadFrameID;
    /// <summary>
    /// The protocol number passed to the base constructor; it is the only value besides the name
    /// that distinguishes this class from PtcM2CNtf_Chat.
    /// </summary>
    public const uint PROTOCOL_TYPE = 917;
}

//推送协议
public class PtcG2CNtf_ShowFace : CProtocol
{
    /// <summary>
    /// Carries a single number, reset to 0 here and in Clear.
    /// </summary>
    public PtcG2CNtf_ShowFace()
        : base(PROTOCOL_TYPE)
    {
        m_dwFaceID = 0;
    }

    public override string GetName()
    {
        return "PtcG2CNtf_ShowFace";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwFaceID = 0;
    }
    /// <summary>
    /// Overrides the base to return true, as RpcC2BReq_WatchChampion also does.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcG2CNtf_ShowFace();
    }

    /// <summary>
    /// Same write-then-read round trip as the chat push. With one field, the copy holds only
    /// m_dwFaceID.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os=new COctetsStream();
        CData ret=CreateData();
        os.Marshal(this);
        os.UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// The wire layout is just m_dwFaceID, so UnMarshal must read only that value.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_=(COctetsStream)os;
        _os_.Marshal(m_dwFaceID); //m_dwFaceID
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_=(COctetsStream)os;
        _os_.UnMarshal(ref m_dwFaceID); //m_dwFaceID
        return os;
    }

    /// <summary>
    /// Produces "PtcG2CNtf_ShowFace{m_dwFaceID = ...}".
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _os_ = (CStringBuilder)sb;
        _os_.Marshal("PtcG2CNtf_ShowFace{"); //PtcG2CNtf_ShowFace
        _os_.Marshal("m_dwFaceID = "); //m_dwFaceID
        _os_.Marshal(m_dwFaceID); //m_dwFaceID
        _os_.Marshal("}");
        return sb;
    }

    /// <summary>
    /// Only casts the callback, so receiving this push has no further effect in this class.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // 处理协议调用
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
    }
    /// <summary>
    /// The only payload field; it is written, read, cleared and printed but not otherwise used
    /// here.
    /// </summary>
    public uint m_dwFaceID;
    public const uint PROTOCOL_TYPE = 873;
}

//推送协议
public class PtcM2CNtf_Chat : CProtocol
{
    /// <summary>
    /// Same fields, defaults, wire order and ProcessChat call as PtcG2CNtf_Chat. Only the name and
    /// PROTOCOL_TYPE differ, so both chat pushes reach the same CCore handler.
    /// </summary>
    public PtcM2CNtf_Chat()
        : base(PROTOCOL_TYPE)
    {
        m_eChannel = EChatChannel.CC_WORLD;
        m_qwSourceID = 0;
        m_strSourceName = "";
        m_wSourceLevel = 0;
        m_btSourceVipLevel = 0;
        m_dwSourceIconID = 0;
        m_qwTargetID = 0;
        m_strTargetName = "";
        m_dwTargetIconID = 0;
        m_bTargetOffline = false;
        m_strText = "";
        // Allocated once; Clear empties it in place and UnMarshal fills it without replacing the
        // reference.
        m_oVoice = new List<byte>();
        m_dwVoiceLength = 0;
        m_dwTime = 0;
        m_dwSourceHeadFrameID = 0;
        m_dwTargetHeadFrameID = 0;
    }

    public override string GetName()
    {
        return "PtcM2CNtf_Chat";
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }

    public override void Clear()
    {
        m_eChannel = EChatChannel.CC_WORLD;
        m_qwSourceID = 0;
        m_strSourceName = "";
        m_wSourceLevel = 0;
        m_btSourceVipLevel = 0;
        m_dwSourceIconID = 0;
        m_qwTargetID = 0;
        m_strTargetName = "";
        m_dwTargetIconID = 0;
        m_bTargetOffline = false;
        m_strText = "";
        m_oVoice.Clear();
        m_dwVoiceLength = 0;
        m_dwTime = 0;
        m_dwSourceHeadFrameID = 0;
        m_dwTargetHeadFrameID = 0;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_Chat();
    }

    /// <summary>
    /// Copies through a marshal-then-unmarshal round trip, relying on Marshal and UnMarshal
    /// covering the same fields in the same order.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os=new COctetsStream();
        CData ret=CreateData();
        os.Marshal(this);
        os.UnMarshal(ret);
        return ret;
    }

    /// <summary>
    /// Sixteen values in a fixed order form the wire layout, which must match UnMarshal and the
    /// layout of the other chat push.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_=(COctetsStream)os;
        _os_.Marshal(m_eChannel); //枚举类型 m_eChannel
        _os_.Marshal(m_qwSourceID); //m_qwSourceID
        _os_.Marshal(m_strSourceName); //m_strSourceName
        _os_.Marshal(m_wSourceLevel); //m_wSourceLevel
        _os_.Marshal(m_btSourceVipLevel); //m_btSourceVipLevel
        _os_.Marshal(m_dwSourceIconID); //m_dwSourceIconID
        _os_.Marshal(m_qwTargetID); //m_qwTargetID
        _os_.Marshal(m_strTargetName); //m_strTargetName
        _os_.Marshal(m_dwTargetIconID); //m_dwTargetIconID
        _os_.Marshal(m_bTargetOffline); //m_bTargetOffline
        _os_.Marshal(m_strText); //m_strText
        _os_.Marshal(m_oVoice); //List m_oVoice
        _os_.Marshal(m_dwVoiceLength); //m_dwVoiceLength
        _os_.Marshal(m_dwTime); //m_dwTime
        _os_.Marshal(m_dwSourceHeadFrameID); //m_dwSourceHeadFrameID
        _os_.Marshal(m_dwTargetHeadFrameID); //m_dwTargetHeadFrameID
        return os;
    }

    /// <summary>
    /// Mirrors Marshal field for field. Any reordering in either method misreads every later field.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_=(COctetsStream)os;
        _os_.UnMarshal(ref m_eChannel); //枚举类型 m_eChannel
        _os_.UnMarshal(ref m_qwSourceID); //m_qwSourceID
        _os_.UnMarshal(ref m_strSourceName); //m_strSourceName
        _os_.UnMarshal(ref m_wSourceLevel); //m_wSourceLevel
        _os_.UnMarshal(ref m_btSourceVipLevel); //m_btSourceVipLevel
        _os_.UnMarshal(ref m_dwSourceIconID); //m_dwSourceIconID
        _os_.UnMarshal(ref m_qwTargetID); //m_qwTargetID
        _os_.UnMarshal(ref m_strTargetName); //m_strTargetName
        _os_.UnMarshal(ref m_dwTargetIconID); //m_dwTargetIconID
        _os_.UnMarshal(ref m_bTargetOffline); //m_bTargetOffline
        _os_.UnMarshal(ref m_strText); //m_strText
        // Without ref, the stream can only fill the existing list, so the constructor's allocation
        // is what keeps this from being null.
        _os_.UnMarshal(m_oVoice); //List m_oVoice
        _os_.UnMarshal(ref m_dwVoiceLength); //m_dwVoiceLength
        _os_.UnMarshal(ref m_dwTime); //m_dwTime
        _os_.UnMarshal(ref m_dwSourceHeadFrameID); //m_dwSourceHeadFrameID
        _os_.UnMarshal(ref m_dwTargetHeadFrameID); //m_dwTargetHeadFrameID
        return os;
    }

    /// <summary>
    /// Text form with the class name and each field as "name = value", in wire order.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _os_ = (CStringBuilder)sb;
        _os_.Marshal("PtcM2CNtf_Chat{"); //PtcM2CNtf_Chat
        _os_.Marshal("m_eChannel = "); //m_eChannel
        _os_.Marshal(m_eChannel.ToString()); //m_eChannel
        _os_.Marshal(", m_qwSourceID = "); //m_qwSourceID
        _os_.Marshal(m_qwSourceID); //m_qwSourceID
        _os_.Marshal(", m_strSourceName = "); //m_strSourceName
        _os_.Marshal(m_strSourceName); //m_strSourceName
        _os_.Marshal(", m_wSourceLevel = "); //m_wSourceLevel
        _os_.Marshal(m_wSourceLevel); //m_wSourceLevel
        _os_.Marshal(", m_btSourceVipLevel = "); //m_btSourceVipLevel
        // The cast to int selects the int overload for the byte.
        _os_.Marshal((int)m_btSourceVipLevel); //m_btSourceVipLevel
        _os_.Marshal(", m_dwSourceIconID = "); //m_dwSourceIconID
        _os_.Marshal(m_dwSourceIconID); //m_dwSourceIconID
        _os_.Marshal(", m_qwTargetID = "); //m_qwTargetID
        _os_.Marshal(m_qwTargetID); //m_qwTargetID
        _os_.Marshal(", m_strTargetName = "); //m_strTargetName
        _os_.Marshal(m_strTargetName); //m_strTargetName
        _os_.Marshal(", m_dwTargetIconID = "); //m_dwTargetIconID
        _os_.Marshal(m_dwTargetIconID); //m_dwTargetIconID
        _os_.Marshal(", m_bTargetOffline = "); //m_bTargetOffline
        _os_.Marshal(m_bTargetOffline); //m_bTargetOffline
        _os_.Marshal(", m_strText = "); //m_strText
        _os_.Marshal(m_strText); //m_strText
        _os_.Marshal(", m_oVoice = "); //List m_oVoice
        _os_.Marshal(m_oVoice); //List m_oVoice
        _os_.Marshal(", m_dwVoiceLength = "); //m_dwVoiceLength
        _os_.Marshal(m_dwVoiceLength); //m_dwVoiceLength
        _os_.Marshal(", m_dwTime = "); //m_dwTime
        _os_.Marshal(m_dwTime); //m_dwTime
        _os_.Marshal(", m_dwSourceHeadFrameID = "); //m_dwSourceHeadFrameID
        _os_.Marshal(m_dwSourceHeadFrameID); //m_dwSourceHeadFrameID
        _os_.Marshal(", m_dwTargetHeadFrameID = "); //m_dwTargetHeadFrameID
        _os_.Marshal(m_dwTargetHeadFrameID); //m_dwTargetHeadFrameID
        _os_.Marshal("}");
        return sb;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // 处理协议调用
        GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
        // Uses the same reordered argument list as the other chat push: text before VIP level, and
        // target fields last. It must match ProcessChat's parameters rather than the field order.
        pCore.ProcessChat(m_eChannel, m_qwSourceID, m_strSourceName, m_wSourceLevel, m_dwSourceIconID, m_strText, m_btSourceVipLevel, m_oVoice, m_dwVoiceLength, m_dwTime, m_bTargetOffline, m_qwTargetID, m_strTargetName, m_dwTargetIconID, m_dwSourceHeadFrameID, m_dwTargetHeadFrameID);
    }
    public EChatChannel m_eChannel;
    public ulong m_qwSourceID;
    public string m_strSourceName;
    public ushort m_wSourceLevel;
    public byte m_btSourceVipLevel;
    public uint m_dwSourceIconID;
    public ulong m_qwTargetID;
    public string m_strTargetName;
    public uint m_dwTargetIconID;
    public bool m_bTargetOffline;
    public string m_strText;
    public List<byte> m_oVoice;
    public uint m_dwVoiceLength;
    public uint m_dwTime;
    public uint m_dwSourceHeadFrameID;
    public uint m_dwTargetHeadFrameID;
    /// <summary>
    /// The protocol number that separates this chat push from PtcG2CNtf_Chat, which uses 917.
    /// </summary>
    public const uint PROTOCOL_TYPE = 184;
}
