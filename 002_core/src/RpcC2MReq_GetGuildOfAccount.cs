/*
 * Declares the account-guild lookup request for the RPC framework: type code, name, profile level,
 * timeout and a cache flag. Its reply and timeout handlers only cast the callback to CCore and
 * keep no result, so completing this call changes no client state here. The CData overloads
 * downcast with as and forward to the typed handlers.
 */
using OBBENOR;
using GameCore;





public class RpcC2MReq_GetGuildOfAccount : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 467;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildOfAccountArg roArg, GetGuildOfAccountRes roRes)
		{
			// Only the cast runs. roRes is never read, but a callback that is not a CCore still
			// throws.
			CCore cCore = (CCore)pNetworkCallBack;
		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildOfAccountArg roArg)
		{
			CCore cCore = (CCore)pNetworkCallBack;
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildOfAccountArg roArg, GetGuildOfAccountRes roRes)
		{
		}
		
		
		public RpcC2MReq_GetGuildOfAccount()
			:
		base(PROTOCOL_TYPE,new GetGuildOfAccountArg(),new GetGuildOfAccountRes())
			{ 
			}
		
		
							/// <summary>
							/// Returns true to the base class's cache query, a value fixed for
							/// every instance.
							/// </summary>
							public override bool IsCanCache()
							{
								return true;
							}
							
							
				public override string GetName()
								{
									return "RpcC2MReq_GetGuildOfAccount";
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
														/// 1000 * 60 * 60 = 3,600,000.
														/// </summary>
														public static uint sm_dwTimeout = 1000 * 60 * 60;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								// Fresh instance per call, built through the constructor with new
								// Arg and Res objects.
								return new RpcC2MReq_GetGuildOfAccount();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildOfAccountArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildOfAccountArg, roRes as GetGuildOfAccountRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildOfAccountArg, roRes as GetGuildOfAccountRes);
							}
}
