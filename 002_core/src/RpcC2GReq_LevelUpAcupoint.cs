/*
 * Client side of the RPC numbered 1288 that raises one acupoint of a hero by one level.
 * CAcupoint.LevelUpRpc is cleared on both reply and timeout, so the flag is false once the call
 * ends either way. A successful reply increments the level of the acupoint at the requested index
 * locally instead of reading a level from the result, which carries only a result code.
 */
using System;
using OBBENOR;

public class RpcC2GReq_LevelUpAcupoint : OBBENOR.CRpc
{
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LevelUpAcupointArg roArg, ECliRetCodeRes roRes)
	{
		GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        // Cleared before the result check, so a failed reply also resets it.
        global::core.unit.develop.CAcupoint.LevelUpRpc = false;
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            HeroInfo heroInfo = core.Account.GetRawSingleHero(roArg.m_dwHeroID);
            if (heroInfo != null)
            {
                // Example: level 3 at index 2 becomes 4; m_nIndex is used directly as the list
                // position.
                heroInfo.m_oAcupointInfo[roArg.m_nIndex].m_wLevel++;
            }
        }
	}

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LevelUpAcupointArg roArg)
    {
        global::core.unit.develop.CAcupoint.LevelUpRpc = false;
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LevelUpAcupointArg roArg, ECliRetCodeRes roRes)
    {

    }

    /// <summary>
    /// This is 30000, six times the 5000 used by the kungfu and skill calls.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public const uint PROTOCOL_TYPE = 1288;

    public RpcC2GReq_LevelUpAcupoint() :
        base(1288, new LevelUpAcupointArg(), new ECliRetCodeRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_LevelUpAcupoint";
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
        return new RpcC2GReq_LevelUpAcupoint();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as LevelUpAcupointArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as LevelUpAcupointArg, roRes as ECliRetCodeRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as LevelUpAcupointArg, roRes as ECliRetCodeRes);
    }

}
