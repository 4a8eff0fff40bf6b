/*
 * Handles the reply to the GetMyGroup request by passing the whole response object to the core's
 * GuardProcessor.UpdateMyGroupInfo. No result code is checked here, so success and failure replies
 * both reach the processor. Timeouts only cast the callback. The CData overloads downcast with as
 * and forward to the typed handlers.
 */
using OBBENOR;
using GameCore;





public class RpcC2MReq_GetMyGroup : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 579;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGroupArg roArg, GetMyGroupRes roRes)
		{
			CCore cCore = (CCore)pNetworkCallBack;
			// The entire roRes is forwarded unfiltered, so any handling of failure results rests
			// with UpdateMyGroupInfo.
			cCore.GuardProcessor.UpdateMyGroupInfo(roRes);
		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGroupArg roArg)
		{
			CCore cCore = (CCore)pNetworkCallBack;
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGroupArg roArg, GetMyGroupRes roRes)
		{
		}
		
		
		public RpcC2MReq_GetMyGroup()
			:
		base(PROTOCOL_TYPE,new GetMyGroupArg(),new GetMyGroupRes())
			{ 
			}
		
		
		
							public override string GetName()
								{
									return "RpcC2MReq_GetMyGroup";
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
														/// 30 * 1000 = 30,000. It is static, so GetTimeOut
														/// gives the same value for every instance.
														/// </summary>
														public static uint sm_dwTimeout = 30 * 1000;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								// Each call builds a separate instance with its own Arg and Res
								// objects.
								return new RpcC2MReq_GetMyGroup();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GetMyGroupArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GetMyGroupArg, roRes as GetMyGroupRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GetMyGroupArg, roRes as GetMyGroupRes);
							}
}
