/*
 * Client side of the RPC numbered 1289 that resets all of a hero's acupoints. Both reply and
 * timeout clear CAcupoint.RecycleRpc. On success every acupoint drops back to level 1, and any
 * inlaid gemstone is detached on both sides: the gem's hero link and the acupoint's inlaid guid
 * are zeroed. The list keeps its length, so unlocked acupoints stay unlocked.
 */
using System;
using OBBENOR;

public class RpcC2GReq_RecycleAcupoint : OBBENOR.CRpc
{
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RecycleAcupointArg roArg, ECliRetCodeRes roRes)
	{
		GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        // Cleared before the result check, so failure replies reset it as well.
        global::core.unit.develop.CAcupoint.RecycleRpc = false;
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            HeroInfo heroInfo = core.Account.GetRawSingleHero(roArg.m_dwHeroID);
            if (heroInfo != null)
            {
                for (int i = 0; i < heroInfo.m_oAcupointInfo.Count; i++)
                {
                    // Example: levels 3, 5 and 2 all become 1.
                    heroInfo.m_oAcupointInfo[i].m_wLevel = 1;
                    // A guid of 0 marks an empty slot, so those entries skip the gemstone lookup.
                    if (heroInfo.m_oAcupointInfo[i].m_dwInlaidGuid != 0)
                    {
                        // The gem side is cleared before the guid is zeroed on the next line,
                        // because the guid is the only key for finding the gem.
                        global::core.item.Gemstone.GetGemstone(heroInfo.m_oAcupointInfo[i].m_dwInlaidGuid).m_dwInlaidHeroID = 0;
                        heroInfo.m_oAcupointInfo[i].m_dwInlaidGuid = 0;
                    }
                }
            }
        }
	}

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RecycleAcupointArg roArg)
    {
        global::core.unit.develop.CAcupoint.RecycleRpc = false;
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RecycleAcupointArg roArg, ECliRetCodeRes roRes)
    {

    }

    public static uint sm_dwTimeout = 30000;

    public const uint PROTOCOL_TYPE = 1289;

    public RpcC2GReq_RecycleAcupoint() :
        base(1289, new RecycleAcupointArg(), new ECliRetCodeRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_RecycleAcupoint";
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
        return new RpcC2GReq_RecycleAcupoint();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as RecycleAcupointArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as RecycleAcupointArg, roRes as ECliRetCodeRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as RecycleAcupointArg, roRes as ECliRetCodeRes);
    }

}
