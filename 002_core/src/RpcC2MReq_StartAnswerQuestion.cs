/*
 * A request-reply call pairing StartAnswerQuestionArg with StartAnswerQuestionRes, with a static
 * timeout of 30000. Its untyped base overrides cast CData with "as" and forward to typed
 * overloads. Those overloads only cast the callback, so the reply updates no state here. The
 * question flags are switched by the separate notification messages.
 */
using OBBENOR;

public class RpcC2MReq_StartAnswerQuestion : CRpc
{
	public const uint PROTOCOL_TYPE = 844u;

	/// <summary>
	/// GetTimeOut returns this shared static value, so a change reaches every instance.
	/// </summary>
	public static uint sm_dwTimeout = 30000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartAnswerQuestionArg roArg, StartAnswerQuestionRes roRes)
	{
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartAnswerQuestionArg roArg)
	{
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartAnswerQuestionArg roArg, StartAnswerQuestionRes roRes)
	{
	}

	public RpcC2MReq_StartAnswerQuestion()
		: base(844u, new StartAnswerQuestionArg(), new StartAnswerQuestionRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_StartAnswerQuestion";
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
		// The constructor creates a new argument and result pair for each returned instance.
		return new RpcC2MReq_StartAnswerQuestion();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as StartAnswerQuestionArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as StartAnswerQuestionArg, roRes as StartAnswerQuestionRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as StartAnswerQuestionArg, roRes as StartAnswerQuestionRes);
	}
}
