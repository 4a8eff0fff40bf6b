/*
 * Wraps RPC protocol 315 for creating a guild. The CData overrides downcast with as and forward to
 * the typed handlers. On a successful reply GuildProcessor refreshes the player's own guild, and a
 * return message holding only the result code is posted in every case. The timeout and call
 * handlers are empty, so a timed-out request posts no message at all.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_CreateGuild : CRpc
{
    public RpcC2MReq_CreateGuild()
        : base(PROTOCOL_TYPE, new CreateGuildArg(), new CreateGuildRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2MReq_CreateGuild";
    }
    //PROTOCOL_TYPE 是协议 CreateGuild 的ID
    public const uint PROTOCOL_TYPE = 315;

    /// <summary>
    /// This field is static and writable, and GetTimeOut returns it for every instance.
    /// </summary>
    public static uint sm_dwTimeout = 3600000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGuildArg roArg, CreateGuildRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;

        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            // This call happens before the message is posted, and only when the result is
            // ECRC_SUCCESS.
            core.GuildProcessor.UpdateMyGuild();
        }

        // The message carries only the result code, so listeners get no guild details from it.
        core.guild.CCreateGuildReturnMessage message = new core.guild.CCreateGuildReturnMessage(roRes.m_eResult);
        core.MessageDispatcher.PostMessage(message);
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGuildArg roArg)
    {
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGuildArg roArg, CreateGuildRes roRes)
    {
    }


    /// <summary>
    /// Create returns a new instance with its own argument and result objects.
    /// </summary>
    public override CRpc Create()
    {
        RpcC2MReq_CreateGuild rpc = new RpcC2MReq_CreateGuild();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as CreateGuildArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as CreateGuildArg, roRes as CreateGuildRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as CreateGuildArg, roRes as CreateGuildRes);
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
}
