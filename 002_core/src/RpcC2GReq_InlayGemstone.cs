/********************************************************************
purpose:  宝石镶嵌
*********************************************************************/
using OBBENOR;

using core;
using GameCore;
using core.unit.develop;

/// <summary>
/// RPC asking the server to inlay a gemstone into a hero. On success the gemstone and the matching
/// acupoint are linked locally.
/// </summary>
public class RpcC2GReq_InlayGemstone : CRpc
{
    public const uint PROTOCOL_TYPE = 1296;

    public static uint sm_dwTimeout = 30000;

    // \brief 创建一个本类型的实例
    public override CRpc Create()
    {
        return new RpcC2GReq_InlayGemstone();
    }

    // \brief 成功回调
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        InlayGemstoneArg roArg, ECliRetCodeRes roRes)
    {
        CCore oCore = (CCore)pNetworkCallBack;
        // Non-success results change nothing.
        if (ECliRetCode.ECRC_SUCCESS == roRes.m_eResult)
        {
            // The gemstone must be found first, because the acupoint slot is derived from its item
            // ID below. A missing gemstone returns before any acupoint is touched.
            GemstoneData oData = core.item.Gemstone.GetGemstone(roArg.m_dwGUID);
            if (null != oData)
            {
                oData.m_dwInlaidHeroID = roArg.m_dwHeroID;
            }
            else
            {
                return;
            }

            // The slot index comes from Gemstone.GetIndex on the gemstone's item ID, not from the
            // request; the request's hero ID picks the hero.
            AcupointData oAcupoint = CAcupoint.GetAcupoint(roArg.m_dwHeroID, core.item.Gemstone.GetIndex(oData.m_dwItemID));
            if (null != oAcupoint)
            {
                // Links the acupoint back to the gemstone by GUID, the counterpart of the hero ID
                // set above. The extract RPC resets both to 0.
                oAcupoint.m_dwInlaidGuid = roArg.m_dwGUID;
            }
        }
    }

    // \brief 超时回调
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        InlayGemstoneArg roArg)
    {
        CCore oCore = (CCore)pNetworkCallBack;


    }

    // \brief 本地异常回调
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        InlayGemstoneArg roArg, ECliRetCodeRes roRes)
    {

    }

    public RpcC2GReq_InlayGemstone() : base(PROTOCOL_TYPE, new InlayGemstoneArg(), new ECliRetCodeRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_InlayGemstone";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as InlayGemstoneArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as InlayGemstoneArg, roRes as ECliRetCodeRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // Downcasts the generic arguments with as and forwards them to the typed success handler.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as InlayGemstoneArg, roRes as ECliRetCodeRes);
    }

}
