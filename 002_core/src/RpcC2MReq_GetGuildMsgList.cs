/*
 * Handles the reply to a guild message list request by passing the reply's message list to the
 * guild processor's LoadGuildMsgList when the result code is ECRC_SUCCESS. Other results and
 * timeouts leave the processor untouched. The CData overloads convert the framework's generic
 * arguments with as and call the typed versions.
 */
using OBBENOR;
using GameCore;





public class RpcC2MReq_GetGuildMsgList : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 392;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildMsgListArg roArg, GetGuildMsgListRes roRes)
		{
			// Failure codes are dropped silently, and no message is posted for them.
			if(roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
			{
				CCore cCore = (CCore)pNetworkCallBack;
				// m_oMsgList is passed without checks here, so any handling of an empty or null
				// list rests with LoadGuildMsgList.
				cCore.GuildProcessor.LoadGuildMsgList(roRes.m_oMsgList);
			}
		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildMsgListArg roArg)
		{
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildMsgListArg roArg, GetGuildMsgListRes roRes)
		{
		}
		
		
		public RpcC2MReq_GetGuildMsgList()
			:
		base(PROTOCOL_TYPE,new GetGuildMsgListArg(),new GetGuildMsgListRes())
			{ 
			}
		
		
		
							public override string GetName()
								{
									return "RpcC2MReq_GetGuildMsgList";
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
														/// 1000 * 60 * 60 = 3,600,000. It is public and
														/// writable, so changing it alters GetTimeOut for
														/// every instance.
														/// </summary>
														public static uint sm_dwTimeout = 1000 * 60 * 60;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								return new RpcC2MReq_GetGuildMsgList();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildMsgListArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildMsgListArg, roRes as GetGuildMsgListRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildMsgListArg, roRes as GetGuildMsgListRes);
							}
}
