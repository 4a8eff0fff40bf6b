/*
 * RPC for decomposing a weapon by ID. On a zero m_eResult, OnReply resets the local weapon to
 * level 1, star count 1 and godcast level 1. It then sets the break-through star from the table
 * entry that follows star 0. The typed handlers are reached through untyped overrides that
 * downcast CData with 'as', and a timeout changes nothing.
 */
using OBBENOR;

using GameCore;

public class RpcC2GReq_WeaponDecompose : CRpc
{
    public const uint PROTOCOL_TYPE = 1120;

    public void OnReply(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID
        , WeaponIDArg roArg
        , WeaponResultRes roRes)
    {
        CCore gameCore = (CCore)pNetworkCallBack;
        if (roRes.m_eResult==0)
        {
            WeaponInfo info = core.item.WeaponMgr.GetWeaponInfo(roArg.m_dwWeaponID);

            // Weapons missing from WeaponMgr are skipped, since there is no local record to reset.
            if (info != null)
            {
                info.m_wLevel = 1;
                info.m_wStarCount = 1;
                info.m_oGodcastInfo.m_dwLevel = 1;

                // Passing 0 instead of the current break-through star restarts it at the first
                // table step, in line with the reset fields above. This lookup goes through the
                // CSingletonCore instance, not the callback.
                StarCompoundTable.StarCompoundCfg cfg = CSingletonCore.Instance().Core.WeaponBreakThroughTable.GetNextCompound(info.m_dwID , 0);
                if (cfg != null)
                {
                    // If no entry follows star 0, cfg is null and the previous break-through star
                    // is kept.
                    info.m_wBreakThroughStar = cfg.star;
                }
            }
        }
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID
        , WeaponIDArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }

    public void OnCall(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID
        , WeaponIDArg roArg
        , WeaponResultRes roRes)
    {
    }

    public static uint sm_dwTimeout = 5000;

    /// <summary>
    /// The constructor of class
    /// </summary>
    public RpcC2GReq_WeaponDecompose()
        : base(1120, new WeaponIDArg(), new WeaponResultRes())
    {
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public string GetName()
    {
        return "RpcC2GReq_WeaponDecompose";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_WeaponDecompose();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as WeaponIDArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID
        , CData roArg
        , CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as WeaponIDArg, roRes as WeaponResultRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID
        , CData roArg
        , CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as WeaponIDArg, roRes as WeaponResultRes);
    }

};
