/*
 * Turns the reply to a guild-by-name lookup into a CGuildForApplyByNameReturnMessage posted on the
 * core's message dispatcher, so the result reaches listeners as a message rather than being stored
 * here. Success wraps the returned data, and any other result code wraps null. A timeout posts
 * nothing. The CData overloads downcast with as and forward to the typed handlers.
 */
using OBBENOR;
using GameCore;





public class RpcC2MReq_GetGuildForApplyDataByName : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 404;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildForApplyDataByNameArg roArg, GetGuildForApplyDataByNameRes roRes)
		{
		    // Cast with as, yet used below without a null test, so the callback must be a CCore.
		    CCore cCore = pNetworkCallBack as CCore;
		    
		    core.guild.CGuildForApplyByNameReturnMessage m = null;
		    
			if(roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
			{
				m = new core.guild.CGuildForApplyByNameReturnMessage(roRes.m_oData);
			    
				
			}
			else
			{
				// A failed lookup still yields a message, so receivers see null data as the
				// failure case.
				m = new core.guild.CGuildForApplyByNameReturnMessage(null);
			}

		    // Reached on both branches, so each reply posts exactly one message.
		    cCore.MessageDispatcher.PostMessage(m);

		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildForApplyDataByNameArg roArg)
		{
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildForApplyDataByNameArg roArg, GetGuildForApplyDataByNameRes roRes)
		{
		}
		
		
		public RpcC2MReq_GetGuildForApplyDataByName()
			:
		base(PROTOCOL_TYPE,new GetGuildForApplyDataByNameArg(),new GetGuildForApplyDataByNameRes())
			{ 
			}
		
		
		
							public override string GetName()
								{
									return "RpcC2MReq_GetGuildForApplyDataByName";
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
														/// 1000 * 60 * 60 = 3,600,000, returned by GetTimeOut
														/// on each call.
														/// </summary>
														public static uint sm_dwTimeout = 1000 * 60 * 60;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								return new RpcC2MReq_GetGuildForApplyDataByName();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildForApplyDataByNameArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildForApplyDataByNameArg, roRes as GetGuildForApplyDataByNameRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildForApplyDataByNameArg, roRes as GetGuildForApplyDataByNameRes);
							}
}
