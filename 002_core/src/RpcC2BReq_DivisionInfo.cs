/*
 * Handles the reply to a division information request by scanning the returned match results and
 * setting the static EliteProcessor.HasMatchPlaying flag. The flag becomes true as soon as any
 * result has m_bIsPlaying set. It becomes false when no result does, which includes an empty
 * result list. The CData overrides downcast the argument and result with as and forward them to
 * the typed handlers.
 */
using OBBENOR;

using GameCore;

public class RpcC2BReq_DivisionInfo : CRpc
{

	public const uint PROTOCOL_TYPE = 1306;

	new public static uint sm_dwTimeout = 10000;

        
	/// <summary>
	/// Stops at the first playing match: with three results where only the second is playing, the
	/// loop returns at index 1 and the flag is true. Because the flag is rewritten on every reply,
	/// an earlier true is cleared once a reply shows no playing match.
	/// </summary>
	public void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DivisionInfoArg roArg, DivisionInfoRes roRes )
	{
        CCore pCore = (CCore)pNetworkCallBack;
        for (int i = 0; i < roRes.m_oinfo.m_oMatchResults.Count; ++i)
        {
            if (roRes.m_oinfo.m_oMatchResults[i].m_bIsPlaying)
            {
                EliteProcessor.HasMatchPlaying = true;
                return;
            }
        }
        EliteProcessor.HasMatchPlaying = false;
	}

	public void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DivisionInfoArg roArg )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DivisionInfoArg roArg, DivisionInfoRes roRes )
	{
	}


    public RpcC2BReq_DivisionInfo()
          : base(1306, new DivisionInfoArg(), new DivisionInfoRes())
    {
    }

	public override string GetName()
	{
		return "RpcC2BReq_DivisionInfo";
	}

    public override ushort GetProfileLevel()
	{
		// Returns 3, while every other call in this group returns 0; the base class decides what
		// the level means.
		return 3;
	}

	public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2BReq_DivisionInfo();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as DivisionInfoArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as DivisionInfoArg, roRes as DivisionInfoRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as DivisionInfoArg, roRes as DivisionInfoRes);
	}


}
