/*
 * Client-side request-reply call whose argument is an AddEliteMatchPlayerArg and whose result is
 * an AddEliteMatchPlayerRes. The constructor gives the base class the type number along with new
 * argument and result objects. Each CData override downcasts with as and forwards to the matching
 * typed handler. The timeout value comes from the static sm_dwTimeout.
 */
using OBBENOR;

using GameCore;

public class RpcC2BReq_AddEliteMatchPlayer : CRpc
{

	public const uint PROTOCOL_TYPE = 1314;

	/// <summary>
	/// Declared with new, so it hides the base class's static of the same name; GetTimeOut returns
	/// this copy, not the base one.
	/// </summary>
	new public static uint sm_dwTimeout = 10000;

        
	public void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AddEliteMatchPlayerArg roArg, AddEliteMatchPlayerRes roRes )
	{
	    CCore pCore = ( CCore )pNetworkCallBack;
	}

	public void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AddEliteMatchPlayerArg roArg )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AddEliteMatchPlayerArg roArg, AddEliteMatchPlayerRes roRes )
	{
	}


    public RpcC2BReq_AddEliteMatchPlayer()
          : base(1314, new AddEliteMatchPlayerArg(), new AddEliteMatchPlayerRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

	public override string GetName()
	{
		return "RpcC2BReq_AddEliteMatchPlayer";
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
    /// Returns a new instance with its own new argument and result objects, built by the
    /// constructor.
    /// </summary>
    public override CRpc Create()
    {
        return new RpcC2BReq_AddEliteMatchPlayer();
    }

    /// <summary>
    /// If roArg is not an AddEliteMatchPlayerArg, the as cast yields null and the typed handler
    /// receives null rather than an exception being thrown.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as AddEliteMatchPlayerArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as AddEliteMatchPlayerArg, roRes as AddEliteMatchPlayerRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as AddEliteMatchPlayerArg, roRes as AddEliteMatchPlayerRes);
	}


}
