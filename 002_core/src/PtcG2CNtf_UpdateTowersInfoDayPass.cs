/*
 * Signals the client to run the towers object's UpdateTowersInfoDayPass. The message has no
 * fields, so Marshal and UnMarshal write and read nothing, and Clear has nothing to reset.
 */
using System;

using OBBENOR;
using core;

/// C#代码: Ptc_g2c_ntf_UpdateTowersInfoDayPass
/// 注意区分服务端和客户端
public class PtcG2CNtf_UpdateTowersInfoDayPass : CProtocol
{
    public const uint  PROTOCOL_TYPE = 593;
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Requires a GameCore.CCore callback; otherwise oCore is null and the next call fails.
        GameCore.CCore oCore = pNetworkCallBack as GameCore.CCore;
        oCore.GetHundredsTowers().UpdateTowersInfoDayPass();
    }
    
    public PtcG2CNtf_UpdateTowersInfoDayPass() : base(PROTOCOL_TYPE)
    {}
    
    public override string GetName()
    {
        return "PtcG2CNtf_UpdateTowersInfoDayPass";
    }
    
    public override UInt16 GetProfileLevel()
    {
        return 0;
    }
    
    public override void Clear()
    {
    }
    
    public override bool IsCanCache() { return true; }
    
    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateTowersInfoDayPass();
    }
    
    /// <summary>
    /// With nothing to write, the round trip through the stream just yields a new blank instance.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData oPtc = CreateData();
        oStream.Marshal(this);
        oStream.UnMarshal(oPtc);
        return oPtc;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder osb = sb as CStringBuilder;
        // Together with the next line, this produces PtcG2CNtf_UpdateTowersInfoDayPass{}.
        osb.Marshal("PtcG2CNtf_UpdateTowersInfoDayPass{");
        osb.Marshal("}");
        return sb;
    }

}
