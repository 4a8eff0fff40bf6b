/*
 * Client side of the RPC numbered 1287 that unlocks the next acupoint of a hero.
 * CAcupoint.UnlockRpc is cleared on reply and on timeout alike. On success a new AcupointData at
 * level 1 is appended to the hero's list, with its index equal to the list length before the
 * append. Index then matches list position wherever existing entries already did, and
 * LevelUpAcupoint relies on this when it indexes the list by m_nIndex.
 */
using System;
using OBBENOR;

public class RpcC2GReq_UnlockAcupoint : OBBENOR.CRpc
{
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, UnlockAcupointArg roArg, ECliRetCodeRes roRes)
	{
		GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        // Cleared before the result check, so a failure reply also resets it.
        global::core.unit.develop.CAcupoint.UnlockRpc = false;
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            HeroInfo heroInfo = core.Account.GetRawSingleHero(roArg.m_dwHeroID);
            if (heroInfo != null)
            {
                // Only index and level are set; the other AcupointData fields keep whatever the
                // constructor gives them.
                AcupointData data = new AcupointData();
                // Example: with three acupoints at positions 0 to 2, the new one gets index 3.
                data.m_nIndex = heroInfo.m_oAcupointInfo.Count;
                data.m_wLevel = 1;
                heroInfo.m_oAcupointInfo.Add(data);
            }
        }
	}

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, UnlockAcupointArg roArg)
    {
        global::core.unit.develop.CAcupoint.UnlockRpc = false;
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, UnlockAcupointArg roArg, ECliRetCodeRes roRes)
    {

    }

    public static uint sm_dwTimeout = 30000;

    public const uint PROTOCOL_TYPE = 1287;

    public RpcC2GReq_UnlockAcupoint() :
        base(1287, new UnlockAcupointArg(), new ECliRetCodeRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_UnlockAcupoint";
    }

    public override UInt16 GetProfileLevel()
    {
        return 0;
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_UnlockAcupoint();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as UnlockAcupointArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as UnlockAcupointArg, roRes as ECliRetCodeRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as UnlockAcupointArg, roRes as ECliRetCodeRes);
    }

}
