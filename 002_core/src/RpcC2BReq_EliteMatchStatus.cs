/*
 * Handles the reply to an elite match status request for one division. When the reply is for the
 * division that EliteProcessor currently tracks, and its current game round differs from the round
 * stored in the account's elite match hero list, the stored hero info is cleared. The CData
 * overrides downcast with as and forward to the typed handlers.
 */
using OBBENOR;

using GameCore;

public class RpcC2BReq_EliteMatchStatus : CRpc
{

	public const uint PROTOCOL_TYPE = 1310;

	new public static uint sm_dwTimeout = 10000;

        
	/// <summary>
	/// Both conditions must hold. For example, with a matching division, a stored round of 2 and a
	/// reply round of 3, the hero info is cleared. A reply for another division leaves it unchanged
	/// even if the rounds differ. Only the hero info collection is cleared; the stored
	/// m_btGameRound is not changed here.
	/// </summary>
	public void OnReply( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EliteMatchStatusArg roArg, EliteMatchStatusRes roRes )
	{
        CCore pCore = (CCore)pNetworkCallBack;
        if (roArg.m_wDivision == EliteProcessor.DivisionID
            && roRes.m_btCurrentGameRound != pCore.Account.AccountInfo.m_oAccountMainData.m_oEliteMatchHeroList.m_btGameRound)
        {
            pCore.Account.AccountInfo.m_oAccountMainData.m_oEliteMatchHeroList.m_oHeroInfo.Clear();
        }
	}

	public void OnTimeOut( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EliteMatchStatusArg roArg )
	{
        CCore pCore = (CCore)pNetworkCallBack;
	}

	public void OnCall( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EliteMatchStatusArg roArg, EliteMatchStatusRes roRes )
	{
	}


    public RpcC2BReq_EliteMatchStatus()
          : base(1310, new EliteMatchStatusArg(), new EliteMatchStatusRes())
    {
    }

	public override string GetName()
	{
		return "RpcC2BReq_EliteMatchStatus";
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
        return new RpcC2BReq_EliteMatchStatus();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as EliteMatchStatusArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as EliteMatchStatusArg, roRes as EliteMatchStatusRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as EliteMatchStatusArg, roRes as EliteMatchStatusRes);
	}


}
