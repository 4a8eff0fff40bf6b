/*
 * Declares the group setting request for the RPC framework: type code, name, profile level 0, a
 * 30,000 timeout and a cache flag of true. Neither the reply nor the timeout handler reads its
 * arguments; each only casts the callback to CCore. The CData overloads downcast with as and
 * forward to the typed handlers.
 */
using OBBENOR;
using GameCore;





public class RpcC2MReq_GroupSetting : OBBENOR.CRpc	 
{
	public const uint PROTOCOL_TYPE = 596;
		
		public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupSettingArg roArg, GroupSettingRes roRes)
		{
			// roRes goes unread, so no reply data is applied by this class.
			CCore cCore = (CCore)pNetworkCallBack;
		}
		public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupSettingArg roArg)
		{
			CCore cCore = (CCore)pNetworkCallBack;
		}
		
		public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupSettingArg roArg, GroupSettingRes roRes)
		{
		}
		
		
		public RpcC2MReq_GroupSetting()
			:
		base(PROTOCOL_TYPE,new GroupSettingArg(),new GroupSettingRes())
			{ 
			}
		
		
							/// <summary>
							/// Fixed at true, independent of the request's arguments.
							/// </summary>
							public override bool IsCanCache()
							{
								return true;
							}
							
							
				public override string GetName()
								{
									return "RpcC2MReq_GroupSetting";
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
														/// 30 * 1000 = 30,000, a writable static read by
														/// GetTimeOut.
														/// </summary>
														public static uint sm_dwTimeout = 30 * 1000;
													
							
							
							
							public override OBBENOR.CRpc Create()
							{
								// Returns a new object each time, built with its own Arg and Res.
								return new RpcC2MReq_GroupSetting();
							}
	
							public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
							{
								this.OnTimeOut(pNetworkCallBack,dwTcpLinkID, roArg as GroupSettingArg);
							}
							
							public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnCall(pNetworkCallBack,dwTcpLinkID, roArg as GroupSettingArg, roRes as GroupSettingRes);
							}
							
							public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
							{
								this.OnReply(pNetworkCallBack,dwTcpLinkID, roArg as GroupSettingArg, roRes as GroupSettingRes);
							}
}
