/*
 * Client-side request-reply call for elite match qualifiers, built on GetEliteMatchQualifiersArg
 * and GetEliteMatchQualifiersRes. The constructor hands the base class the type number and new
 * argument and result objects. The CData overrides downcast with as and forward to the typed
 * handlers. Unlike some calls in this group, this one does not override IsCanCache, so the base
 * class setting applies.
 */
using OBBENOR;

using GameCore;

public class RpcC2MReq_GetEliteMatchQualifiers : CRpc
{

	public const uint PROTOCOL_TYPE = 1308;

	/// <summary>
	/// Declared with new, hiding the base static; GetTimeOut reads this copy.
	/// </summary>
	new public static uint sm_dwTimeout = 10000;

        
	public void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetEliteMatchQualifiersArg roArg, GetEliteMatchQualifiersRes roRes )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetEliteMatchQualifiersArg roArg )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetEliteMatchQualifiersArg roArg, GetEliteMatchQualifiersRes roRes )
	{
	}


    public RpcC2MReq_GetEliteMatchQualifiers()
          : base(1308, new GetEliteMatchQualifiersArg(), new GetEliteMatchQualifiersRes())
    {
    }

	public override string GetName()
	{
		return "RpcC2MReq_GetEliteMatchQualifiers";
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
        return new RpcC2MReq_GetEliteMatchQualifiers();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetEliteMatchQualifiersArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetEliteMatchQualifiersArg, roRes as GetEliteMatchQualifiersRes);
	}

	/// <summary>
	/// Both parameters go through as casts, so a result of another type reaches the typed OnReply
	/// as null.
	/// </summary>
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetEliteMatchQualifiersArg, roRes as GetEliteMatchQualifiersRes);
	}


}
