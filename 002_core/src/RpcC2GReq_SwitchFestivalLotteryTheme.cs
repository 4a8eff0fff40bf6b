/*
 * RPC stub asking the game server to switch the festival lottery theme; it sends a
 * SwichFestivalLotteryThemeArg and expects an ECliRetCodeRes. The untyped OnCall, OnReply and
 * OnTimeOut overrides downcast their CData arguments with 'as' and forward to the typed overloads.
 * Those overloads only cast the callback and act on nothing. GetTimeOut returns the static
 * sm_dwTimeout.
 */
using OBBENOR;

using GameCore;

public class RpcC2GReq_SwitchFestivalLotteryTheme : CRpc
{
    public const uint PROTOCOL_TYPE = 1338;
    
public void OnReply(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , SwichFestivalLotteryThemeArg roArg
    , ECliRetCodeRes roRes )
{
    CCore core = (CCore)pNetworkCallBack;
}

public void OnTimeOut(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , SwichFestivalLotteryThemeArg roArg )
{
    CCore core = (CCore)pNetworkCallBack;
}

public void OnCall(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , SwichFestivalLotteryThemeArg roArg
    , ECliRetCodeRes roRes )
{
}

 /// <summary>
 /// Static and shared by all instances; GetTimeOut reads it on each call, so a change applies to
 /// later requests.
 /// </summary>
 public static uint sm_dwTimeout = 30000;
 
/// <summary>
/// The constructor of class
/// </summary>
public RpcC2GReq_SwitchFestivalLotteryTheme():base(1338 , new SwichFestivalLotteryThemeArg() , new ECliRetCodeRes())
{
}

override public  bool IsCanCache()
{
    return true;
}
    
override public string GetName()
{
	return "RpcC2GReq_SwitchFestivalLotteryTheme";
}

override public ushort GetProfileLevel()
{
	return 0;
}

override public uint GetTimeOut()
{
    return sm_dwTimeout;
}

public override CRpc Create()
{
    return new RpcC2GReq_SwitchFestivalLotteryTheme();
}

public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) 
{
    // 'as' yields null on a type mismatch instead of throwing, so the typed handler may receive a
    // null argument.
    OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SwichFestivalLotteryThemeArg);
}            

public override void OnCall(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , CData roArg
    , CData roRes) 
{
    OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SwichFestivalLotteryThemeArg, roRes as ECliRetCodeRes);
}            

public override void OnReply(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , CData roArg
    , CData roRes) 
{
    OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SwichFestivalLotteryThemeArg, roRes as ECliRetCodeRes);
}            

};
