/*
 * Declares the guild construct request for the RPC framework: type code, name, profile level 0, a
 * 3,600,000 timeout and a cache flag of true. The reply and timeout handlers only cast the
 * callback to CCore, so construction results are not applied by this class. The CData overloads
 * downcast with as and forward to the typed handlers.
 */
using OBBENOR;
using GameCore;





public class RpcC2MReq_GuildConstruct : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 436;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GuildConstructArg roArg, GuildConstructRes roRes)
		{
			// Only the cast runs; the result code and response fields are ignored.
			CCore cCore = (CCore)pNetworkCallBack;
		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GuildConstructArg roArg)
		{
			CCore cCore = (CCore)pNetworkCallBack;
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GuildConstructArg roArg, GuildConstructRes roRes)
		{
		}
		
		
		public RpcC2MReq_GuildConstruct()
			:
		base(PROTOCOL_TYPE,new GuildConstructArg(),new GuildConstructRes())
			{ 
			}
		
		
							/// <summary>
							/// True for every instance, unlike the GetGuildConstructData request,
							/// which keeps the base answer.
							/// </summary>
							public override bool IsCanCache()
							{
								return true;
							}
							
							
				public override string GetName()
								{
									return "RpcC2MReq_GuildConstruct";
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
														/// 1000 * 60 * 60 = 3,600,000. This matches the guild
														/// data requests rather than the 30,000 of the group
														/// requests.
														/// </summary>
														public static uint sm_dwTimeout = 1000 * 60 * 60;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								return new RpcC2MReq_GuildConstruct();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GuildConstructArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GuildConstructArg, roRes as GuildConstructRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GuildConstructArg, roRes as GuildConstructRes);
							}
}
