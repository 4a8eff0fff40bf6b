/*
 * Client-side request-reply call for elite match history, typed as EliteMatchHistoryArg and
 * EliteMatchHistoryRes. The constructor hands the base class the type number and new argument and
 * result objects. The CData overrides downcast with as before forwarding, and the timeout is read
 * from the class's own static sm_dwTimeout.
 */
using OBBENOR;

using GameCore;

public class RpcC2BReq_EliteMatchHistory : CRpc
{

	public const uint PROTOCOL_TYPE = 1322;

	/// <summary>
	/// The new modifier hides the base class static, so changing this value affects only this call
	/// type, through GetTimeOut.
	/// </summary>
	new public static uint sm_dwTimeout = 10000;

        
	public void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EliteMatchHistoryArg roArg, EliteMatchHistoryRes roRes )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EliteMatchHistoryArg roArg )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EliteMatchHistoryArg roArg, EliteMatchHistoryRes roRes )
	{
	}


    public RpcC2BReq_EliteMatchHistory()
          : base(1322, new EliteMatchHistoryArg(), new EliteMatchHistoryRes())
    {
    }

	public override string GetName()
	{
		return "RpcC2BReq_EliteMatchHistory";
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
        return new RpcC2BReq_EliteMatchHistory();
    }

    /// <summary>
    /// A roArg of another type becomes null through the as cast and is passed on as null.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as EliteMatchHistoryArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as EliteMatchHistoryArg, roRes as EliteMatchHistoryRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as EliteMatchHistoryArg, roRes as EliteMatchHistoryRes);
	}


}
