/*
 * Handles the reply to a guild construction data request: on a success code it feeds the returned
 * data to the core's guild processor, then refreshes the guild JiBai notice. The framework-facing
 * CData overloads downcast with as and forward to the typed handlers, so an argument of another
 * type arrives as null. Timeouts and incoming calls do nothing.
 */
using OBBENOR;
using GameCore;


public class RpcC2MReq_GetGuildConstructData : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 451;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildConstructDataArg roArg, GetGuildConstructDataRes roRes)
		{
			// Any result other than ECRC_SUCCESS returns without touching guild or notice state.
			if(roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
			{
				CCore cCore = (CCore)pNetworkCallBack;		
				cCore.GuildProcessor.ProcessConstructData(roRes.m_oData);
				// Comes after ProcessConstructData, so the notice refresh runs against the state
				// that call leaves behind.
				cCore.NoticeProcessor.UpdateGuildJiBaiNotice();
			}
		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildConstructDataArg roArg)
		{
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildConstructDataArg roArg, GetGuildConstructDataRes roRes)
		{
		}
		
		
		public RpcC2MReq_GetGuildConstructData()
			:
		base(PROTOCOL_TYPE,new GetGuildConstructDataArg(),new GetGuildConstructDataRes())
			{ 
			}
		
		
		
							public override string GetName()
								{
									return "RpcC2MReq_GetGuildConstructData";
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
														/// 1000 * 60 * 60 = 3,600,000. It is static and
														/// writable, and GetTimeOut reads it on each call, so
														/// a change applies to every instance of this class.
														/// </summary>
														public static uint sm_dwTimeout = 1000 * 60 * 60;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								return new RpcC2MReq_GetGuildConstructData();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildConstructDataArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildConstructDataArg, roRes as GetGuildConstructDataRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildConstructDataArg, roRes as GetGuildConstructDataRes);
							}
}
