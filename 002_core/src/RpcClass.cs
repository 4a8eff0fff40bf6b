/*
 * Defines three CRpc classes: RpcC2MReq_BlockChannel, RpcC2MReq_BlockVoice and
 * RpcC2MReq_ForbidTalk. Each passes its type number and fresh argument and result objects to the
 * CRpc base. The base-typed OnCall, OnReply and OnTimeOut overrides downcast with as and forward
 * to typed overloads. Only the two block requests act on a reply, pushing the returned
 * ChannelBlockInfo into CCore.ChatProcessor. OnCall, the timeouts and the forbid-talk reply do
 * nothing beyond at most a cast.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_BlockChannel : CRpc
{
	public const uint PROTOCOL_TYPE = 313u;

	/// <summary>
	/// Public and static, so changing it alters the value GetTimeOut returns for every instance of
	/// this class, including instances already created, because GetTimeOut reads it on each call.
	/// </summary>
	public static uint sm_dwTimeout = 5000u;

	/// <summary>
	/// Both block RPCs use ChannelBlockInfo as their result type, and both replies go through the
	/// same UpdateChannelBlockInfo call.
	/// </summary>
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockChannelArg roArg, ChannelBlockInfo roRes)
	{
		((CCore)pNetworkCallBack).ChatProcessor.UpdateChannelBlockInfo(roRes);
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockChannelArg roArg)
	{
	}

	public RpcC2MReq_BlockChannel()
		: base(PROTOCOL_TYPE, new BlockChannelArg(), new ChannelBlockInfo())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_BlockChannel";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	/// <summary>
	/// Returns a new instance rather than this one, so each call gets its own argument and result
	/// objects from the constructor.
	/// </summary>
	public override CRpc Create()
	{
		return new RpcC2MReq_BlockChannel();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// The as expression has static type BlockChannelArg, so this calls the typed overload
		// instead of recursing; an argument of any other CData type arrives there as null.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BlockChannelArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BlockChannelArg, roRes as ChannelBlockInfo);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BlockChannelArg, roRes as ChannelBlockInfo);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockChannelArg roArg, ChannelBlockInfo roRes)
	{
	}
}

public class RpcC2MReq_BlockVoice : CRpc
{
	public const uint PROTOCOL_TYPE = 314u;

	public static uint sm_dwTimeout = 5000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockVoiceArg roArg, ChannelBlockInfo roRes)
	{
		((CCore)pNetworkCallBack).ChatProcessor.UpdateChannelBlockInfo(roRes);
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockVoiceArg roArg)
	{
	}

	public RpcC2MReq_BlockVoice()
		: base(PROTOCOL_TYPE, new BlockVoiceArg(), new ChannelBlockInfo())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_BlockVoice";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_BlockVoice();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BlockVoiceArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BlockVoiceArg, roRes as ChannelBlockInfo);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BlockVoiceArg, roRes as ChannelBlockInfo);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockVoiceArg roArg, ChannelBlockInfo roRes)
	{
	}
}

public class RpcC2MReq_ForbidTalk : CRpc
{
	public const uint PROTOCOL_TYPE = 699u;

	/// <summary>
	/// Set to 30000, against 5000 for the two block RPCs; GetTimeOut returns it unchanged.
	/// </summary>
	public static uint sm_dwTimeout = 30000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ForbidTalkArg roArg, ForbidTalkRes roRes)
	{
		// The cast throws InvalidCastException for a callback that is not a CCore; the reply data
		// itself is not read.
		_ = (CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ForbidTalkArg roArg)
	{
		_ = (CCore)pNetworkCallBack;
	}

	public RpcC2MReq_ForbidTalk()
		: base(PROTOCOL_TYPE, new ForbidTalkArg(), new ForbidTalkRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_ForbidTalk";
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
		return new RpcC2MReq_ForbidTalk();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ForbidTalkArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ForbidTalkArg, roRes as ForbidTalkRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ForbidTalkArg, roRes as ForbidTalkRes);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ForbidTalkArg roArg, ForbidTalkRes roRes)
	{
	}
}
