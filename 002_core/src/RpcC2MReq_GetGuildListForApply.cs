/*
 * Handles the reply to a request for guilds open for application. On a success code it takes the
 * guild list and the IDs of guilds already applied to, both from the reply, and hands them to the
 * guild processor's LoadGuildForApplyList in one call. Failed replies and timeouts change nothing
 * and post no message. The CData overloads downcast with as and forward to the typed handlers.
 */
using OBBENOR;
using GameCore;





public class RpcC2MReq_GetGuildListForApply : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 378;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildListForApplyArg roArg, GetGuildListForApplyRes roRes)
		{
			if(roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
			{
				// Cast only on success; a callback that is not a CCore throws InvalidCastException
				// here.
				CCore cCore = (CCore)pNetworkCallBack;
				cCore.GuildProcessor.LoadGuildForApplyList(roRes.m_oGuilds, roRes.m_oAppliedGuildID);
			}
		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildListForApplyArg roArg)
		{
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildListForApplyArg roArg, GetGuildListForApplyRes roRes)
		{
		}
		
		
		public RpcC2MReq_GetGuildListForApply()
			:
		base(PROTOCOL_TYPE,new GetGuildListForApplyArg(),new GetGuildListForApplyRes())
			{ 
			}
		
		
		
							public override string GetName()
								{
									return "RpcC2MReq_GetGuildListForApply";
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
														/// 1000 * 60 * 60 = 3,600,000; GetTimeOut reads this
														/// static on each call.
														/// </summary>
														public static uint sm_dwTimeout = 1000 * 60 * 60;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								// New instance with fresh Arg and Res objects from the
								// constructor.
								return new RpcC2MReq_GetGuildListForApply();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildListForApplyArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildListForApplyArg, roRes as GetGuildListForApplyRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildListForApplyArg, roRes as GetGuildListForApplyRes);
							}
}
