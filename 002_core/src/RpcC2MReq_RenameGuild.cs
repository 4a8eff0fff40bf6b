/*
 * Declares the RenameGuild request with protocol 1018, RenameGuildArg and RenameGuildRes payloads,
 * a 30000 timeout and caching switched on. The OBBENOR framework drives it through the CData
 * overrides, which narrow the payloads with as before calling the typed overloads.
 */
using OBBENOR;

public class RpcC2MReq_RenameGuild: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 1018;

	public static uint sm_dwTimeout = 30000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RenameGuildArg roArg, RenameGuildRes roRes)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RenameGuildArg roArg)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RenameGuildArg roArg, RenameGuildRes roRes)
	{
	}

	/// <summary>
	/// Protocol 1018 is repeated here as a literal; keep it equal to PROTOCOL_TYPE.
	/// </summary>
	public RpcC2MReq_RenameGuild() : base(1018, new RenameGuildArg(), new RenameGuildRes())
    {
	}

	/// <summary>
	/// Returns true unconditionally, overriding whatever the base class decides.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName() 
	{ 
		return "RpcC2MReq_RenameGuild"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_RenameGuild.sm_dwTimeout; 
	}

	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_RenameGuild(); 
	}
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as RenameGuildArg); 
	}
	
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as RenameGuildArg, roRes as RenameGuildRes); 
	}
	
	/// <summary>
	/// Casting roRes to RenameGuildRes gives null if the framework supplies another CData type, and
	/// the typed OnReply then receives that null.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as RenameGuildArg, roRes as RenameGuildRes); 
	}
}
