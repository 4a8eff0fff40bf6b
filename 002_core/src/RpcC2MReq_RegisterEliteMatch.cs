/*
 * Client-side request-reply call for registering for an elite match, built on
 * RegisterEliteMatchArg and RegisterEliteMatchRes. The constructor passes the type number and new
 * argument and result objects to the base class. The CData overrides downcast with as and forward
 * to the typed handlers, and IsCanCache reports the type as cacheable.
 */
using OBBENOR;

using GameCore;

public class RpcC2MReq_RegisterEliteMatch : CRpc
{

	public const uint PROTOCOL_TYPE = 1307;

	/// <summary>
	/// Declared with new, so it hides the base class static; GetTimeOut returns this value for this
	/// call type only.
	/// </summary>
	new public static uint sm_dwTimeout = 10000;

        
	public void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RegisterEliteMatchArg roArg, RegisterEliteMatchRes roRes )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RegisterEliteMatchArg roArg )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RegisterEliteMatchArg roArg, RegisterEliteMatchRes roRes )
	{
	}


    public RpcC2MReq_RegisterEliteMatch()
          : base(1307, new RegisterEliteMatchArg(), new RegisterEliteMatchRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

	public override string GetName()
	{
		return "RpcC2MReq_RegisterEliteMatch";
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
        return new RpcC2MReq_RegisterEliteMatch();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as RegisterEliteMatchArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as RegisterEliteMatchArg, roRes as RegisterEliteMatchRes);
	}

	/// <summary>
	/// Wrongly typed argument or result objects become null through the as casts instead of
	/// throwing.
	/// </summary>
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as RegisterEliteMatchArg, roRes as RegisterEliteMatchRes);
	}


}
