/*
 * Wraps RPC protocol 387, which carries a guild settings change. The framework calls the CData
 * overrides, which downcast with as and forward to the typed overloads. When the reply succeeds,
 * the icon, access type, minimum member level and ad text from the request argument, not from the
 * response, are applied through GuildProcessor. A return message is then posted whatever the
 * result, and the timeout and call handlers do nothing.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_ChangeGuildSetting : CRpc
{
    /// <summary>
    /// The base receives the protocol id together with new argument and result objects that belong
    /// to this instance.
    /// </summary>
    public RpcC2MReq_ChangeGuildSetting()
        : base(PROTOCOL_TYPE, new ChangeGuildSettingArg(), new ChangeGuildSettingRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2MReq_ChangeGuildSetting";
    }
    //PROTOCOL_TYPE 是协议 ChangeGuildSetting 的ID
    public const uint PROTOCOL_TYPE = 387;

    /// <summary>
    /// This field is static and writable, so changing it changes what GetTimeOut returns for every
    /// instance of this RPC.
    /// </summary>
    public static uint sm_dwTimeout = 3600000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildSettingArg roArg, ChangeGuildSettingRes roRes)
    {
        CCore core = pNetworkCallBack as CCore;

        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            // This step runs only on ECRC_SUCCESS, so a failed change leaves the local guild
            // settings as they were.
            core.GuildProcessor.OnSettingChange(roArg.m_dwIconID, roArg.m_eAccessType, roArg.m_dwMinMemberLevel, roArg.m_strAd);
        }

        // The message repeats the requested values alongside the result code, so listeners see
        // what was asked for even when the result is a failure.
        core.guild.CChangeGuildSettingReturnMessage message = new core.guild.CChangeGuildSettingReturnMessage(roRes.m_eResult, roArg.m_dwIconID, roArg.m_eAccessType, roArg.m_dwMinMemberLevel, roArg.m_strAd);
        core.MessageDispatcher.PostMessage(message);
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildSettingArg roArg)
    {
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildSettingArg roArg, ChangeGuildSettingRes roRes)
    {
    }


    public override CRpc Create()
    {
        RpcC2MReq_ChangeGuildSetting rpc = new RpcC2MReq_ChangeGuildSetting();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildSettingArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildSettingArg, roRes as ChangeGuildSettingRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildSettingArg, roRes as ChangeGuildSettingRes);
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
