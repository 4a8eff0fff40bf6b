/*
 * A request-reply call pairing GetAnswerQuestionRankListArg with GetAnswerQuestionRankListRes,
 * with a static timeout of 30000. As in the other calls, the untyped overrides forward to the
 * typed handlers after "as" casts, and those handlers act no further than casting the callback.
 * Unlike its neighbours, it does not override IsCanCache and returns profile level 3 instead of 0.
 */
using OBBENOR;

public class RpcC2MReq_GetAnswerQuestionRankList : CRpc
{
	public const uint PROTOCOL_TYPE = 841u;

	public static uint sm_dwTimeout = 30000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAnswerQuestionRankListArg roArg, GetAnswerQuestionRankListRes roRes)
	{
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAnswerQuestionRankListArg roArg)
	{
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetAnswerQuestionRankListArg roArg, GetAnswerQuestionRankListRes roRes)
	{
	}

	public RpcC2MReq_GetAnswerQuestionRankList()
		: base(841u, new GetAnswerQuestionRankListArg(), new GetAnswerQuestionRankListRes())
	{
	}

	public override string GetName()
	{
		return "RpcC2MReq_GetAnswerQuestionRankList";
	}

	public override ushort GetProfileLevel()
	{
		// Returns 3, where every other message in these files returns 0.
		return 3;
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_GetAnswerQuestionRankList();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// The "as" cast gives null for a mismatched argument type instead of throwing.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetAnswerQuestionRankListArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetAnswerQuestionRankListArg, roRes as GetAnswerQuestionRankListRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetAnswerQuestionRankListArg, roRes as GetAnswerQuestionRankListRes);
	}
}
