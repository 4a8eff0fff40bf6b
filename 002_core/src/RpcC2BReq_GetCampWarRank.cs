/*
 * Client RPC that asks for camp war rank data, pairing a GetCampWarRankArg request with a
 * GetCampWarRankRes result. The base-class overrides take untyped CData, cast it with as and
 * forward to typed OnCall, OnReply and OnTimeOut methods, all of which take no action. GetTimeOut
 * returns a static 30000 ms limit shared by every instance.
 */
using GameCore;
using OBBENOR;

public class RpcC2BReq_GetCampWarRank : CRpc
{
    public const uint PROTOCOL_TYPE = 1503u;
    /// <summary>
    /// Static, so changing it alters the timeout for all instances of this RPC, including ones
    /// already built.
    /// </summary>
    public static uint sm_dwTimeout = 30000u; //毫秒


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCampWarRankArg roArg, GetCampWarRankRes roRes)
    {
        CCore pkCore = pNetworkCallBack as CCore;
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCampWarRankArg roArg)
    {
        CCore pkCore = pNetworkCallBack as CCore;
    }

	//构造函数
    public RpcC2BReq_GetCampWarRank()
        : base(PROTOCOL_TYPE, new GetCampWarRankArg(), new GetCampWarRankRes())
        {
		}

    //获得RPC的名字
    public override string GetName()
    {
        return "RpcC2BReq_GetCampWarRank";
    }

    //获得RPC的统计
    public override ushort GetProfileLevel()
    {
        return (ushort)(0);
    }

    //获得RPC的执行的超时时间
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    
    //创建一个rpc的实例
	public override CRpc Create() 
	{
        // Create returns a fresh instance whose constructor supplies new, empty argument and
        // result objects.
        return new RpcC2BReq_GetCampWarRank();
	}

    //超时处理
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        // The as cast yields null when roArg is of another type, so the typed overload then
        // receives null.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetCampWarRankArg);
    } 

    //请求协议被调用了 
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{
        // Forwards to the typed OnCall, which has an empty body; calls to it have no effect.
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetCampWarRankArg, roRes as GetCampWarRankRes);
	}

    //RPC回复逻辑处理
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetCampWarRankArg, roRes as GetCampWarRankRes);
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCampWarRankArg roArg, GetCampWarRankRes roRes)
    {
    }
}
