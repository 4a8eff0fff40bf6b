/*
 * Holds the client's copy of guild state and sends guild requests for membership, applications,
 * messages, construction rewards, boss and question events, red packets and the guild-war bracket.
 * Request methods fill an argument object and pass it to core.CallRpc or core.SendProtocol,
 * returning either the send result or the outcome of a local precondition check. Load and Process
 * methods receive server data, store it in fields and often post a message through
 * core.MessageDispatcher so other listeners can react. The myGuild field is the shared hub: it is
 * set by LoadMyGuild and cleared by SetNoGuild, and many checks return false, 0 or null while it
 * is null. Init clears allWars.serverInfo, and the next LoadMyGuild then requests guild-war info
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;
using GameCore;

namespace core.guild
{  
    public class GuildProcessor
    {
        /// <summary>
        /// Returns the reward table entries as key/config pairs. ProcessConstructData walks this
        /// list by index, so the order it yields must match the order of constructRewardBoxState.
        /// </summary>
        public List<KeyValuePair<uint, GuildConstructRewardConfig>> GetAllGuildConstructRewardConfigList()
        {
            return core.TableMgr.GuildConstructRewardTable.GetAllGuildConstructRewardConfig().ToList();
        }

        /// <summary>
        /// State codes stored in constructRewardBoxState. 0 means progress has been reached and the
        /// reward is not yet taken, 1 means taken, and 2 means progress is not reached.
        /// HasConstructRewardBoxCanOpen looks only for 0.
        /// </summary>
        private const int MAY_CAN_OPEN = 0;
        private const int OPENED = 1;
        private const int CANNOT_OPEN = 2;
        /// <summary>
        /// CreateGuild compares this with the account's YuanBao before any request is sent, so a
        /// balance of 999 is refused locally.
        /// </summary>
        private const uint CREATING_YUANBAO_COST = 1000;

        /// <summary>
        /// Last construct data received. It stays null until ProcessConstructData runs, and
        /// IsConstructedToday treats null as already constructed.
        /// </summary>
        private GuildConstructClientData constructData;
        /// <summary>
        /// One state per reward config, with indexes parallel to
        /// GetAllGuildConstructRewardConfigList. The constructor fills it with CANNOT_OPEN.
        /// </summary>
        private List<int> constructRewardBoxState = new List<int>();
        /// <summary>
        /// Daily window read by GetRemainingTime. With the defaults, the start is 12*3600 = 43200
        /// seconds and the end is 23*3600 + 59*60 = 86340 seconds after midnight. These fields are
        /// public and callers can change them.
        /// </summary>
        public uint startMinute = 0;
        public uint startHour = 12;
        public uint endHour = 23;
        public uint endMinute = 59;

        /// <summary>
        /// Stores the CallRpc result from LeaveGuild, so it is true only when this client's leave
        /// request was sent.
        /// </summary>
        public bool leaveGuildOwnInitial;
        public GuildClientData myGuild;
        /// <summary>
        /// Stays null until LoadGuildForApplyList runs.
        /// </summary>
        private List<GuildForApplyData> guildForApplyList;
        private List<GuildMsg> guildMsgList;
        /// <summary>
        /// Starts empty rather than null, so AddApplier and HasApplierToApprove work before the
        /// first applier list arrives.
        /// </summary>
        private List<GuildApplierData> guildApplierList = new List<GuildApplierData>();
        private GameCore.CCore core;

        /// <summary>
        /// A serverInfo of null means war info has not been received yet. Init resets it, and
        /// LoadMyGuild uses it to decide whether to request war info.
        /// </summary>
        public GuildAllWars allWars = new GuildAllWars();

        public GuildProcessor(GameCore.CCore core)
        {
            this.core = core;

            // Sizes the state list to the config count up front, so ProcessConstructData can
            // assign by index instead of adding.
            GuildConstructRewardTable table = core.TableMgr.GuildConstructRewardTable;
            int count = table.GetAllGuildConstructRewardConfig().Count;
            for (int i = 0; i < count; i++)
            {
                constructRewardBoxState.Add(CANNOT_OPEN);
            }  
        }

        /// <summary>
        /// Clearing serverInfo makes the next LoadMyGuild issue ReqGetGuildWarInfo again. The
        /// method always returns true.
        /// </summary>
        public bool Init()
        {
            allWars.serverInfo = null;
            return true;
        }

        public void UpdateMyGuild()
        {
            // Only sends the request and returns nothing; the reply is handled outside this
            // method.
            GetMyGuildArg arg = new GetMyGuildArg();

            core.CallRpc(383, arg, false);
        }

        public void UpdateMyGuildApplierList()
        {
            GetGuildApplierListArg arg = new GetGuildApplierListArg();

            core.CallRpc(402, arg, false);
        }

        public void UpdateGuildListForApply()
        {
            GetGuildListForApplyArg arg = new GetGuildListForApplyArg();

            core.CallRpc(378, arg, false);
        }

        /// <summary>
        /// Scans the cached member list linearly. Without a guild it returns EGTT_INVALID. An ID
        /// not found in the list returns EGTT_MEMBER, so an unknown account looks like a plain
        /// member.
        /// </summary>
        public EGuildTitleType GetMemberTitle(UInt64 memberID)
        {
            if (myGuild == null)
            {
                return EGuildTitleType.EGTT_INVALID;
            }

            for (int i = 0; i < myGuild.m_oMembers.Count; i++)
            {
                if (myGuild.m_oMembers[i].m_qwAccountID == memberID)
                {
                    return myGuild.m_oMembers[i].m_eTitle;
                }
            }

            return EGuildTitleType.EGTT_MEMBER;
        }

        public EGuildTitleType GetMyTitle()
        {
            // Reads the account ID from AccountInfo directly, while GetMyMemberData gets it
            // through GetAccountID().
            return GetMemberTitle(core.Account.AccountInfo.m_qwAccountID);
        }


        public void UpdateGuildMsgList()
        {
            GetGuildMsgListArg arg = new GetGuildMsgListArg();

            core.CallRpc(392, arg, false);
        }

        /// <summary>
        /// Sorts the caller's list in place with the comparer from CMyGuildUpdatedMessage.
        /// LoadMyGuild does not use this method; it applies its own contribution sort.
        /// </summary>
        public void SortMember(GuildClientData MyGuild)
        {
            MyGuild.m_oMembers.Sort(CMyGuildUpdatedMessage.MemberDisplayPriorityCompare);
        }

        public void LoadMyGuild(GuildClientData data)
        {
            // Sorts members by contribution, highest first, in place. For example, 5, 20, 10
            // becomes 20, 10, 5. Equal contributions return 0, and List.Sort is unstable, so tied
            // members keep no fixed order.
            data.m_oMembers.Sort((member1, member2) =>
            {
                if (member1.m_dwContribution < member2.m_dwContribution)
                {
                    return 1;
                }
                else if (member1.m_dwContribution > member2.m_dwContribution)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            });
            

            // Must be assigned before CalGuildBossRemainTime, which reads
            // myGuild.m_dwGuildBossLastTime. The stored list and the posted message share the same
            // sorted list object.
            myGuild = data;

            CMyGuildUpdatedMessage msg = new CMyGuildUpdatedMessage(data);
            core.MessageDispatcher.PostMessage(msg);

            CalGuildBossRemainTime();

            // War info is requested only while serverInfo is null, so repeated guild refreshes do
            // not resend the request.
            if (allWars.serverInfo == null )
                ReqGetGuildWarInfo();
        }

        public void LoadGuildForApplyList(List<GuildForApplyData> list, List<UInt64> appliedGuildIDs)
        {
            // Sets every entry's applied flag, overwriting old values, from whether its ID is in
            // appliedGuildIDs. Each Contains call is a linear search, so the cost grows with list
            // size times ID count.
            for (int i = 0; i < list.Count; i++)
            {
                if (appliedGuildIDs.Contains(list[i].m_qwID))
                {
                    list[i].m_bApplied = true;
                }
                else
                {
                    list[i].m_bApplied = false;
                }

            }

            // Keeps the caller's list by reference, so the flags set above are visible through
            // GetGuildForApplyList.
            guildForApplyList = list;

            CGuildListForApplyUpdatedMessage msg = new CGuildListForApplyUpdatedMessage(list);
            core.MessageDispatcher.PostMessage(msg);
        }

        public void LoadGuildMsgList(List<GuildMsg> list)
        {
            // Stores the list by reference and then broadcasts it unchanged.
            guildMsgList = list;

            CGuildMsgListUpdatedMessage msg = new CGuildMsgListUpdatedMessage(list);
            core.MessageDispatcher.PostMessage(msg);
        }


        private static int ApplierSortCmp(GuildApplierData lhs, GuildApplierData rhs)
        {
            // Orders by VIP level, highest first. For lhs at VIP 5 and rhs at VIP 2, the result is
            // 2 - 5 = -3, so VIP 5 sorts first.
            return (int)rhs.m_btVipLevel - (int) lhs.m_btVipLevel;
        }
        public void LoadGuildApplierList(List<GuildApplierData> list)
        {
            // Sorts the incoming list in place and then adopts it as the applier list. The posted
            // message carries the same object.
            list.Sort(ApplierSortCmp);
            guildApplierList = list;

            CGuildApplierListUpdatedMessage msg = new CGuildApplierListUpdatedMessage(list);
            core.MessageDispatcher.PostMessage(msg);
        }

        public void AddApplier(GuildApplierData applier)
        {
            // List.Contains uses the element type's equality to spot duplicates. An added applier
            // does not trigger a re-sort or a posted message.
            if (!(guildApplierList.Contains(applier)))
            {
                guildApplierList.Add(applier);
            }
        }

        public void SetNoGuild()
        {
            // Clearing the guild also sets guildBossEndTime to 0 through CalGuildBossRemainTime.
            // The HasGuild property is left as it is.
            myGuild = null;
            CalGuildBossRemainTime();
        }

        public GuildClientData GetGuildData()
        {
            return myGuild;
        }

        public bool IsLeaveGuildToday()
        {
            // Reads the per-day flag from the account summary, not from guild data.
            return core.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_bLeaveGuildToday;
        }


        public bool IsBossFeatureOpened()
        {
            if (myGuild == null)
            {
                return false;
            }

            // The guild level must reach the boss open level in global config row 1. For example,
            // an open level of 3 with a guild at level 3 gives true.
            return core.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwGuildBossOpenLevel <= myGuild.m_dwLevel;
        }


        public bool isGuardFeatureOpened()
        {
            if (null != myGuild)
            {
                // Same threshold rule as the boss check, using the defend open level from config
                // row 1.
                uint needLv = core.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwDefendKaiFengOpenLevel;
                return needLv <= myGuild.m_dwLevel;
            }
            else
                return false;
        }
        

        /// <summary>
        /// Flag read by NeedNotifyQuestion and written by SetNotifyQuestion.
        /// </summary>
        private bool needNotifyQuestion;
        private PtcM2CNtf_NewQuestion question;
        /// <summary>
        /// Server time when the current question arrived. A value of 0 means there is no current
        /// question, and GetCurrentQuestionElapseTime then returns 0.
        /// </summary>
        private uint questionRecvTime;



        public List<GuildForApplyData> GetGuildForApplyList()
        {
            return guildForApplyList;
        }

        /// <summary>
        /// Returns null both when there is no guild and when the own account is not in the member
        /// list.
        /// </summary>
        public GuildMemberClientData GetMyMemberData()
        {
            if (myGuild == null)
            {
                return null;
            }

            UInt64 accountID = core.Account.GetAccountID();
            
            for (int i = 0; i < myGuild.m_oMembers.Count; i++)
            {
                if (myGuild.m_oMembers[i].m_qwAccountID == accountID)
                {
                    return myGuild.m_oMembers[i];
                }
            }

            return null;
        }

        public UInt32 GetMaxMemberCount()
        {
            if (myGuild == null)
            {
                return 0;
            }

            // The guild level is cast to UInt16 for the table lookup. A missing config or having
            // no guild both give 0 as the limit.
            GuildLevelConfig config = core.TableMgr.GuildLevelTable.GetGuildLevelConfig((UInt16)myGuild.m_dwLevel);
            if (config == null)
            {
                return 0;
            }

            return config.m_dwMemberCountLimit;
        }
        public bool IsConstructedToday()
        {
            // Unknown construct data counts as constructed. Otherwise any one of the three
            // per-type flags makes the result true.
            if (constructData == null)
            {
                return true;
            }

            return constructData.m_bDaLiConstructedToday || constructData.m_bNormalConstructedToday || constructData.m_bQuanLiConstructedToday;
        }

        public bool HasApplierToApprove()
        {
            if (guildApplierList == null)
            {
                return false;
            }

            return (guildApplierList.Count > 0);
        }

        /// <summary>
        /// True as soon as one box is in MAY_CAN_OPEN. Opened and unreached boxes are ignored.
        /// </summary>
        public bool HasConstructRewardBoxCanOpen()
        {
            for (int i = 0; i < constructRewardBoxState.Count; i++)
            {
                if (MAY_CAN_OPEN == constructRewardBoxState[i])
                {
                    return true;
                }
            }
            return false;
        }

        public bool CreateGuild(string name, UInt32 iconID, string ad, string notice)
        {
            // Creating is refused while already in a guild or when YuanBao is below
            // CREATING_YUANBAO_COST. After that it returns true whatever CallRpc reports.
            if (myGuild != null)
            {
                return false;
            }

            if (core.Account.GetYuanBao() < CREATING_YUANBAO_COST)
            {
                return false;
            }

            CreateGuildArg arg = new CreateGuildArg();

            arg.m_oGuildCreateData.m_strGuildName = name;
            arg.m_oGuildCreateData.m_dwIconID = iconID;
            arg.m_oGuildCreateData.m_strGuildAd = ad;
            arg.m_oGuildCreateData.m_strGuildNotice = notice;

            core.CallRpc(315, arg, false);

            return true;
        }

        public bool ApplyForGuild(UInt64 guildID)
        {
            // Only allowed while not in a guild. True means the request was handed to CallRpc, not
            // that the guild accepted it.
            if (myGuild != null)
            {
                return false;
            }

            ApplyForGuildArg arg = new ApplyForGuildArg();

            arg.m_qwGuildID = guildID;

            core.CallRpc(379, arg, false);

            return true;
        }

        public bool ProcessApplicationForGuild(UInt64 accountID, bool accept)
        {
            // Requires a guild. The accept flag chooses approval or rejection, and the local
            // applier list is not updated here.
            if (myGuild == null)
            {
                return false;
            }

            AckApplyForGuildArg arg = new AckApplyForGuildArg();

            arg.m_qwAccountID = accountID;
            arg.m_bAccept = accept;

            core.CallRpc(380, arg, false);

            return true;
        }

        public bool KickoutMember(UInt64 memberID)
        {
            if (myGuild == null)
            {
                return false;
            }

            KickoutGuildMemberArg arg = new KickoutGuildMemberArg();

            arg.m_qwAccountID = memberID;

            core.CallRpc(381, arg, false);

            return true;
        }

        public bool LeaveGuild()
        {
            if (myGuild == null)
            {
                return false;
            }

            LeaveGuildArg arg = new LeaveGuildArg();

            // The assignment both stores the CallRpc result in leaveGuildOwnInitial and returns
            // it.
            return leaveGuildOwnInitial = core.CallRpc(382, arg, false);
        }

        public bool ChangeMemberTitle(UInt64 memberID, EGuildTitleType titleValue)
        {
            EGuildTitleType title = (EGuildTitleType)Enum.ToObject(typeof(EGuildTitleType), titleValue);

            // Enum.IsDefined rejects numbers cast to the enum that have no named member, such as
            // (EGuildTitleType)999. The guild check comes after it.
            if (!Enum.IsDefined(typeof(EGuildTitleType), titleValue))
            {
                return false;
            }

            if (myGuild == null)
            {
                return false;
            }

            ChangeGuildMemberTitleArg arg = new ChangeGuildMemberTitleArg();

            arg.m_qwMemberID = memberID;
            arg.m_eTitle = title;

            core.CallRpc(384, arg, false);

            return true;
        }

        public bool TransferGuildLeader(UInt64 targetID)
        {
            if (myGuild == null)
            {
                return false;
            }

            TransferGuildLeaderArg arg = new TransferGuildLeaderArg();

            arg.m_qwTargetID = targetID;

            // Requires a guild, and the result only reflects that the request was issued.
            core.CallRpc(385, arg, false);

            return true;
        }

        public bool DismissGuild()
        {
            if (myGuild == null)
            {
                return false;
            }

            DismissGuildArg arg = new DismissGuildArg();

            // Requires a guild. Local state such as myGuild is not cleared here.
            core.CallRpc(386, arg, false);

            return true;
        }

        /// <summary>
        /// Performs no guild check and returns the CallRpc result directly.
        /// </summary>
        public bool SendMail(string title, string text)
        {
            SendMailToMemberArg arg = new SendMailToMemberArg();

            arg.m_strTitle = title;
            arg.m_strContent = text;

            return core.CallRpc(702, arg, false);
        }

        public bool ChangeGuildSettting(UInt32 iconID, EGuildAccessType accessTypeValue, UInt32 dwNewMinMemberLevel, string ad)
        {
            EGuildAccessType accessType = (EGuildAccessType)Enum.ToObject(typeof(EGuildAccessType), accessTypeValue);
            // Validates the access type the same way as ChangeMemberTitle. There is no guild check
            // here, and the cached guild is updated separately by OnSettingChange.
            if (!Enum.IsDefined(typeof(EGuildAccessType), accessTypeValue))
            {
                return false;
            }

            ChangeGuildSettingArg arg = new ChangeGuildSettingArg();
            
            arg.m_dwIconID = iconID;
            arg.m_eAccessType = accessType;
            arg.m_dwMinMemberLevel = dwNewMinMemberLevel;
            arg.m_strAd = ad;

            core.CallRpc(387, arg, false);

            return true;
        }

        public bool ChangeNotice(string notice)
        {
            if (myGuild == null)
            {
                return false;
            }

            ChangeGuildNoticeArg arg = new ChangeGuildNoticeArg();

            arg.m_strNotice = notice;

            core.CallRpc(390, arg, false);

            return true;
        }


        /// <summary>
        /// Auto-property that is neither set nor read in this class and is independent of myGuild.
        /// </summary>
        public bool HasGuild
        {
            get;
            set;
        }

        /// <summary>
        /// Despite the name, returns nothing; the lookup by name is sent as a request.
        /// </summary>
        public void GetGuildIDByName(string name)
        {            
            GetGuildForApplyDataByNameArg arg = new GetGuildForApplyDataByNameArg();
            arg.m_strName = name;
            core.CallRpc(404, arg, false);            
        }

        /// <summary>
        /// Copies new settings into the cached guild without posting a message. The call is ignored
        /// without a guild.
        /// </summary>
        public void OnSettingChange(UInt32 iconID, EGuildAccessType accessType, UInt32 minMemberLevel, string ad)
        {
            if (myGuild == null)
            {
                return;
            }
            myGuild.m_dwIconID = iconID;
            myGuild.m_eAccessType = accessType;
            myGuild.m_dwMinMemberLevel = minMemberLevel;
            myGuild.m_strAd = ad;
        }


        public void Construct(EGuildConstructType type)
        {
            GuildConstructArg arg = new GuildConstructArg();

            arg.m_eType = type;

            // Sends the chosen construct type. Box states and construct data change only when
            // ProcessConstructData receives new data.
            core.CallRpc(436, arg, false);
        }

        public void UpdateConstructData()
        {
            GetGuildConstructDataArg arg = new GetGuildConstructDataArg();

            core.CallRpc(451, arg, false);
        }

        public List<int> GetConstructBoxState()
        {
            // Returns the live list, so callers see later updates and share the same object.
            return constructRewardBoxState;
        }
        
        /// <summary>
        /// Sets each box state at index i from config key i. If progress is below the key, the
        /// state is CANNOT_OPEN; if the key is in m_oRewardTaken, it is OPENED; otherwise it is
        /// MAY_CAN_OPEN. For example, progress 150 with keys 100 and 200 and taken {100} gives
        /// OPENED then CANNOT_OPEN. The loop relies on the config count matching the list sized in
        /// the constructor.
        /// </summary>
        public void ProcessConstructData(GuildConstructClientData data)
        {
            constructData = data;

            GuildConstructRewardTable table = core.TableMgr.GuildConstructRewardTable;

            List<KeyValuePair<uint, GuildConstructRewardConfig>> configList = GetAllGuildConstructRewardConfigList();

            for (int i = 0; i < configList.Count; i++)
            {
                // The progress check comes first, so an unreached key stays CANNOT_OPEN even if it
                // appears in the taken set.
                if (constructData.m_dwConstructProgress < configList[i].Key)
                {
                    constructRewardBoxState[i] = CANNOT_OPEN;
                    continue;
                }

                if (constructData.m_oRewardTaken.Contains(configList[i].Key))
                {
                    constructRewardBoxState[i] = OPENED;
                }
                else
                {
                    constructRewardBoxState[i] = MAY_CAN_OPEN;
                }
            }
            
        }

        public void TakeConstructReward(UInt32 relativeProgress)
        {
            TakeGuildConstructRewardArg arg = new TakeGuildConstructRewardArg();

            arg.m_dwRelativeProgress = relativeProgress;

            // Sends the request only; box states change when new construct data is processed.
            core.CallRpc(449, arg, false);
        }

        public void GetGuildRankFullData(UInt64 guildID)
        {
            GetGuildRankFullDataArg arg = new GetGuildRankFullDataArg();

            arg.m_qwGuildID = guildID;

            core.CallRpc(445, arg, false);
        }

        /// <summary>
        /// This overload sends nothing. It builds a rank record locally from fighting info plus the
        /// given rank, copying the fields one to one.
        /// </summary>
        public GuildRankFullData GetGuildRankFullData(GuildFightingInfo info, UInt32 dwRank)
        {

            return new GuildRankFullData()
            {
                m_qwGuildID = info.m_qwGuildID,
                m_strGuildName = info.m_strGuildName,
                m_dwIconID = info.m_dwIconID,
                m_dwMemberCountLimit = info.m_dwMemberCountLimit,
                m_dwMemberCount = info.m_dwMemberCount,
                m_strLeaderName = info.m_strLeaderName,
                m_strAd = info.m_strAd,
                m_dwRank = dwRank,
            };
        }

        public void GetGuildOfAccount(UInt64 accountID)
        {
            GetGuildOfAccountArg arg = new GetGuildOfAccountArg();

            arg.m_qwAccountID = accountID;

            core.CallRpc(467, arg, false);
        }



        /// <summary>
        /// Absolute server time at which the boss ends, or 0 without a guild. It is written only by
        /// CalGuildBossRemainTime.
        /// </summary>
        private uint guildBossEndTime = 0;
        /// <summary>
        /// Flag written by SetNotifyGuildBossOpen and read by GetBossNotify.
        /// </summary>
        private bool needNotify = false;
        public bool isInBossMap = false;

        /// <summary>
        /// Own rank and damage, filled by UpdateMyInfo from a boss status reply.
        /// </summary>
        public byte myBossRank = 0;
        public UInt64 myBossDamage = 0;

        public bool RequestBossStatus()
        {
            GetGuildBossStatusArg arg = new GetGuildBossStatusArg();
            // Returns whether the request was sent; the status reply arrives later, and
            // UpdateMyInfo can store it.
            return core.CallRpc(742, arg, false);
        }

        public bool RequestBossDetail(UInt16 position)
        {
            GetGuildBossDetailArg arg = new GetGuildBossDetailArg();
            arg.m_wPosition = position;
            return core.CallRpc(738, arg, false);
        }

        public bool RequestBossRanklist()
        {
            GetGuildBossRankListArg arg = new GetGuildBossRankListArg();
            return core.CallRpc(741, arg, false);
        }

        public bool RequestBossTopRank()
        {
            GetGuildBossTopRankArg arg = new GetGuildBossTopRankArg();
            return core.CallRpc(740, arg, false);
        }

        public bool RequestOpenBossBox(UInt16 position)
        {
            TakeGuildBossRewardArg arg = new TakeGuildBossRewardArg();
            arg.m_wPosition = position;
            
            return core.CallRpc(728, arg, false);

        }

        public bool RequestBossHeroList()
        {
            GetGuildBossHeroListArg arg = new GetGuildBossHeroListArg();
            return core.CallRpc(748, arg, false);
        }

        public bool RequestEnterBossMap(UInt16 position, List<UInt32> heroID)
        {
            // Constructs the protocol with new instead of taking a template from core. The hero ID
            // list is passed by reference.
            PtcC2GReq_EnterGuildBossMap arg = new PtcC2GReq_EnterGuildBossMap();
            arg.m_wPosition = position;
            arg.m_oHeroID = heroID;
            return core.SendProtocol(arg, false);
        }

        public bool RequestSetMessage(string message)
        {
            // Takes a send template from core, keyed by the ePtcUDP value, and casts it to the
            // concrete protocol type before filling it.
            PtcC2MReq_SetGuildBossMessage arg = (PtcC2MReq_SetGuildBossMessage)core.GetSendProtocolTemplate((ushort)ePtcUDP.c2m_req_set_guild_boss_message);
            arg.m_strMessage = message;
            return core.SendProtocol(arg, false);
        }

        public bool RequestRpcRenameGuild(string name)
        {
            RenameGuildArg arg = new RenameGuildArg();
            arg.m_strNewName = name;
            // Uses the two-argument CallRpc form, leaving the third argument at its default.
            return core.CallRpc(1018, arg);
        }

        public bool RequestGetGuildWarAccountList(uint mapID)
        {
            GetGuildWarAccountListArg arg = new GetGuildWarAccountListArg();
            // Dereferences GetGuildData() directly, so the caller must be in a guild when calling
            // this.
            arg.m_qwGuildID = GetGuildData().m_qwGuildID;
            arg.m_dwMapID = mapID;
            return core.CallRpc(1056, arg);
        }

        public bool RequestGetChallengeGuild(ulong guildID)
        {
            GetChallengeGuildArg arg = new GetChallengeGuildArg();

            arg.m_qwGuildID = guildID;

            return core.CallRpc(1065, arg);
        }

        public List<string> GetBossOpenTimes()
        {
            // Returns the configured open times as raw strings; they are not parsed here.
            return core.TableMgr.GlobalTable.GetGlobalCfg(1).m_oGuildBossOpenTime;
        }

        private void CalGuildBossRemainTime()
        {
            if (myGuild == null)
            {
                guildBossEndTime = 0;
                return;
            }

            // Stores an absolute end time, so the remaining time can later be found by subtracting
            // the current server time. For example, now = 1000 and a remaining 300 gives 1300.
            UInt32 now = core.GetRoughCurrentServerTime();

            guildBossEndTime = now + myGuild.m_dwGuildBossLastTime;
        }

        /// <summary>
        /// Uses the local clock from CSecTime and returns seconds elapsed since the window start.
        /// It returns 0 without a guild or outside the window. At 14:30:15, curTime is 52215 and
        /// the result is 52215 - 43200 = 9015. At 23:59:30, curTime is 86370, which exceeds 86340,
        /// so the result is 0.
        /// </summary>
        public uint GetRemainingTime()
        {
            UInt32 now = core.GetRoughCurrentServerTime();

            if (myGuild == null)
            {
                return 0;
            }

            CSecTime currentTime = CSecTime.GetCurTime();

            uint curHour = currentTime.GetAbsoluteHoursAfterDay();
            uint curMinute = currentTime.GetAbsoluteMinutesAfterHour();
            uint curSecond = currentTime.GetAbsoluteSecondsAfterMinute();

            uint startTime = startHour * 3600 + startMinute * 60;
            uint endTime = endHour * 3600 + endMinute * 60;

            uint curTime = curHour * 3600 + curMinute * 60 + curSecond;
            if (curTime < startTime || curTime > endTime)
            {
                return 0;
            }

            return curTime - startTime;
        }



        public bool IsBossFinishedToday()
        {
            if (myGuild == null)
            {
                return false;
            }

            // Finished means the boss has a start time set and no time left. With no start
            // recorded, the result is false.
            return myGuild.m_dwGuildBossStartTime != 0 && myGuild.m_dwGuildBossLastTime == 0;
        }

        public bool StartGuildBoss()
        {
            StartGuildBossArg arg = new StartGuildBossArg();

            return core.CallRpc(920, arg, false);
        }

        public bool ReviveHero(uint heroID)
        {
            // Takes a template from core keyed by the ePtcUDP value, like RequestSetMessage,
            // rather than constructing the protocol.
            PtcC2GReq_ReviveHero arg = (PtcC2GReq_ReviveHero)core.GetSendProtocolTemplate((UInt16)ePtcUDP.c2g_req_revive_hero);

            arg.m_dwRoleID = heroID;

            return core.SendProtocol(arg, false);
        }


        public void UpdateMyInfo(GetGuildBossStatusRes res)
        {
            // Copies only rank and damage from the reply; other fields of the reply are ignored
            // here.
            myBossRank = res.m_btRank;
            myBossDamage = res.m_qwDamage;
        }
        public bool TakeFinalBossReward()
        {
            TakeFinalBossRewardArg arg = new TakeFinalBossRewardArg();

            return core.CallRpc(877, arg, false);
        }
        public void SetNotifyGuildBossOpen(bool notify)
        {
            needNotify = notify;
        }
        public bool GetBossNotify()
        {
            return needNotify;
        }


        public bool RequestEnterGuildCamp(UInt32 heroID)
        {
            // Sends a single hero ID with a newly constructed protocol.
            PtcC2GReq_EnterGuildCampMap arg = new PtcC2GReq_EnterGuildCampMap();
            arg.m_dwHeroID = heroID;
            return core.SendProtocol(arg, false);
        }

        public bool RequestStartAnswerQuestion()
        {
            StartAnswerQuestionArg arg = new StartAnswerQuestionArg();
            return core.CallRpc(844, arg, false);
        }

        public bool RequestAnswerQuestion(bool isDoubleScore, string answer, uint questionID)
        {
            AnswerQuestionArg arg = new AnswerQuestionArg();
            arg.m_bIsDoubleScore = isDoubleScore;
            arg.m_strAnswer = answer;
            arg.m_dwQuestionID = questionID;
            return core.CallRpc(869, arg, false);
        }

        public bool GetGuildWarHistory()
        {
            GetGuildWarHistoryArg arg = new GetGuildWarHistoryArg();
            return core.CallRpc(1340, arg, false);
        }

        public bool RequestAnswerQuestionRankList()
        {
            GetAnswerQuestionRankListArg arg = new GetAnswerQuestionRankListArg();
            return core.CallRpc(841, arg, false);
        }

        public void SetQuestionRunning(bool run)
        {
            // Writes to the cached guild only. Without a guild the call does nothing, and
            // isQuestionRunning keeps returning false.
            if (myGuild != null)
                myGuild.m_bQuestionRunning = run;
        }


        public bool NeedNotifyQuestion()
        {
            return needNotifyQuestion;
        }

        public void SetNotifyQuestion(bool notify)
        {
            needNotifyQuestion = notify;
        }

        public bool isQuestionRunning()
        {
            if (myGuild == null)
                return false;
            else
                return myGuild.m_bQuestionRunning;
        }

        public List<string> GetQuestionOpentime()
        {
            return core.TableMgr.GlobalTable.GetGlobalCfg(1).m_oAnswerQuestionOpenTime;
        }

        /// <summary>
        /// Exposes the question stored by SetCurrentQuestion, which is null when none is active.
        /// </summary>
        public PtcM2CNtf_NewQuestion currentQuestion { get { return question; } }
        
        /// <summary>
        /// A null question clears the stamp to 0. Any other question records the current server
        /// time, so the elapsed time can keep growing locally.
        /// </summary>
        public void SetCurrentQuestion(PtcM2CNtf_NewQuestion ques)
        {
            this.question = ques;

            if (ques == null)
            {
                questionRecvTime = 0;
            }
            else
            {
                questionRecvTime = core.GetRoughCurrentServerTime();
            }
        }
            
        /// <summary>
        /// The result is the server-reported elapsed time at receipt plus the time since receipt.
        /// For example, m_dwElapseSeconds = 10, received at 5000 and now 5007 gives 17. The zero
        /// check also covers a null question, because SetCurrentQuestion sets both together.
        /// </summary>
        public uint GetCurrentQuestionElapseTime()
        {
            if (questionRecvTime == 0)
                return 0;

            uint now = core.GetRoughCurrentServerTime();

            uint elapsedTime = now - questionRecvTime;

            return question.m_dwElapseSeconds + elapsedTime;
        }


        public uint GetQuestionOpenLevel()
        {
            return core.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwGuildQuestionOpenLevel;
        }

        /// <summary>
        /// The guild level must reach the question open level from config row 1; the result is
        /// false without a guild.
        /// </summary>
        public bool IsQuestionFeatureOpened()
        {
            if (myGuild == null)
            {
                return false;
            }

            
                return GetQuestionOpenLevel() <= myGuild.m_dwLevel;
            
        }

        #region red-packet

        /// <summary>
        /// Client view of one red packet. The constructor fills it from the new-packet notice, and
        /// UpdateInfo later adds grab details.
        /// </summary>
        public class CRedPacket
        {
            public string m_strAccountName;

            public UInt64 m_qwRedPacketID;

            public UInt32 m_dwYuanBao;

            public UInt32 m_dwGiveTime;

            public bool m_bRandom;

            public bool m_bFinished;

            public List<GrabInfo> m_oGrabInfoList;
            public UInt32 m_dwTotalCount;
            public UInt32 m_dwLastCount;
            public UInt32 m_dwLastYuanBao;

            public CRedPacket(PtcM2CNtf_NewRedPacket ptc)
            {
                m_strAccountName = ptc.m_strAccountName;
                m_qwRedPacketID = ptc.m_qwRedPacketID;
                m_dwYuanBao = ptc.m_dwYuanBao;
                m_dwGiveTime = ptc.m_dwGiveTime;
                // Stored as the inverse of the notice's specified flag.
                m_bRandom = !ptc.m_bIsSpecified;
                // Starts with an empty grab list so callers can enumerate it before any grab
                // update. The counts stay 0 until UpdateInfo runs.
                m_oGrabInfoList = new List<GrabInfo>();
                m_bFinished = false;
            }

            public void UpdateInfo(PtcM2CNtf_GrabRedPacket ptc)
            {
                // Replaces the grab list reference rather than merging into it, and overwrites the
                // remaining counts.
                m_oGrabInfoList = ptc.m_oGrabInfoList;
                m_dwTotalCount = ptc.m_dwTotalCount;
                m_dwLastCount = ptc.m_dwLastCount;
                m_dwLastYuanBao = ptc.m_dwLastYuanBao;
            }

            public static int cmp(CRedPacket lhs, CRedPacket rhs)
            {
                // Orders by give time, oldest first. For example, 100 versus 250 gives -150.
                return (int)lhs.m_dwGiveTime - (int)rhs.m_dwGiveTime;
            }

        }
        /// <summary>
        /// Red packets keyed by packet ID; the key always comes from the notice's m_qwRedPacketID.
        /// </summary>
        private Dictionary<UInt64, CRedPacket> redPackets = new Dictionary<ulong, CRedPacket>();

        public void AddRedPacket(PtcM2CNtf_NewRedPacket ptc)
        {
            // A repeated notice replaces the entry with a fresh object, which discards earlier
            // grab info and resets the finished flag.
            if (redPackets.ContainsKey(ptc.m_qwRedPacketID))
            {
                redPackets[ptc.m_qwRedPacketID] = new CRedPacket(ptc);
            }
            else
            {
                redPackets.Add(ptc.m_qwRedPacketID, new CRedPacket(ptc));
            }
        }

        public void UpdateRedPacket(PtcM2CNtf_GrabRedPacket ptc)
        {
            // Grab updates for IDs that are not stored are ignored.
            if (redPackets.ContainsKey(ptc.m_qwRedPacketID))
            {
                redPackets[ptc.m_qwRedPacketID].UpdateInfo(ptc);
            }
        }

        public void FinishRedPacket(UInt64 rpID)
        {
            // Only marks the packet; RefleshRedPacket removes finished entries later.
            if (redPackets.ContainsKey(rpID))
            {
                redPackets[rpID].m_bFinished = true;
            }
        }
        public void RemoveRedPacket(UInt64 rpID)
        {
            if (redPackets.ContainsKey(rpID))
            {
                redPackets.Remove(rpID);
            }
        }

        public List<CRedPacket> GetRedPackets()
        {
            // Builds a new list on each call, but the entries are the shared stored objects,
            // sorted by give time.
            List<CRedPacket> ret = new List<CRedPacket>();
                     
            foreach (var p in redPackets)
            {
                ret.Add(p.Value);
            }

            ret.Sort(CRedPacket.cmp);

            return ret;
        }

        public CRedPacket GetRedPacket(UInt64 rpID)
        {
            CRedPacket rp;

            // TryGetValue leaves rp null when the ID is missing, so callers get null.
            redPackets.TryGetValue(rpID, out rp);

            return rp;
        }

        public void RefleshRedPacket()
        {
            // Finished IDs are collected first and removed afterwards, because removing from a
            // Dictionary while enumerating it throws InvalidOperationException.
            List<UInt64> toBeRemove = new List<ulong>();
            List<UInt64> keyList = redPackets.Keys.ToList();

            foreach (var id in keyList)
            {
                CRedPacket rp = redPackets[id];
                if (rp.m_bFinished)
                {
                    toBeRemove.Add(rp.m_qwRedPacketID);
                }               
            }

            foreach (var id in toBeRemove)
            {
                RemoveRedPacket(id);
            }
        }

        public int NumRedPacketCanGrab
        {
            get
            {
                // Counts every stored packet, finished ones included, so the result equals
                // redPackets.Count.
                int count = 0;

                foreach (var ele in redPackets)
                {
                    ++count;
                }

                return count;
            }
        }


        public bool ReqGiveRedPacket(bool isRandom, uint fraction, uint yuanbao, UInt64 assignID)
        {
            GiveRedPacketArg arg = new GiveRedPacketArg();

            arg.m_bIsRandom = isRandom;
            arg.m_dwFraction = fraction;
            arg.m_dwYuanBao = yuanbao;
            arg.m_qwAssignID = assignID;

            // Returns whether the request was sent; the local red-packet dictionary is not
            // touched.
            return core.CallRpc(848, arg);
           
        }

        public bool ReqGrabRedPacket(UInt64 id)
        {
            GrabRedPacketArg arg = new GrabRedPacketArg();
            arg.m_qwRedPacketID = id;

            return core.CallRpc(849, arg);
        }

        public bool ReqWithdrawRedPacket(UInt32 yuanbao)
        {
            WithdrawRedPacketArg arg = new WithdrawRedPacketArg();
            arg.m_dwYuanBao = yuanbao;

            return core.CallRpc(860, arg);
        }

        public bool ReqGetRedPacketRank(ERedPacketRankType type)
        {
            GetRedPacketRankArg arg = new GetRedPacketRankArg();
            arg.m_eRedPacketRankType = type;

            return core.CallRpc(911, arg);
        }

        #endregion

        #region 公会战

        /// <summary>
        /// Rebuilt from scratch on each ProcessGuildWarInfo call and then posted.
        /// </summary>
        private CGuildWarInfoMessage guildWarInfoMessage;

        /// <summary>
        /// Recomputed by ProcessGuildWarInfo and read by IsInCandidate.
        /// </summary>
        private bool isSelfInCandidate = false;

        /// <summary>
        /// Public field with initial value 17. It is not written elsewhere in this class; SetPos
        /// updates the message's own currentStage instead.
        /// </summary>
        public int currentStage = 17;

        public bool IsInCandidate()
        {
            return isSelfInCandidate;
        }


        public bool ReqGetGuildWarInfo()
        {
            // The local variable shadows the field but holds the same value through GetGuildData.
            // Nothing is sent without a guild.
            GuildClientData myGuild = GetGuildData();

            if (myGuild == null)
                return false;

            GetGuildWarInfoArg arg = new GetGuildWarInfoArg();
            arg.m_qwAccountID = core.Account.AccountInfo.m_qwAccountID;
            arg.m_qwGuildID = myGuild.m_qwGuildID;

            return core.CallRpc(1011, arg);
        }


        public bool AddMyChallengeInfoToRec(ClientGuildRecord rec)
        {
            GuildClientData myGuild = GetGuildData();

            if (myGuild == null)
                return false;

            // Adds a zero-YuanBao entry keyed by the own guild ID, so call it at most once per
            // record.
            ChallengeInfo info = new ChallengeInfo();
            info.m_dwYuanBao = 0;
            info.m_qwGuildID = myGuild.m_qwGuildID;
            info.m_strGuildName = myGuild.m_strGuildName;

            rec.m_oChallengeList.Add(info.m_qwGuildID, info);

            return true;
        }

        public bool AddYuanbaoToMyChallengeInfo(ClientGuildRecord rec, uint yuanbao)
        {
            GuildClientData myGuild = GetGuildData();

            if (myGuild == null)
                return false;

            bool hit = false;

            // Adds the amount to the own guild's existing entry. It returns false without a guild
            // or when no entry for the own guild exists; no entry is created.
            foreach (var v in rec.m_oChallengeList)
            {
                if (v.Key == myGuild.m_qwGuildID)
                {
                    v.Value.m_dwYuanBao += yuanbao;
                    hit = true;
                    break;
                }
            }
            if (!hit)
            {
                return false;
            }

            return hit;

        }

        /// <summary>
        /// Lowers msg.currentStage to the stage of slot p. Slots 0-7 map to EGWS_16, 8-11 to
        /// EGWS_8, 12-13 to EGWS_4, 14 to EGWS_2, and anything else, such as the winner's 16, to
        /// EGWS_1. Because Math.Min is used, the final stage is the smallest enum value over all
        /// filled slots.
        /// </summary>
        private void SetPos(ref WarInfo oInfo, ClientGuildRecord nRec, int p, CGuildWarInfoMessage msg, bool isChallengeWinner,
            bool isFail, bool isGambledByMe, bool isBeingChallengedByMe, bool isFighted)
        {
            if (p <= 7)
            {
                msg.currentStage = System.Math.Min(msg.currentStage, (int)eGuildWarStage.EGWS_16);

            }
            else if (8 <= p && p <= 11)
            {
                msg.currentStage = System.Math.Min(msg.currentStage, (int)eGuildWarStage.EGWS_8);
            }
            else if (p == 12 || p == 13)
            {
                msg.currentStage = System.Math.Min(msg.currentStage, (int)eGuildWarStage.EGWS_4);
            }
            else if (p == 14)
            {
                msg.currentStage = System.Math.Min(msg.currentStage, (int)eGuildWarStage.EGWS_2);
            }
            else
            {
                msg.currentStage = System.Math.Min(msg.currentStage, (int)eGuildWarStage.EGWS_1);
            }


            // The WarInfo is created on the first use of a slot and bound to that record. Later
            // calls for the same slot overwrite the flags but keep the first record.
            if (oInfo == null)
            {
                oInfo = new WarInfo();
                oInfo.rec = nRec;
            }

            oInfo.isChallengeWinner = isChallengeWinner;
            oInfo.isFail = isFail;
            // isWin is always the inverse of isFail.
            oInfo.isWin = !isFail;
            oInfo.isGambledByMe = isGambledByMe;
            oInfo.isBeingChallengedByMe = isBeingChallengedByMe;
            oInfo.isFighted = isFighted;
            
        }

        public static int cmpChallengeInfo(ChallengeInfo lhs, ChallengeInfo rhs)
        {
            // Orders by YuanBao, highest first.
            return (int)rhs.m_dwYuanBao - (int)lhs.m_dwYuanBao;
        }

        /// <summary>
        /// Returns up to three top entries by YuanBao, followed by the own guild's entry, or a
        /// blank one if absent. The own entry can therefore appear twice. For example, 50, 40, 30
        /// and 20, with own 20, gives 50, 40, 30, 20. It returns null without a guild.
        /// </summary>
        public List<ChallengeInfo> GetTopThreeChallengeAndSelf(ClientGuildRecord rec)
        {
            GuildClientData data = GetGuildData();
            if (data == null)
                return null;
            ulong myGuildID = data.m_qwGuildID;
            var allChallenge = new List<ChallengeInfo>();
            ChallengeInfo myInfo = null;
            foreach (var elem in rec.m_oChallengeList)
            {
                if (elem.Key == myGuildID)
                    myInfo = elem.Value;
                allChallenge.Add(elem.Value);
            }

            allChallenge.Sort(cmpChallengeInfo);

            if (allChallenge.Count > 3)
            {
                allChallenge.RemoveRange(3, allChallenge.Count - 3);
            }

            if(myInfo == null)
            {
                myInfo = new ChallengeInfo();
            }

            allChallenge.Add(myInfo);

            return allChallenge;
        }

        /// <summary>
        /// Takes bits 8-15 of each packed position as a level and returns the highest one, or 0 for
        /// an empty list. For example, 0x0302 gives level 3.
        /// </summary>
        public uint GetMaxLevelFromPositions(List<uint> positions)
        {
            uint max = 0;

            for (int i = 0; i < positions.Count; ++i)
            {
                uint pos = positions[i];
                uint lv = (pos & 0xFF00) >> 8;
                if (lv > max)
                    max = lv;
            }

            return max;
        }



        /// <summary>
        /// Turns the server's packed positions into bracket slots in rec1, rec2 and winner, then
        /// sets the own-candidate flag, colours and peers, and posts the message. The caller must
        /// be in a guild, because the guild ID is read without a null check.
        /// </summary>
        public void ProcessGuildWarInfo(GetGuildWarInfoRes res)
        {
            // transBase, indexed by lv - 1, is an offset added to basePos to give a rec1 slot.
            // ladderBase, indexed by basePos, gives a rec2 slot directly.
            int[] transBase = { -1, 7, 11, 13 };
            int[] ladderBase = { 0, 0, 14, 12, 13, 8, 9, 10, 11, 0, 1, 2, 3, 4, 5, 6, 7 };
            UInt64 myGuildID = GetGuildData().m_qwGuildID;

            guildWarInfoMessage = new CGuildWarInfoMessage();


            guildWarInfoMessage.dwWarID = res.m_dwWarID;

            foreach (var elekv in res.m_oGuildList)
            {
                var ele = elekv.Value;

                // Each guild's highest level is found first, so isFighted can tell earlier rounds
                // from its current one.
                uint maxLv = GetMaxLevelFromPositions(ele.m_oPosition);

                for (int j = 0; j < ele.m_oPosition.Count; ++j)
                {
                    var pos = ele.m_oPosition[j];


                    // Packed layout: bits 0-7 are the base position, bits 8-15 the level, bits
                    // 16-23 the fail flag and bits 24-31 the challenge-win flag.
                    uint basePos = pos & 0xFF;
                    uint lv = (pos & 0xFF00) >> 8;
                    bool isFail = ((pos & 0xFF0000) != 0);//是lose的意思。
                    bool isChallengeWinner = ((pos & 0xFF000000) != 0);//挑战赢了
                    bool isGambledByMe = (res.m_qwGambleGuildID == ele.m_qwGuildID);
                    bool isBeingChallengedByMe = (ele.m_oChallengeList.ContainsKey(myGuildID));
                    // Every position below the guild's highest level counts as fought. At the
                    // highest level, it counts as fought only if the guild failed.
                    bool isFighted = lv < maxLv ? true : isFail;
                    // Level 5 goes to the single winner slot with p = 16, which SetPos maps to
                    // EGWS_1.
                    if (lv == 5)
                    {
                        SetPos(ref guildWarInfoMessage.winner, ele, 16,
                        guildWarInfoMessage,
                        isChallengeWinner,
                        isFail,
                        isGambledByMe,
                        isBeingChallengedByMe,
                        isFighted);

                    }
                    else
                    {
                        // Subtraction binds tighter than shift, so this is (1 << (lv - 1)) *
                        // basePos. For lv 2 and basePos 3, 2 * 3 = 6 ≤ 8, so the rec1 slot is 3 +
                        // transBase[1] = 10. For lv 1 and basePos 5, the slot is 5 - 1 = 4.
                        if ((uint)((1 << (int)lv - 1) * (int)basePos) <= 8)
                        {
                            int posTrans = (int)basePos + transBase[lv - 1];

                            SetPos(ref guildWarInfoMessage.rec1[posTrans], ele, posTrans,
                            guildWarInfoMessage,
                            isChallengeWinner,
                            isFail,
                            isGambledByMe,
                            isBeingChallengedByMe,
                            isFighted);

                        }
                        else
                        {
                            // Used when the product exceeds 8. For example, lv 1 and basePos 9
                            // gives 9 > 8, so the slot is ladderBase[9] = 0 in rec2.
                            int ladderTrans = ladderBase[basePos];
                            SetPos(ref guildWarInfoMessage.rec2[ladderTrans], ele, ladderTrans,
                            guildWarInfoMessage,
                            isChallengeWinner,
                            isFail,
                            isGambledByMe,
                            isBeingChallengedByMe,
                            isFighted);

                        }



                    }
                }
            }

            isSelfInCandidate = false;

            UInt64 myGID = GetGuildData().m_qwGuildID;

            // The own guild counts as still in the running if any slot it holds in either bracket
            // has not fought yet. Only indices 0-14 are scanned, so winner is not included.
            for (int i = 0; i < 15; ++i)
            {
                if (guildWarInfoMessage.rec1[i] != null && guildWarInfoMessage.rec1[i].isFighted == false
                    && guildWarInfoMessage.rec1[i].rec.m_qwGuildID == myGID)
                {
                    isSelfInCandidate = true;
                    break;
                }

                if (guildWarInfoMessage.rec2[i] != null && guildWarInfoMessage.rec2[i].isFighted == false
                    && guildWarInfoMessage.rec2[i].rec.m_qwGuildID == myGID)
                {
                    isSelfInCandidate = true;
                    break;
                }
            }

            // Only indexes where both rec1[i] and rec2[i] exist get a colour or a peer. Even slots
            // are red and odd slots are not, so the pairs are (0,1), (2,3) and so on.
            for (int i = 0; i < 15; ++i)
            {
                if (guildWarInfoMessage.rec1[i] == null || guildWarInfoMessage.rec2[i] == null)
                {
                    continue;
                }

                if ((i & 0x1) == 0)
                {
                    guildWarInfoMessage.rec1[i].isRed = true;
                    guildWarInfoMessage.rec2[i].isRed = true;
                }
                else
                {
                    guildWarInfoMessage.rec1[i].isRed = false;
                    guildWarInfoMessage.rec2[i].isRed = false;
                }

                if (i < 14)
                {
                    // Gives the other slot of the pair; for example, 6 pairs with 7 and 7 with 6.
                    int peerIndex = i % 2 == 0 ? i + 1 : i - 1;

                    if (guildWarInfoMessage.rec1[peerIndex] != null)
                    {
                        guildWarInfoMessage.rec1[i].recPeer = guildWarInfoMessage.rec1[peerIndex].rec;
                    }

                    if (guildWarInfoMessage.rec2[peerIndex] != null)
                    {
                        guildWarInfoMessage.rec2[i].recPeer = guildWarInfoMessage.rec2[peerIndex].rec;
                    }

                    
                }
                else
                {
                    // Here i is 14, and slot 14 in each bracket takes the other bracket's slot 14
                    // as its peer.
                    guildWarInfoMessage.rec1[14].recPeer = guildWarInfoMessage.rec2[i].rec;
                    guildWarInfoMessage.rec2[14].recPeer = guildWarInfoMessage.rec1[i].rec;
                }


           }

            // Slot 14 is even and was marked red in both brackets. This makes rec2's slot 14
            // non-red so the two sides differ.
            if (guildWarInfoMessage.rec2[14] != null)
            {
                guildWarInfoMessage.rec2[14].isRed = false;
            }

            core.MessageDispatcher.PostMessage(guildWarInfoMessage);
        }
        public void Process(GetGuildWarInfoRes serverInfo)
        {
            // allWars parses the reply itself, and the allWars object is then posted as the
            // message.
            allWars.Process(serverInfo);
            core.MessageDispatcher.PostMessage(allWars);
        }


        /// <summary>
        /// Copies round 0 into the last round slot and sets the week count to the last index. It
        /// needs a non-null serverInfo.
        /// </summary>
        public void TestChampion()
        {
            allWars.rounds[GuildAllWars.MaxRoundCount - 1] = allWars.rounds[0];
            allWars.serverInfo.m_dwWeeks = (uint)GuildAllWars.MaxRoundCount - 1;
        }

        public bool ReqGetWarStatus()
        {
            GuildClientData myGuild = GetGuildData();

            if (myGuild == null)
                return false;

            GetGuildWarStatusArg arg = new GetGuildWarStatusArg();
            arg.m_qwGuildID = myGuild.m_qwGuildID;
            arg.m_qwAccountID = core.Account.AccountInfo.m_qwAccountID;

            // Sends the own guild and account; nothing is sent without a guild.
            return core.CallRpc(986, arg);
        }

        public bool ReqEnterWar(uint mapID, List<uint> heros)
        {
            PtcC2GReq_EnterGuildWarMap arg = new PtcC2GReq_EnterGuildWarMap();
            arg.m_dwMapID = mapID;
            arg.m_oHeroID = heros;
            return core.SendProtocol(arg);
        }

        public bool ReqGetWarRank(EGuildWarRankType type, UInt64 redGuildID, UInt64 blueGuildID)
        {
            // Sends the account, the rank type and redGuildID as the guild ID.
            GetGuildWarRankArg arg = new GetGuildWarRankArg();
            arg.m_qwAccountID = core.Account.AccountInfo.m_qwAccountID;
            arg.m_eRankType = type;
            arg.m_qwGuildID = redGuildID;

            return core.CallRpc(1001, arg);
        }

        public bool ReqChallengeGuild(UInt64 guildID)
        {
            PtcC2MReq_ChallengeGuild arg = new PtcC2MReq_ChallengeGuild();
            arg.m_qwGuildID = guildID;
            return core.SendProtocol(arg);
        }

        public bool ReqAddChallengeYuanBao(uint yuanbao)
        {
            PtcC2GReq_AddChallengeYuanBao arg = new PtcC2GReq_AddChallengeYuanBao();
            arg.m_dwYuanBao = yuanbao;
            return core.SendProtocol(arg);

        }

        public bool ReqGamble(uint yuanbao, UInt64 guildID)
        {
            PtcC2GReq_GambleGuildWar arg = new PtcC2GReq_GambleGuildWar();
            arg.m_dwYuanBao = yuanbao;
            arg.m_qwTargetGuildID = guildID;
            return core.SendProtocol(arg);
        }

        public bool ReqAddRewardAmount(UInt64 accountID)
        {
            AddGuildWarRewardAmountArg arg = new AddGuildWarRewardAmountArg();
            arg.m_qwAccountID = accountID;
            return core.CallRpc(983, arg);
        }

        public bool ReqSubRewardAmount(UInt64 accountID)
        {
            SubGuildWarRewardAmountArg arg = new SubGuildWarRewardAmountArg();
            arg.m_qwAccountID = accountID;
            return core.CallRpc(984, arg);
        }

        public bool ReqGetWarResult(UInt64 guildID)
        {
            GetGuildWarResultArg arg = new GetGuildWarResultArg();
            arg.m_qwGuildID = guildID;
            return core.CallRpc(985, arg);
        }

        public bool ReqGetWarReport()
        {
            GetGuildWarReportArg arg = new GetGuildWarReportArg();
            return core.CallRpc(998, arg);
        }

        #endregion

        #region bowangqun
        /// <summary>
        /// Lets a consumer acknowledge a team change for one side, so the next IsMyUnitUpdated or
        /// IsEnemyUnitUpdated call reports false until the team changes again.
        /// </summary>
        public void ClearUpdateFlag(bool isMine)
        {
            if (isMine)
            {
                myUnitsUpdated = false;
            }
            else
            {
                enemyUnitsUpdated = false;
            }
        }

        public List<CUnit> GetMyUnits()
        {
            return m_myUnits;
        }

        public void ResetMyUnits()
        {
            // Clears the list in place, so holders of the same list see it empty, and raises the
            // update flag. It does nothing before the first ResetTeam.
            if (m_myUnits != null)
            {
                m_myUnits.Clear();
                myUnitsUpdated = true;
            }

        }

        public void ResetEnemyUnits()
        {
            if (m_enemyUnits != null)
            {
                m_enemyUnits.Clear();
                enemyUnitsUpdated = true;
            }
        }

        public List<CUnit> GetEnemyUnits()
        {
            return m_enemyUnits;
        }

        public bool IsMyUnitUpdated()
        {
            return myUnitsUpdated;
        }

        public bool IsEnemyUnitUpdated()
        {
            return enemyUnitsUpdated;
        }

        /// <summary>
        /// The stored list is replaced, and the flag set, when counts differ or any slot's
        /// references differ. Because the reference test comes first, the account and template
        /// comparisons only run on the same object, and a slot where one side is null never gets
        /// dereferenced. When nothing changes, the old list and flag stay as they were.
        /// </summary>
        private void resetTeam(ref List<CUnit> m_units, List<CUnit> units, ref bool unitsUpdated)
        {
            if (m_units == null || m_units.Count != units.Count)
            {
                m_units = units;
                unitsUpdated = true;
                return;
            }

            for (int i = 0; i < m_units.Count; ++i)
            {
                if (m_units[i] != null || units[i] != null)
                {
                    if (m_units[i] != units[i] || m_units[i].AccountID != units[i].AccountID ||
                        m_units[i].HeroInfo.m_dwTemplateID != units[i].HeroInfo.m_dwTemplateID)
                    {
                        m_units = units;
                        unitsUpdated = true;
                        break;
                    }
                }
            }
        }

        //检查单位列表中是否有相同ID
        [System.Diagnostics.Conditional("DEBUG")]
        private void CheckUnitTeam(List<CUnit> units)
        {
            // Runs only in builds with DEBUG defined, because of the Conditional attribute. It
            // logs a critical line for each repeated UnitID and skips null units.
            System.Collections.Generic.List<UInt32> uIDs = new System.Collections.Generic.List<UInt32>();

            for (int i = 0; i < units.Count; ++i)
            {
                if (null != units[i])
                {
                    if (uIDs.Contains(units[i].UnitID))
                    {
                        CLogProcessor.Instance().LOG_CRI(string.Format("CheckUnitTeam: id repeat, index ={0}, id={1}, pre={2}", i, units[i].UnitID, uIDs.ToString()));
                    }
                    uIDs.Add(units[i].UnitID);
                }
            }
        }

        /// <summary>
        /// Maps each player to the scene's hero unit and moves the own account to index 0, keeping
        /// the others in order. For example, [A, me, B] becomes [me, A, B]. Whatever the scene
        /// lookup returns is added as is, so null entries can appear.
        /// </summary>
        private List<CUnit> GetUnits(List<WarPlayerInfo> team)
        {
            UInt64 myaccountId = core.Account.AccountInfo.m_qwAccountID;

            List<CUnit> units = new List<CUnit>();
            for (int i = 0; i < team.Count; ++i)
            {
                CUnit unit = core.Scene.GetHeroUnitByAccountID(team[i].m_qwAccountID);

                if (team[i].m_qwAccountID == myaccountId)
                {
                    units.Insert(0, unit);
                }
                else
                {
                    units.Add(unit);
                }
            }

            return units;
        }
        public void ResetTeam(List<WarPlayerInfo> myTeam, List<WarPlayerInfo> enemyTeam)
        {
            // Each side is rebuilt and compared separately, so only a changed side raises its
            // flag.
            List<CUnit> myUnit = GetUnits(myTeam);
            resetTeam(ref m_myUnits, myUnit, ref myUnitsUpdated);
            List<CUnit> enemyUnit = GetUnits(enemyTeam);
            resetTeam(ref m_enemyUnits, enemyUnit, ref enemyUnitsUpdated);



        }

        /// <summary>
        /// Both lists stay null until the first ResetTeam.
        /// </summary>
        private List<CUnit> m_myUnits;
        private List<CUnit> m_enemyUnits;
        // record team unit updated
        private bool myUnitsUpdated = true;
        /// <summary>
        /// Both flags start true, so the first check reports an update before any team is set.
        /// </summary>
        private bool enemyUnitsUpdated = true;  
        #endregion

        public bool ReviveHeroOutSideWar(uint roleID)
        {
            PtcC2GReq_ReviveGuildWarHeroOutside arg = new PtcC2GReq_ReviveGuildWarHeroOutside();

            arg.m_dwRoleID = roleID;

            return core.SendProtocol(arg, false);
        }

        public bool ReqGetGuildFightingGradeRank()
        {
            GetGuildFightingGradeRankArg arg = new GetGuildFightingGradeRankArg();
            // Dereferences GetGuildData() directly, so the caller must be in a guild.
            arg.m_qwGuildID = GetGuildData().m_qwGuildID;
            return core.CallRpc(1009, arg);
        }

        /// <summary>
        /// Returns 0 without a guild. ReqIsGuildWarFighting relies on this 0 to skip sending.
        /// </summary>
        public ulong GetMyGuildID()
        {
            if (null != myGuild)
                return myGuild.m_qwGuildID;
            else
                return 0;
        }

        /// <summary>
        /// Returns 0 until war info has been received.
        /// </summary>
        public ulong GetGuildIDGambledByMe()
        {
            if (null != allWars.serverInfo)
                return allWars.serverInfo.m_qwGambleGuildID;
            else
                return 0;
        }

        public bool ReqIsGuildWarFighting()
        {
            IsGuildWarFightingArg arg = new IsGuildWarFightingArg();
            arg.m_qwGuildID = GetMyGuildID();
            if (0 == arg.m_qwGuildID)
                return false;

            return core.CallRpc(975, arg);
        }

        /// <summary>
        /// Returns -1 before war info is received; otherwise it returns m_dwWeeks cast to int.
        /// </summary>
        public int GetWeekdayIndex()
        {
            if (null == allWars.serverInfo)
                return -1;
            return (int)allWars.serverInfo.m_dwWeeks;
        }
    }
}
