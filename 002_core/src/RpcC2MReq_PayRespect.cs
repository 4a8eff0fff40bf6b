/*
 * Client-side request-reply call built on PayRespectArg and PayRespectRes. The base class receives
 * the type number and new argument and result objects from the constructor. The CData overrides
 * downcast with as and forward to the typed handlers, the timeout is this class's static value,
 * and IsCanCache returns true.
 */
using OBBENOR;

using GameCore;

public class RpcC2MReq_PayRespect : CRpc
{

	public const uint PROTOCOL_TYPE = 1304;

	/// <summary>
	/// Hides the base class static; a change here affects only this call type's GetTimeOut.
	/// </summary>
	new public static uint sm_dwTimeout = 10000;

        
	public void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PayRespectArg roArg, PayRespectRes roRes )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PayRespectArg roArg )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PayRespectArg roArg, PayRespectRes roRes )
	{
	}


    public RpcC2MReq_PayRespect()
          : base(1304, new PayRespectArg(), new PayRespectRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

	public override string GetName()
	{
		return "RpcC2MReq_PayRespect";
	}

    public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2MReq_PayRespect();
    }

    /// <summary>
    /// A roArg of another type arrives at the typed OnTimeOut as null because of the as cast.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as PayRespectArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as PayRespectArg, roRes as PayRespectRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as PayRespectArg, roRes as PayRespectRes);
	}


}
