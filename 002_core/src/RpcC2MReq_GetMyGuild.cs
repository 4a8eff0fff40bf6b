/*
 * Handles the reply to the GetMyGuild request. A success code loads the returned guild data
 * through the guild processor's LoadMyGuild. Any other code posts a CMyGuildUpdatedMessage with
 * null data on the core's message dispatcher, so listeners still hear of the failed load. Timeouts
 * do nothing. The CData overloads downcast with as and forward to the typed handlers.
 */
using OBBENOR;
using GameCore;
using core.guild;




public class RpcC2MReq_GetMyGuild : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 383;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGuildArg roArg, GetMyGuildRes roRes)
		{
		    if(roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
		    {
		        CCore cCore = (CCore)pNetworkCallBack;
		        // Only this branch touches the processor, and no message is posted from this class
		        // on success.
		        cCore.GuildProcessor.LoadMyGuild(roRes.m_oData);
		    }
		    else
		    {
			    // A null payload marks the failure case for receivers of this message.
			    CMyGuildUpdatedMessage m = new CMyGuildUpdatedMessage(null);

                CCore cCore = (CCore)pNetworkCallBack;
			    // Delivered through the dispatcher rather than by calling any receiver directly.
			    cCore.MessageDispatcher.PostMessage(m);
		    }
		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGuildArg roArg)
		{
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGuildArg roArg, GetMyGuildRes roRes)
		{
		}
		
		
		public RpcC2MReq_GetMyGuild()
			:
		base(PROTOCOL_TYPE,new GetMyGuildArg(),new GetMyGuildRes())
			{ 
			}
		
		
		
							public override string GetName()
								{
									return "RpcC2MReq_GetMyGuild";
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
														/// 1000 * 60 * 60 = 3,600,000.
														/// </summary>
														public static uint sm_dwTimeout = 1000 * 60 * 60;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								return new RpcC2MReq_GetMyGuild();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GetMyGuildArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GetMyGuildArg, roRes as GetMyGuildRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GetMyGuildArg, roRes as GetMyGuildRes);
							}
}
