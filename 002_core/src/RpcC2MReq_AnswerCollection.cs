/*
 * RPC 686 pairs an AnswerCollectionArg with an AnswerCollectionRes. The base class calls the CData
 * overrides, which downcast with as and delegate to the typed OnReply, OnTimeOut and OnCall. None
 * of those typed handlers does more than cast the callback, so a reply leaves client state
 * unchanged. The class reports cacheable, uses profile level 0 and returns a shared static 30000
 * from GetTimeOut.
 */
using OBBENOR;
using GameCore;
using core.guild;

public class RpcC2MReq_AnswerCollection : CRpc
{
	public RpcC2MReq_AnswerCollection() : base(PROTOCOL_TYPE, new AnswerCollectionArg(), new AnswerCollectionRes())
	{
	}
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerCollectionArg roArg, AnswerCollectionRes roRes)
	{
		// This throws InvalidCastException when the callback is not a CCore.
		CCore roCore =  (CCore)pNetworkCallBack;
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerCollectionArg roArg)
	{
		CCore roCore =  (CCore)pNetworkCallBack;
	}
	
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerCollectionArg roArg, AnswerCollectionRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_AnswerCollection";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	/// <summary>
	/// One static value serves every instance.
	/// </summary>
	public static uint sm_dwTimeout = 30000;
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	
	public override CRpc Create()
	{
		return new RpcC2MReq_AnswerCollection();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as AnswerCollectionArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as AnswerCollectionArg, roRes as AnswerCollectionRes);
	}
	
	/// <summary>
	/// A reply of an unexpected type arrives as null.
	/// </summary>
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as AnswerCollectionArg, roRes as AnswerCollectionRes);
	}

    #region auto-generated code by protocolmaker

	/// <summary>
	/// The constructor registers the class under this number through base.
	/// </summary>
	public const uint PROTOCOL_TYPE = 686;
    #endregion
}
