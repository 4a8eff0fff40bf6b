/*
 * Client-side state and requests for a guild defence mode: collections and groups, matching,
 * challenges, rewards and the end of a scene. Most methods only fill an argument or protocol
 * object and hand it to CCore.CallRpc or SendProtocol, returning that call's bool; no reply is
 * read here. Reply data comes in through the Update methods, which replace kaifengInfo,
 * myGroupInfo and the guild exp and contribution fields. The Can and GetChallenged methods then
 * judge rewards from whatever was stored last, and the scene methods read the scene controller
 * only while the current map is the defence map.
 */
using System;
using System.Collections.Generic;
using GameCore;

namespace core
{
    namespace guild
    {

        public class GuardProcessor
        {
            private CCore core;
            /// <summary>
            /// Null until UpdateMyGroupInfo receives a successful reply; CanOpenGuardBox treats
            /// null as no box to open.
            /// </summary>
            private GetMyGroupRes myGroupInfo;
            /// <summary>
            /// Starts as an empty reply object so the reward checks can run before any info
            /// arrives; replaced whole by UpdateDefendKaiFendInfo.
            /// </summary>
            private GetDefendKaiFengInfoRes kaifengInfo = new GetDefendKaiFengInfoRes();
            public MyGroupInfo groupInfo = new MyGroupInfo(0, "", null);
            public uint m_dwGuildContribution = 0;
            /// <summary>
            /// One-shot flag: set by GetExtraGuildContribution and cleared by the next
            /// GetChallengedGuildContribution, which adds the extra amount once.
            /// </summary>
            public bool GetExtraContribution = false;
            public uint m_dwGuildExp = 0;
            public GuardProcessor(CCore core)
            {
                this.core = core;
            }
            public bool Init()
            {
                return true;
            }
            public uint GetChallengedGuildExp()
            {
                return m_dwGuildExp;
            }
            /// <summary>
            /// The base is the weekday config's contribution, or 0 once the normal reward was
            /// taken; the extra amount is then added if the flag is set. With a base of 100, an
            /// extra of 50 and the flag set, the first call gives 150 and the next gives 100,
            /// because the flag is cleared.
            /// </summary>
            public uint GetChallengedGuildContribution()
            {
                uint guildContribution = 0;
                // The config row is chosen by the weekday held in the last info reply, cast to
                // byte.
                DefendKaiFengConfig cfg = core.TableMgr.DefendKaiFengTable.GetDefendKaiFengConfig((byte)kaifengInfo.m_btWeekDay);
                if (kaifengInfo.m_bGotNormalReward)
                {
                    guildContribution = 0;
                }
                else
                {
                    guildContribution = cfg.m_dwGuildContribution;
                }
                uint realContribution = guildContribution;
                if (GetExtraContribution)
                {
                    realContribution += cfg.m_dwExtraContribution;
                    GetExtraContribution = false;
                }

                return realContribution;
            }
            public void GetExtraGuildContribution()
            {
                GetExtraContribution = true;
            }
            public void UpdateDefendKaiFendInfo(GetDefendKaiFengInfoRes info)
            {
                kaifengInfo = info;
            }
            /// <summary>
            /// True only when the final reward hasn't been taken and the total enemy head count is
            /// exactly 7; any other count, higher or lower, gives false.
            /// </summary>
            public bool CanGetFinalReward()
            {
                if (kaifengInfo.m_bGotFinalReward || kaifengInfo.m_dwTotalEnemyHead != 7)
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// Needs the server to allow the special reward and the reward not to have been taken
            /// yet.
            /// </summary>
            public bool CanGetSpecialReward()
            {
                if (kaifengInfo.m_bCanGetSpecialReward && kaifengInfo.m_bGotSpecialReward == false )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            public List<string> GetOpenTimes()
            {
                // The open windows come as strings from global config entry 1.
                GlobalCfg glbCfg = core.TableMgr.GlobalTable.GetGlobalCfg(1);
                return glbCfg.m_oDefendKaiFengOpenTime;
            }
            
            /// <summary>
            /// Each entry must be two times joined by '-', such as "20:00-21:30", each readable by
            /// TimeSpan.Parse; a missing half or a bad time throws. Only the time of day is
            /// compared and both bounds are exclusive: at 20:45 both gaps are 45 minutes, so the
            /// result is true, while exactly 20:00 gives false. A window whose end is earlier than
            /// its start, crossing midnight, never matches.
            /// </summary>
            public bool isOpenTime()
            {
                List<string> times = GetOpenTimes();
                foreach (var d in times)
                {
                    string[] time = d.Split('-');
                    TimeSpan start = TimeSpan.Parse(time[0]);
                    TimeSpan end = TimeSpan.Parse(time[1]);
                    TimeSpan now = core.GetRoughCurrentServerDateTime().TimeOfDay;
                    TimeSpan delta1 = now - start;
                    if (delta1.TotalMinutes > 0)
                    {
                        TimeSpan delta2 = end - now;
                        if (delta2.TotalMinutes > 0)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            public bool RequestGroupInfo()
            {
                // Group info is asked for with the GetMyCollection protocol, sent from a template
                // rather than as an RPC.
                PtcC2MReq_GetMyCollection req = (PtcC2MReq_GetMyCollection)core.GetSendProtocolTemplate((uint)EMiddleProtocol.EPM_GET_MY_COLLECTION);
                return core.SendProtocol(req);
            }
            public bool RequestMyGuardInfo()
            {
                return core.CallRpc((uint)EMiddleProtocol.EPM_GET_DEFEND_KAIFENG_INFO, new GetDefendKaiFengInfoArg());
            }
            public bool RequestOpenExtraReward()
            {
                return core.CallRpc((uint)EMiddleProtocol.EPM_GET_DEFEND_KAIFENG_SPECIAL_REWARD, new GetDefendKaiFengSpecialRewardArg());
            }
            public bool RequestGetFinalReward()
            {
                return core.CallRpc((uint)EMiddleProtocol.EPM_GET_DEFEND_KAIFENG_FINAL_REWARD, new GetDefendKaiFengFinalRewardArg());
            }
            /// <summary>
            /// Takes isPrivate and inverts it into m_bIsPublic, unlike CreateGroup, which passes
            /// isPublic as given.
            /// </summary>
            public bool RequestCreateGroup(bool isPrivate, string name)
            {
                CreateCollectionArg arg = new CreateCollectionArg();
                arg.m_bIsPublic = !isPrivate;
                arg.m_strCollectionName = name;
                arg.m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
                return core.CallRpc((uint)EMiddleProtocol.EPM_REQ_CREATECOLLECTION, arg);
            }
            public bool RequestGroupList()
            {
                GetCollectionListArg req = new GetCollectionListArg();
                req.m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
                return core.CallRpc((uint)EMiddleProtocol.EPM_GET_COLLECTION_LIST, req);
            }
            public bool RequestJoinGroup(ulong groupID)
            {
                JoinCollectionArg req = new JoinCollectionArg();
                req.m_qwCollectionID = groupID;
                return core.CallRpc((uint)EMiddleProtocol.EPM_REQ_JOINCOLLECTION, req);
            }
            public bool RequestGroupDetail(ulong groupID)
            {
                GetCollectionDetailArg req = new GetCollectionDetailArg();
                req.m_qwCollectionID = groupID;
                return core.CallRpc((uint)EMiddleProtocol.EPM_REQ_GET_COLLECTION_DETAIL, req);
            }
            /// <summary>
            /// Keeps the members list object passed in, not a copy, so later changes on either side
            /// are shared, including the Clear in UpdateMyGGroupInfoByQueueEnterSceneConfirm.
            /// </summary>
            public void UpdateMyGGroupInfo(ulong leaderID, string groupName, List<CollectionClientMember> members)
            {
                groupInfo.groupLeaderID = leaderID;
                groupInfo.groupName = groupName;
                groupInfo.groupMembers = members;
            }
            /// <summary>
            /// Rebuilds the members from queue data: the leader id goes to 0, the held list is
            /// cleared in place, and each role becomes a member whose hero fields all come from its
            /// first hero entry, so every role needs at least one hero. Enemy head counts restart
            /// at 0.
            /// </summary>
            public void UpdateMyGGroupInfoByQueueEnterSceneConfirm(List<RoleQueueData> queueData)
            {
                groupInfo.groupLeaderID = 0;
                groupInfo.groupMembers.Clear();
                for (int i = 0; i < queueData.Count; ++i)
                {
                    CollectionClientMember member = new CollectionClientMember();
                    member.m_wLevel = queueData[i].m_wLevel;
                    member.m_dwHeadImageID = queueData[i].m_dwHeadImage;
                    member.m_strAccountName = queueData[i].m_strName;
                    member.m_wHeroLevel = queueData[i].m_oVecHeroQueueData[0].m_wLevel;
                    member.m_wStarLevel = (ushort)queueData[i].m_oVecHeroQueueData[0].m_dwStarLevel;
                    member.m_qwGuildID = queueData[i].m_oVecHeroQueueData[0].m_qwGuildID;
                    member.m_wHeroKungfuLevel = queueData[i].m_oVecHeroQueueData[0].m_wKungfuLevel;
                    member.m_dwDefendHeroID = queueData[i].m_oVecHeroQueueData[0].m_dwHeroID;
                    member.m_qwAccountID = queueData[i].m_qwAccountID;
                    member.m_dwTotalEnemyHead = 0;
                    member.m_bIsAwake = queueData[i].m_oVecHeroQueueData[0].m_bIsAwake;
                    member.m_dwFashionID = queueData[i].m_oVecHeroQueueData[0].m_dwFashionID;
                    groupInfo.groupMembers.Add(member);
                }
            }
            public bool AnswerInvite(ulong groupID, bool accept)
            {
                AnswerCollectionArg req = new AnswerCollectionArg();
                req.m_qwCollectionID = groupID;
                req.m_bAccept = accept;
                return core.CallRpc((uint)EMiddleProtocol.EPM_ANSWERCOLLECTION, req);
            }
            public bool StartMatch()
            {
                return core.CallRpc((uint)EMiddleProtocol.EPM_KAIFENG_MATCH,new DefendKaiFengMatchArg());
            }
            /// <summary>
            /// Sends two protocols in order: the queue cancel for the guild team queue, then the
            /// stop-match. The stop is sent only if the cancel was sent, and a failed cancel gives
            /// false.
            /// </summary>
            public bool CancelMatch()
            {
                PtcC2MReq_QueueCancel req = (PtcC2MReq_QueueCancel)core.GetSendProtocolTemplate((uint)EMiddleProtocol.EPM_C2M_QUEUE_CANCEL);
                req.m_eQueueType = EQueueType.EQT_GUILD_TEAM;
                bool ret = core.SendProtocol(req);
                if (ret)
                {
                    PtcC2MReq_StopKaiFengMatch stopReq = (PtcC2MReq_StopKaiFengMatch)core.GetSendProtocolTemplate((uint)EMiddleProtocol.EPM_C2M_STOP_KAIFENG_MATCH);
                    return core.SendProtocol(stopReq);
                }
                return false;
            }
            public bool KickMember(ulong accountID)
            {
                PtcC2MReq_KickCollection req = (PtcC2MReq_KickCollection)core.GetSendProtocolTemplate((uint)EMiddleProtocol.EPM_C2M_KICKCOLLECTION);
                req.m_qwMemberID = accountID;
                return core.SendProtocol(req);
            }
            public bool InviteMember(ulong accountID)
            {
                InviteCollectionMemberArg req = new InviteCollectionMemberArg();
                req.m_qwMemberID = accountID;
                return core.CallRpc((uint)EMiddleProtocol.EPM_INVITECOLLECTIONMEMBER, req);
            }
            public bool QuitGroup()
            {
                PtcC2MReq_QuitCollection req = (PtcC2MReq_QuitCollection)core.GetSendProtocolTemplate((uint)EMiddleProtocol.EPM_C2M_QUITCOLLECTION);
                return core.SendProtocol(req);
            }
            /// <summary>
            /// Tags the hero with the defence collection type; SetGroupChallengeHero uses the same
            /// RPC without setting that type.
            /// </summary>
            public bool SetDefendHero(uint heroID)
            {
                SetDefendHeroArg arg = new SetDefendHeroArg();
                arg.m_dwHeroID = heroID;
                arg.m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
                return core.CallRpc((uint)EMiddleProtocol.EPM_SET_DEFEND_HERO, arg);
            }
            public bool GetMyGroup()
            {
                return core.CallRpc((uint)EMiddleProtocol.EPM_GET_MY_GROUP,new GetMyGroupArg());
            }
            public bool CreateGroup(bool isPublic, string teamName)
            {
                CreateGroupArg arg = new CreateGroupArg();
                arg.m_bIsPublic = isPublic;
                arg.m_strGroupName = teamName;
                return core.CallRpc((uint)EMiddleProtocol.EPM_CREATE_GROUP, arg);
            }
            public bool GroupSetting(bool isPublic, string teamName)
            {
                GroupSettingArg arg = new GroupSettingArg();
                arg.m_bIsPublic = isPublic;
                arg.m_strGroupName = teamName;
                return core.CallRpc((uint)EMiddleProtocol.EPM_GROUP_SETTING, arg);
            }
            public bool MessageSetting(string msg)
            {
                PtcC2MReq_SetLeaderMessage req = (PtcC2MReq_SetLeaderMessage)core.GetSendProtocolTemplate((uint)EMiddleProtocol.EPM_C2M_SET_LEADER_MESSAGE);
                req.m_strMessage = msg;
                return core.SendProtocol(req);
            }
            public bool GetInviteList()
            {
                GetInviteListArg arg = new GetInviteListArg();
                arg.m_eCollectionType = ECollectionType.COLLECTION_DEFEND_KAIFENG;
                arg.m_eTeamType = ETeamType.ETT_COLLECTION_TEAM;
                return core.CallRpc((uint)EMiddleProtocol.EPM_GET_INVITE_LIST, arg);
            }
            public bool Invite(ulong inviteeID)
            {
                StartGroupInviteArg req = new StartGroupInviteArg();
                req.m_qwInviteeID = inviteeID;
                return core.CallRpc((uint)EMiddleProtocol.EPM_START_GROUP_INVITE, req);
            }
            public bool GetGroupList()
            {
                return core.CallRpc((uint)EMiddleProtocol.EPM_GET_GROUP_LIST,new GetGroupListArg());
            }
            public bool JoinGroup(ulong groupID)
            {
                JoinGroupArg req = new JoinGroupArg();
                req.m_qwGroupID = groupID;
                return core.CallRpc((uint)EMiddleProtocol.EPM_JOIN_GROUP, req);
            }
            public bool GetGroupInfo(ulong groupID)
            {
                GetGroupInfoArg req = new GetGroupInfoArg();
                req.m_qwGroupID = groupID;
                return core.CallRpc((uint)EMiddleProtocol.EPM_GET_GROUP_INFO, req);
            }
            /// <summary>
            /// The parameter hides the groupInfo field here, so groupInfo means the reply. Only a
            /// success reply is stored; on any other result the earlier reply and the exp and
            /// contribution fields stay as they were.
            /// </summary>
            public void UpdateMyGroupInfo(GetMyGroupRes groupInfo)
            {
                if (groupInfo.m_eResult == ECliRetCode.ECRC_SUCCESS)
                {
                    myGroupInfo = groupInfo;
                    m_dwGuildExp = myGroupInfo.m_dwGuildExp;
                    m_dwGuildContribution = myGroupInfo.m_dwGuildContribution;
                }
            }
            /// <summary>
            /// Needs a stored group reply with no days remaining and the boss box not yet opened.
            /// The current account must then be in the member list with an enemy head count of
            /// exactly 6; an account not in the list gives false.
            /// </summary>
            public bool CanOpenGuardBox()
            {
                if (myGroupInfo == null)
                    return false;
                if (myGroupInfo.m_dwRemainDays > 0)
                    return false;
                if (myGroupInfo.m_bOpenDefendBossBox)
                    return false;
                ulong id = core.Account.GetAccountID();
                for (int i = 0; i < myGroupInfo.m_oMemberList.Count; ++i)
                {
                    if (id == myGroupInfo.m_oMemberList[i].m_qwAccountID)
                    {
                        return (myGroupInfo.m_oMemberList[i].m_dwEnemyHead == 6);                    
                    }
                }
                return false;
            }
            public bool ResponseInvite(ulong groupID, bool agree)
            {
                AnswerGroupInviteArg req = new AnswerGroupInviteArg();
                req.m_qwGroupID = groupID;
                req.m_bAccept = agree;
                return core.CallRpc((uint)EMiddleProtocol.EPM_ANSWER_GROUP_INVITE, req);
            }
            public bool SingleChallenge()
            {
                return core.CallRpc((uint)EMiddleProtocol.EPM_SINGLE_CHALLENGE, new SingleChallengeArg());
            }
            public bool GroupChallenge()
            {
                return core.CallRpc((uint)EMiddleProtocol.EPM_GROUP_CHALLENGE, new GroupChallengeArg());
            }
            public bool StartDefendInvite()
            {
                return core.CallRpc((uint)EMiddleProtocol.EPM_START_DEFEND_INVITE , new StartDefendInviteArg());
            }
            public bool OpenDefendBossBox()
            {
                PtcC2MReq_OpenDefendBossBox req = (PtcC2MReq_OpenDefendBossBox)core.GetSendProtocolTemplate((uint)EMiddleProtocol.EPM_C2M_OPEN_DEFEND_BOSS_BOX);
                return core.SendProtocol(req);
            }
            public bool OpenTeamProgressBox(ushort enemyHead)
            {
                PtcC2MReq_TakeKaiFengReward req = (PtcC2MReq_TakeKaiFengReward)core.GetSendProtocolTemplate((uint)EMiddleProtocol.EPM_C2M_TAKE_KAIFENG_REWARD);
                req.m_wEnemyHeadCount = enemyHead;
                return core.SendProtocol(req);
            }

            /// <summary>
            /// Only level, kungfu level, star level and template id are set; every other HeroInfo
            /// field keeps its default.
            /// </summary>
            public HeroInfo CreateHeroInfo(ushort level, ushort heroKungfuLevel, ushort starLevel, uint defendHeroID)
            {
                HeroInfo info = new HeroInfo();
                info.m_wLevel = level;
                info.m_wKungfuLevel = heroKungfuLevel;
                info.m_wStarLevel = starLevel;
                info.m_dwTemplateID = defendHeroID;
                return info;
            }
            public bool GroupChallengeReady(bool isReady)
            {
                PtcC2MReq_GroupChallengeReady req = (PtcC2MReq_GroupChallengeReady)core.GetSendProtocolTemplate((uint)EMiddleProtocol.EPM_C2M_GROUP_CHALLENGE_READY);
                req.m_bIsReady = isReady;
                return core.SendProtocol(req);
            }
            public bool SetGroupChallengeHero(uint heroID)
            {
                SetDefendHeroArg arg = new SetDefendHeroArg();
                arg.m_dwHeroID = heroID;
                return core.CallRpc((uint)EMiddleProtocol.EPM_SET_DEFEND_HERO, arg);
            }
            /// <summary>
            /// The level is cast to byte before the lookup, so 256 looks up level 0.
            /// </summary>
            public EnemyHeadConfig GetGroupFightInfo(int level)
            {
                return core.TableMgr.EnemyHeadTable.GetEnemyHeadConfig((byte)level);
            }

            /// <summary>
            /// The hero id list goes into the scene info as given; false when EnterScene refuses.
            /// </summary>
            public bool SingleChallengeEnterScene(ushort mapID, List<uint> heroIDList)
            {
                EnterSceneInfo enterSceneInfo = new EnterSceneInfo();
                enterSceneInfo.m_oVecHeroID = heroIDList;
                if (!core.EnterScene(mapID,enterSceneInfo))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// Null unless a scene with a map config is loaded and its map type is the defence map;
            /// the star states then come from the scene controller read as CRoomSceneController.
            /// </summary>
            public List<RewardStarState> GetRewardStarState()
            {
                if (core.Scene == null)
                {
                    return null;
                }
                if (core.Scene.MapCfg == null)
                {
                    return null;
                }
                if (core.Scene.MapCfg.MapType != EMapType.EMT_DEFEND_KAIFENG)
                {
                    return null;
                }
                CRoomSceneController ctrl = core.Scene.SceneController as CRoomSceneController;
                return ctrl.VecRewardStarState;
            }
            /// <summary>
            /// Same checks as GetRewardStarState, giving 0 instead of null when they fail;
            /// otherwise the controller's reward star count.
            /// </summary>
            public uint GetReward()
            {
                if (core.Scene == null)
                {
                    return 0;
                }
                if (core.Scene.MapCfg == null)
                {
                    return 0;
                }
                if (core.Scene.MapCfg.MapType != EMapType.EMT_DEFEND_KAIFENG)
                {
                    return 0;
                }
                CRoomSceneController ctrl = core.Scene.SceneController as CRoomSceneController;
                return ctrl.GetRewardStar();
            }
            /// <summary>
            /// Reports the end of a defence scene: the grade is the reward star count from
            /// GetReward, which repeats these checks, the win flag comes from the controller, and
            /// the current AI state goes as a byte. False when no defence scene is loaded or the
            /// RPC call fails.
            /// </summary>
            public bool FinishGuard()
            {
                if (core.Scene == null)
                {
                    return false;
                }
                if (core.Scene.MapCfg == null)
                {
                    return false;
                }
                if (core.Scene.MapCfg.MapType != EMapType.EMT_DEFEND_KAIFENG)
                {
                    return false;
                }
                CRoomSceneController ctrl = core.Scene.SceneController as CRoomSceneController;
                FinishSceneArg req = new FinishSceneArg();
                req.m_oFinishSceneInfo.m_dwGrade = GetReward();
                req.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_DEFEND_KAIFENG;
                req.m_oFinishSceneInfo.m_bIsWin = ctrl.Win;
                req.m_oFinishSceneInfo.m_btAiState = (byte)core.GetCurAiState();
                if (!core.CallRpc((UInt32)EMiddleProtocol.EPM_FINISH_SCENE, req))
                {
                    return false;
                }
                return true;
            }
            public bool RequestDamageRankList()
            {
                return core.CallRpc((uint)EMiddleProtocol.EPM_GET_DEFEND_KAIFENG_DAMAGE_INFO, new GetDefendKaiFengDamageArg());
            }
        }
    }
}
