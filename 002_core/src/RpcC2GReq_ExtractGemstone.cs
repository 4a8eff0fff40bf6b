/********************************************************************
purpose:  宝石摘除
*********************************************************************/
using OBBENOR;

using core;
using GameCore;
using core.unit.develop;

/// <summary>
/// RPC asking the server to remove a gemstone from a hero's acupoint. On success the local records
/// are unlinked on both sides.
/// </summary>
public class RpcC2GReq_ExtractGemstone : CRpc
{
    public const uint PROTOCOL_TYPE = 1297;

    /// <summary>
    /// Static and not const, so changing it affects every instance; GetTimeOut returns it.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    // \brief 创建一个本类型的实例
    public override CRpc Create()
    {
        return new RpcC2GReq_ExtractGemstone();
    }

    // \brief 成功回调
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        ExtractGemstoneArg roArg, ECliRetCodeRes roRes)
    {
        CCore oCore = (CCore)pNetworkCallBack;
        // Any other result code leaves the local gemstone and acupoint untouched.
        if (ECliRetCode.ECRC_SUCCESS == roRes.m_eResult)
        {
            // The acupoint is located by the hero ID and slot index from the request. The gemstone
            // is resolved from that acupoint before the acupoint's m_dwInlaidGuid is reset below.
            GemstoneData oGemstone = CAcupoint.GetInlaidGemstone(
                CAcupoint.GetAcupoint(roArg.m_dwHeroID, roArg.m_nIndex));
            if (null != oGemstone)
            {
                // Zero marks the gemstone as inlaid in no hero.
                oGemstone.m_dwInlaidHeroID = 0;
            }
            // The acupoint is looked up again rather than reused. Each side is updated only when
            // its own lookup is non-null.
            AcupointData oAcupoint = CAcupoint.GetAcupoint(roArg.m_dwHeroID, roArg.m_nIndex);
            if (null != oAcupoint)
            {
                oAcupoint.m_dwInlaidGuid = 0;
            }
        }

    }

    // \brief 超时回调
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        ExtractGemstoneArg roArg)
    {
        CCore oCore = (CCore)pNetworkCallBack;


    }

    // \brief 本地异常回调
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        ExtractGemstoneArg roArg, ECliRetCodeRes roRes)
    {

    }

    public RpcC2GReq_ExtractGemstone() : base(PROTOCOL_TYPE, new ExtractGemstoneArg(), new ECliRetCodeRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_ExtractGemstone";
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
    /// The base calls these CData overloads. Each one downcasts with as and forwards to the typed
    /// method, so an argument of another type arrives there as null.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ExtractGemstoneArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ExtractGemstoneArg, roRes as ECliRetCodeRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ExtractGemstoneArg, roRes as ECliRetCodeRes);
    }

}
