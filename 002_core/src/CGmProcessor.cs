/// <summary>
/// Builds and fronts one command manager. Init prepares that manager, then registers a new instance
/// of each command class in a fixed sequence, and stops at the first registration the manager
/// rejects. Execute passes a message and an opaque user-data object straight to the same manager.
/// It hands back the manager's result and reply text unchanged. The manager is created along with
/// the processor and shared by Init, Execute and the GmMgr property, so anything done through the
/// property changes what Execute dispatches to. Call Init before Execute, because this class adds
/// its commands to the manager nowhere else.
/// </summary>
public class CGmProcessor
{
    /// <summary>
    //////////////////////////
    /// member functions
    //////////////////////////
    /// </summary>
    public bool Init()
    {
        // The manager's own Init runs before the first Register, and its outcome is not checked. A
        // false result from this method therefore always means a Register call returned false.
        m_pGmMgr.Init();

        // Each Register call gets a fresh instance. On the first false return the method exits at
        // once. Commands later in the list are then never registered, and nothing here undoes the
        // ones already added. The list runs in ordinal order of class names, with uppercase
        // letters before lowercase. For example, GM_CYaBiao comes before GM_CancelSingleQueue
        // because 'Y' sorts below 'a'. Keep that order when inserting a new command.
        if (!m_pGmMgr.Register(new GM_AcceptApplyTeam()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AcceptEnterScene()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AccountRename()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AckApplyForGuild()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AckFriend()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AddBlackAccount()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AddEliteMatchPlayer()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AddFriend()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AllNpcFollow()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AnswerTeamInvite()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ApplyForGuild()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ApplyPK2V2Queue()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ApplySingleQueue()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AttachAi()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AutoAddKungfu()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_AutoSkillLevelup()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_BlockChannel()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_BuyVipPackage()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_CYaBiao()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_CancelSingleQueue()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_CastSkill()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ChangeAI()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ChangeEnChou()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ChangeGuildAccessType()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ChangeGuildAd()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ChangeGuildIcon()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ChangeGuildMemberTitle()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ChangeGuildMinMemberLevel()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ChangeGuildNotice()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ChangeHero()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ChangeTeamLeader()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ChangeTeamName()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Chat()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Close()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_CloseDoor()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_CloseSS()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_CrazyOpenBoxGetGlobalReward()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_CrazyOpenBoxOpenBox()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_CreateGuild()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_CreateNpc()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_DebugSkill()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_DemoteFriendship()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_DettachAi()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_DianJin()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_DivisionInfo()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_DoCollateralsUp()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_DoExchangeCollateralsItem()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_DoMeridian()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_FSkill()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_FinishMission()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_FireEvent()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_FollowEliteMatch()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetAppliers()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetApplyTeamList()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetBlackAccounts()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetChannelBlockInfo()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetChatList()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetCollateralsInfo()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetCrazyOpenBoxInfo()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetDailyPayInfo()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetDailyPayRewardInfo()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetFriends()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetGuildListForApply()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetGuildMsgList()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GetMyGuild()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Gfuchou()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Ghubiao()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GiveChargePackage()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GiveForeverPackage()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GiveMonthCardPackage()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GiveSumChargePackage()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GmList()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_HideMe()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_InviteTeam()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_JoinTeamByLeaderID()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_JoinTeamByTeamID()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_KickoutGuildMember()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_KickoutTeam()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_KillMe()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Leave()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_LeaveGuild()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_LeaveTeam()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_LoadTextBuff()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_LoadTextSkill()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Login()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_LoginByID()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Logout()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_MeiHuo()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_MoveTo()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Notice()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_OpenDoor()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_OpenStarBaoBox()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_PK3V3AllServerTop()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_PK3V3LocalServerTop()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_PYaBiao()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_PrintDeadNpc()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_PrintMyGuild()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_PrintNpc()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_RJieBiao()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_RejectAllApplyTeam()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_RejectApplyTeam()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_RejectEnterScene()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ReloadBuff()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ReloadSkill()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_RemoveBuffID()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_RemoveNpc()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ReoLoadCoreLua()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ReqAccountBriefInfoList()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ReqFlushPK3V3Rank()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ReqFlushTianTiRank()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ReqQueueList()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ResetSaoDang()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ResetTowers()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_SJieBiao()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_SYaBiao()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_SaoDang()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Script()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ServerTime()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_SetHP()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_SetHeadFrame()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_SetHeadImage()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_SetPK3V3HeroID()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_SetSex()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_SetShenDiaoHeroID()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_SetTianTiHeroID()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_SetYaBiaoteam()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Sfuchou()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ShowAttr()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ShowBuff()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Shubiao()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StPW()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StartArena()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StartAuto()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StartEnChou()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StartMission()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StartMove()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StartTowers()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StartWuShuang()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Stfree()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StopAuto()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StopMove()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StopNpc()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_TeamInfo()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_TianTiAllServerTop()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_TianTiLocalServerTop()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_TimerInfo()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ToTopTower()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_TransferGuildLeader()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_UpdateAppliers()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_UpdateBlackAccounts()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_UpdateFriends()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_WatchEliteGame()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_WinCampaign()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_WinScene()))
        {
            return false;
        }

        // Names that start with a lowercase letter come after GM_WinScene, because ordinal
        // ordering places every uppercase letter first.
        if (!m_pGmMgr.Register(new GM_changespecial()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_dolua()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_ecsaodang()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_edPW()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_edfree()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_serverai()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_thBaoBox()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_thBigBaoBox()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_thOpenHigh()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_thenter()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_thfight()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_wssaodang()))
        {
            return false;
        }

        // This line is reached only after all 166 Register calls, from GM_AcceptApplyTeam through
        // GM_wssaodang, have returned true.
        return true;
    }

    public bool Execute(object pUserData, string strMessage, out string strReturnMessage)
    {
        // The call is forwarded unchanged. The user data is not inspected here, and both the bool
        // result and strReturnMessage come straight from the manager.
        return m_pGmMgr.Execute(pUserData, strMessage, out strReturnMessage);
    }
    /// <summary>
    //////////////////////////
    /// get / set functions
    //////////////////////////
    /// </summary>
    public OBBENOR.CGMMgr GmMgr
    {
        // This returns the same instance that Init filled and Execute uses, not a copy. Commands
        // registered or changed through it therefore also affect Execute.
        get
        {
            return m_pGmMgr;
        }
    }

    /// <summary>
    //////////////////////////
    /// member variable
    //////////////////////////
    /// </summary>
    private OBBENOR.CGMMgr m_pGmMgr = new OBBENOR.CGMMgr();
}
