/*
 * Client-side request-reply call for elite match players, typed as EliteMatchPlayersArg and
 * EliteMatchPlayersRes. The base class gets the type number and new argument and result objects
 * from the constructor. Each CData override downcasts with as and calls the typed handler of the
 * same name, and GetTimeOut returns this class's static value.
 */
using OBBENOR;

using GameCore;

public class RpcC2BReq_EliteMatchPlayers : CRpc
{

	public const uint PROTOCOL_TYPE = 1319;

	/// <summary>
	/// Hides the base class static of the same name; only GetTimeOut here reads it.
	/// </summary>
	new public static uint sm_dwTimeout = 10000;

        
	public void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EliteMatchPlayersArg roArg, EliteMatchPlayersRes roRes )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EliteMatchPlayersArg roArg )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EliteMatchPlayersArg roArg, EliteMatchPlayersRes roRes )
	{
	}


    public RpcC2BReq_EliteMatchPlayers()
          : base(1319, new EliteMatchPlayersArg(), new EliteMatchPlayersRes())
    {
    }

	public override string GetName()
	{
		return "RpcC2BReq_EliteMatchPlayers";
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
        return new RpcC2BReq_EliteMatchPlayers();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as EliteMatchPlayersArg);
	}

	/// <summary>
	/// Both casts use as, so an argument or result of the wrong type reaches the typed OnCall as
	/// null.
	/// </summary>
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as EliteMatchPlayersArg, roRes as EliteMatchPlayersRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as EliteMatchPlayersArg, roRes as EliteMatchPlayersRes);
	}


}
