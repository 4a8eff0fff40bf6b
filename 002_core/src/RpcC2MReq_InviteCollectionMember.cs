/*
 * Declares the collection member invite request for the RPC framework: type code, name, profile
 * level 0, a 30,000 timeout and a cache flag of true. Reply and timeout handlers cast the callback
 * to CCore and return, so the response is not read in this class. The CData overloads downcast the
 * framework's generic arguments with as, so a mismatched type reaches the typed handlers as null.
 */
using OBBENOR;
using GameCore;





public class RpcC2MReq_InviteCollectionMember : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 684;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteCollectionMemberArg roArg, InviteCollectionMemberRes roRes)
		{
			// No result check or state change follows the cast.
			CCore cCore = (CCore)pNetworkCallBack;
		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteCollectionMemberArg roArg)
		{
			CCore cCore = (CCore)pNetworkCallBack;
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteCollectionMemberArg roArg, InviteCollectionMemberRes roRes)
		{
		}
		
		
		public RpcC2MReq_InviteCollectionMember()
			:
		base(PROTOCOL_TYPE,new InviteCollectionMemberArg(),new InviteCollectionMemberRes())
			{ 
			}
		
		
							/// <summary>
							/// Returns true for every instance, regardless of the invite's
							/// arguments.
							/// </summary>
							public override bool IsCanCache()
							{
								return true;
							}
							
							
				public override string GetName()
								{
									return "RpcC2MReq_InviteCollectionMember";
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
														/// 30 * 1000 = 30,000, read by GetTimeOut on each
														/// call.
														/// </summary>
														public static uint sm_dwTimeout = 30 * 1000;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								// Each call yields a separate instance with its own Arg and Res.
								return new RpcC2MReq_InviteCollectionMember();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as InviteCollectionMemberArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as InviteCollectionMemberArg, roRes as InviteCollectionMemberRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as InviteCollectionMemberArg, roRes as InviteCollectionMemberRes);
							}
}
