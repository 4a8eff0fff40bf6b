/*
 * Wraps RPC protocol 386 for dismissing a guild. The CData overrides downcast with as and call the
 * typed overloads. On a successful reply GuildProcessor is told that the player has no guild, and
 * then a return message holding the result code is posted whatever the outcome. The timeout and
 * call handlers are empty, so a timeout neither clears the guild nor posts a message.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_DismissGuild : CRpc
{
    public RpcC2MReq_DismissGuild()
        : base(PROTOCOL_TYPE, new DismissGuildArg(), new DismissGuildRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2MReq_DismissGuild";
    }
    //PROTOCOL_TYPE 是协议 DismissGuild 的ID
    public const uint PROTOCOL_TYPE = 386;

    /// <summary>
    /// This value is static and writable, and GetTimeOut returns it for every instance.
    /// </summary>
    public static uint sm_dwTimeout = 3600000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DismissGuildArg roArg, DismissGuildRes roRes)
    {
        // This uses as rather than a direct cast, so a callback that is not a CCore gives null
        // here instead of an immediate cast exception.
        CCore core = pNetworkCallBack as CCore;

        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            // The guild is cleared only on ECRC_SUCCESS, so a failed dismissal keeps the current
            // guild state.
            core.GuildProcessor.SetNoGuild();
        }
        // The message is built after the state change and posted for both success and failure
        // results.
        core.guild.CDismissGuildReturnMessage message = new core.guild.CDismissGuildReturnMessage(roRes.m_eResult);
        core.MessageDispatcher.PostMessage(message);
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DismissGuildArg roArg)
    {
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DismissGuildArg roArg, DismissGuildRes roRes)
    {
    }


    /// <summary>
    /// Create returns a new instance with its own argument and result objects.
    /// </summary>
    public override CRpc Create()
    {
        RpcC2MReq_DismissGuild rpc = new RpcC2MReq_DismissGuild();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as DismissGuildArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as DismissGuildArg, roRes as DismissGuildRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as DismissGuildArg, roRes as DismissGuildRes);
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
