/*
 * Client-side request-reply call for choosing an elite title, built on ChooseTitleArg and
 * ChooseTitleRes. The base class receives the type number and new argument and result objects.
 * Each CData override downcasts with as and forwards to the typed handler, and the timeout comes
 * from this class's static sm_dwTimeout.
 */
using OBBENOR;

using GameCore;

public class RpcC2MReq_ChooseEliteTitle : CRpc
{

	public const uint PROTOCOL_TYPE = 1302;

	/// <summary>
	/// Hides the base class static of the same name; GetTimeOut returns this one.
	/// </summary>
	new public static uint sm_dwTimeout = 10000;

        
	public void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChooseTitleArg roArg, ChooseTitleRes roRes )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChooseTitleArg roArg )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChooseTitleArg roArg, ChooseTitleRes roRes )
	{
	}


    public RpcC2MReq_ChooseEliteTitle()
          : base(1302, new ChooseTitleArg(), new ChooseTitleRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

	public override string GetName()
	{
		return "RpcC2MReq_ChooseEliteTitle";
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
        return new RpcC2MReq_ChooseEliteTitle();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ChooseTitleArg);
	}

	/// <summary>
	/// Mismatched argument or result types become null through the as casts before the typed OnCall
	/// is reached.
	/// </summary>
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ChooseTitleArg, roRes as ChooseTitleRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ChooseTitleArg, roRes as ChooseTitleRes);
	}


}
