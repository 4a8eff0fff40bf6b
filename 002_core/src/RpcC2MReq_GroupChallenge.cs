/*
 * Declares the group challenge request for the RPC framework: type code, name, profile level 0, a
 * 30,000 timeout and a true cache flag. The reply and timeout handlers cast the callback to CCore
 * and do nothing more, so the response is not read in this class. The CData overloads downcast
 * with as and forward to the typed handlers.
 */
using OBBENOR;
using GameCore;





public class RpcC2MReq_GroupChallenge : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 595;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupChallengeArg roArg, GroupChallengeRes roRes)
		{
			// The cast alone runs, so the only possible effect is an InvalidCastException for a
			// non-CCore callback.
			CCore cCore = (CCore)pNetworkCallBack;
		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupChallengeArg roArg)
		{
			CCore cCore = (CCore)pNetworkCallBack;
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupChallengeArg roArg, GroupChallengeRes roRes)
		{
		}
		
		
		public RpcC2MReq_GroupChallenge()
			:
		base(PROTOCOL_TYPE,new GroupChallengeArg(),new GroupChallengeRes())
			{ 
			}
		
		
							/// <summary>
							/// Returns true to the base class's cache query for every instance.
							/// </summary>
							public override bool IsCanCache()
							{
								return true;
							}
							
							
				public override string GetName()
								{
									return "RpcC2MReq_GroupChallenge";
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
														/// 30 * 1000 = 30,000.
														/// </summary>
														public static uint sm_dwTimeout = 30 * 1000;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								// Fresh instance with new Arg and Res objects from the
								// constructor.
								return new RpcC2MReq_GroupChallenge();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GroupChallengeArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GroupChallengeArg, roRes as GroupChallengeRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GroupChallengeArg, roRes as GroupChallengeRes);
							}
}
