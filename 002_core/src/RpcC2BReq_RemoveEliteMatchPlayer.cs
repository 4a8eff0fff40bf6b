/*
 * Client-side request-reply call for removing an elite match player, typed as
 * RemoveEliteMatchPlayerArg and RemoveEliteMatchPlayerRes. The constructor passes the type number
 * and new argument and result objects to the base class. The CData overrides downcast with as and
 * forward to the typed handlers, and IsCanCache reports the call type as cacheable.
 */
using OBBENOR;

using GameCore;

public class RpcC2BReq_RemoveEliteMatchPlayer : CRpc
{

	public const uint PROTOCOL_TYPE = 1315;

	/// <summary>
	/// The new modifier hides the base static, so this value, returned by GetTimeOut, is set for
	/// this call type alone.
	/// </summary>
	new public static uint sm_dwTimeout = 10000;

        
	public void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RemoveEliteMatchPlayerArg roArg, RemoveEliteMatchPlayerRes roRes )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RemoveEliteMatchPlayerArg roArg )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RemoveEliteMatchPlayerArg roArg, RemoveEliteMatchPlayerRes roRes )
	{
	}


    public RpcC2BReq_RemoveEliteMatchPlayer()
          : base(1315, new RemoveEliteMatchPlayerArg(), new RemoveEliteMatchPlayerRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

	public override string GetName()
	{
		return "RpcC2BReq_RemoveEliteMatchPlayer";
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
        return new RpcC2BReq_RemoveEliteMatchPlayer();
    }

    /// <summary>
    /// A roArg of the wrong type turns into null through the as cast, with no exception.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as RemoveEliteMatchPlayerArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as RemoveEliteMatchPlayerArg, roRes as RemoveEliteMatchPlayerRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as RemoveEliteMatchPlayerArg, roRes as RemoveEliteMatchPlayerRes);
	}


}
