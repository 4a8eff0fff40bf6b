/*
 * Client-to-server RPC for opening a box in a chapter at a given difficulty. The base class gets
 * fresh argument and result objects, and GetTimeOut supplies the static timeout. The CData
 * overrides at the bottom cast to the typed argument classes and forward to the typed handlers.
 * Only the reply does work: it passes the chapter, difficulty and index from the original
 * argument, plus the result, to the campaign processor.
 */
using OBBENOR;
using GameCore;

#region RpcC2GReq_OpenStarBaoBox
public class RpcC2GReq_OpenStarBaoBox : CRpc
{
	
	public	const	uint	PROTOCOL_TYPE = 416;
	
	/// <summary>
	/// The field is static and writable, so changing it changes the timeout for every instance.
	/// </summary>
	public static uint sm_dwTimeout = 10000;
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OpenStarBaoBoxArg roArg, OpenStarBaoBoxRes roRes)
    {
        CCore ccore = (CCore)pNetworkCallBack;
        CampaignProcessor mgr = ccore.GetCampaign();

        // The argument values come from the sent request, so the processor can tell which box the
        // result belongs to.
        mgr.OnOpenStarBaoBox(roArg.m_wChapterID, roArg.m_wDifficult, roArg.m_dwIndex, roRes);
	}
	
	/// <summary>
	/// A timeout does nothing; the campaign processor is not told.
	/// </summary>
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OpenStarBaoBoxArg roArg)
	{
	}
	
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OpenStarBaoBoxArg roArg, OpenStarBaoBoxRes roRes)
	{
	}
	
	public	RpcC2GReq_OpenStarBaoBox() : base(PROTOCOL_TYPE, new OpenStarBaoBoxArg(), new OpenStarBaoBoxRes())
	{
	}
	
	public override string GetName()
	{
		return "RpcC2GReq_OpenStarBaoBox";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	
	public override CRpc Create()
	{
		return new RpcC2GReq_OpenStarBaoBox();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// An as cast yields null on a type mismatch, and the typed handler then receives that
		// null.
		this.OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as OpenStarBaoBoxArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		this.OnCall(pNetworkCallBack, dwTcpLinkID, roArg as OpenStarBaoBoxArg, roRes as OpenStarBaoBoxRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		this.OnReply(pNetworkCallBack, dwTcpLinkID, roArg as OpenStarBaoBoxArg, roRes as OpenStarBaoBoxRes);
	}
}
#endregion
