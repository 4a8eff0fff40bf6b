/*
 * A request-reply call pairing AnswerQuestionArg with AnswerQuestionRes, with a static timeout of
 * 30000. Each untyped base override casts its CData arguments with "as" and calls the typed
 * overload of the same name. The typed handlers only cast the callback, so a reply or timeout
 * changes no client state here.
 */
using OBBENOR;

public class RpcC2MReq_AnswerQuestion : CRpc
{
	public const uint PROTOCOL_TYPE = 869u;

	/// <summary>
	/// Static and mutable: a new value applies to every instance through GetTimeOut.
	/// </summary>
	public static uint sm_dwTimeout = 30000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerQuestionArg roArg, AnswerQuestionRes roRes)
	{
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerQuestionArg roArg)
	{
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerQuestionArg roArg, AnswerQuestionRes roRes)
	{
	}

	public RpcC2MReq_AnswerQuestion()
		: base(869u, new AnswerQuestionArg(), new AnswerQuestionRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_AnswerQuestion";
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
		// Each call built here gets fresh argument and result objects from the constructor.
		return new RpcC2MReq_AnswerQuestion();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as AnswerQuestionArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as AnswerQuestionArg, roRes as AnswerQuestionRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as AnswerQuestionArg, roRes as AnswerQuestionRes);
	}
}
