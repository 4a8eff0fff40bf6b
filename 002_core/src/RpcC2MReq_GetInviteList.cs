/*
 * Declares the invite list request for the RPC framework: type code, name, profile level 3 and a
 * timeout of 30,000, well below the 3,600,000 of the guild data requests. Reply and timeout
 * handlers only cast the callback to CCore, so no invite data is stored by this class. The CData
 * overloads downcast with as and forward to the typed handlers.
 */
using OBBENOR;
using GameCore;





public class RpcC2MReq_GetInviteList : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 578;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetInviteListArg roArg, GetInviteListRes roRes)
		{
			CCore cCore = (CCore)pNetworkCallBack;
		}
		/// <summary>
		/// A timeout is handled like a reply: the cast runs and nothing else happens.
		/// </summary>
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetInviteListArg roArg)
		{
			CCore cCore = (CCore)pNetworkCallBack;
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetInviteListArg roArg, GetInviteListRes roRes)
		{
		}
		
		
		public RpcC2MReq_GetInviteList()
			:
		base(PROTOCOL_TYPE,new GetInviteListArg(),new GetInviteListRes())
			{ 
			}
		
		
		
							public override string GetName()
								{
									return "RpcC2MReq_GetInviteList";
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
														/// 30 * 1000 = 30,000, returned by GetTimeOut on each
														/// call.
														/// </summary>
														public static uint sm_dwTimeout = 30 * 1000;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								return new RpcC2MReq_GetInviteList();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GetInviteListArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GetInviteListArg, roRes as GetInviteListRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GetInviteListArg, roRes as GetInviteListRes);
							}
}
