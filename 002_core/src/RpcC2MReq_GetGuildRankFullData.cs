/*
 * Declares the full guild rank data request for the RPC framework with its type code, name,
 * profile level 3 and timeout. The reply and timeout handlers cast the callback to CCore and stop
 * there, so the reply's data is not consumed in this class. The CData overloads downcast with as
 * and call the typed handlers, which therefore receive null for a mismatched type.
 */
using OBBENOR;
using GameCore;





public class RpcC2MReq_GetGuildRankFullData : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 445;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildRankFullDataArg roArg, GetGuildRankFullDataRes roRes)
		{
			// Result code and data are ignored. The cast is the only effect, and it throws if the
			// callback is not a CCore.
			CCore cCore = (CCore)pNetworkCallBack;
		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildRankFullDataArg roArg)
		{
			CCore cCore = (CCore)pNetworkCallBack;
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildRankFullDataArg roArg, GetGuildRankFullDataRes roRes)
		{
		}
		
		
		public RpcC2MReq_GetGuildRankFullData()
			:
		base(PROTOCOL_TYPE,new GetGuildRankFullDataArg(),new GetGuildRankFullDataRes())
			{ 
			}
		
		
		
							public override string GetName()
								{
									return "RpcC2MReq_GetGuildRankFullData";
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
														/// 1000 * 60 * 60 = 3,600,000, read fresh by each
														/// GetTimeOut call.
														/// </summary>
														public static uint sm_dwTimeout = 1000 * 60 * 60;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								return new RpcC2MReq_GetGuildRankFullData();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildRankFullDataArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildRankFullDataArg, roRes as GetGuildRankFullDataRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GetGuildRankFullDataArg, roRes as GetGuildRankFullDataRes);
							}
}
