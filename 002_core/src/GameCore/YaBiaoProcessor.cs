/*
 * Client-side logic for the escort (YaBiao) and robbery (JieBiao) feature. It works from one
 * YaBiaoData snapshot that holds up to four escort cars, keyed by slot 0 to 3. Car settings are
 * looked up in a table built lazily from the BiaoChe config, keyed by car level and by the team's
 * average hero level. Those settings drive the remaining-time, progress and reward figures.
 * Request methods check the local snapshot, then send a protocol and return only whether the send
 * succeeded. The snapshot is replaced when UpdateYaBiaoData is called. Init and UnInit start and
 * stop the bound rob-times timer and must be called in pairs.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class YaBiaoProcessor
    {
        CCore                     m_pCore;
        CAccount                  m_pAccount;
        /// <summary>
        /// Replaced wholesale by the constructor and by UpdateYaBiaoData.
        /// GetJieBiaoRecoverRemainTime also writes into it directly.
        /// </summary>
        YaBiaoData                m_pData = new YaBiaoData();     // 用户的押镖数据
        /// <summary>
        /// Maximum rob times indexed by VIP level, copied from config row 1 in the constructor and
        /// read by GetMaxRobTimes.
        /// </summary>
        List<int>                 m_nMaxRobTimes = new List<int>();
        /// <summary>
        /// Cost of each successive rob-target refresh, indexed by refresh count. GetNewJieBiaoCost
        /// clamps the index into this list.
        /// </summary>
        List<int>                 m_nNewJieBiaoCost = new List<int>();
        /// <summary>
        /// Three dictionaries, one per car level 1 to 3 (index level-1), each keyed by hero level.
        /// The array stays null until _InitBiaoCheCfgMgr first runs.
        /// </summary>
        Dictionary<uint, BiaoCheCfg>[] m_oBiaoCheCfgMgr;
        CYaBiaoRobTimesUpdateTimer m_pUpdateRobTimesTimer = new CYaBiaoRobTimesUpdateTimer();
        
        public YaBiaoProcessor(CCore pCore, YaBiaoData oData)
        {
            m_pCore = pCore;
            m_pAccount = pCore.Account;
            // The passed object is kept as is, not cloned, so later changes to it are seen here.
            m_pData = oData;

            // Only config row 1 is read. Its lists are copied into local int lists so lookups do
            // not go back to the table.
            YaBiaoCfg oConfig = m_pCore.TableMgr.YaBiaoTable.GetYaBiaoCfg(1);
            m_nMaxRobTimes.Clear();
            for (int i = 0; i < oConfig.m_oVipMaxRobTimes.Count; ++i)
            {
                m_nMaxRobTimes.Add((int)oConfig.m_oVipMaxRobTimes[i]);
            }
            m_nNewJieBiaoCost.Clear();
            for (int i = 0; i < oConfig.m_oNewJieBiaoCost.Count; ++i)
            {
                m_nNewJieBiaoCost.Add(oConfig.m_oNewJieBiaoCost[i]);
            }

            // The timer is only bound here; it is not scheduled until Init calls SetTimer.
            m_pUpdateRobTimesTimer.Bind(this);
        }

        /// <summary>
        /// Builds the lookup once, on first use from GetBiaoCheCfg. The null check makes repeated
        /// calls free.
        /// </summary>
        void _InitBiaoCheCfgMgr()
        {
            if (m_oBiaoCheCfgMgr != null)
                return;
            m_oBiaoCheCfgMgr = new Dictionary<uint, BiaoCheCfg>[3];
            for (int i = 0; i < 3; ++i)
            {
                m_oBiaoCheCfgMgr[i] = new Dictionary<uint, BiaoCheCfg>();
            }
            // The SortedDictionary enumerates in ascending id order. If two rows share a car level
            // and hero level, the one with the higher id overwrites the earlier one.
            SortedDictionary<uint, BiaoCheCfg>.Enumerator iter = m_pCore.TableMgr.BiaoCheTable.GetAllBiaoCheCfg().GetEnumerator();
            while (iter.MoveNext())
            {
                BiaoCheCfg cfg = iter.Current.Value;
                // Levels outside 1 to 3 would index past the three-element array, so those rows
                // are logged and skipped.
                if (cfg.m_dwBiaoCheLevel < 1 || cfg.m_dwBiaoCheLevel > 3)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("wrong biaoche level in biaoche.txt id = {0}", iter.Current.Key);
                    continue;
                }
                m_oBiaoCheCfgMgr[cfg.m_dwBiaoCheLevel - 1][cfg.m_dwHeroLevel] = cfg;
            }
        }

        /// <summary>
        /// 初始化押镖的模块
        /// </summary>
        public void Init()
        {
            // Ticks every 1000 ms with the given repeat count and offset 0. UnInit must kill this
            // timer, or it keeps firing after the module is gone.
            m_pCore.TimerMgr.SetTimer(m_pUpdateRobTimesTimer, "YaBiaoProcessor, m_pUpdateRobTimesTimer", 1000, 268435455, 0);
        }

        /// <summary>
        /// 反注册的时候释放部分资源
        /// </summary>
        public void UnInit()
        {
            // 移除所有的定时器
            m_pCore.TimerMgr.KillTimer(m_pUpdateRobTimesTimer);
        }

        /// <summary>
        /// Asks the server to refresh only when rob times have been used and at least 3600 seconds
        /// have passed since the recovery start. For example, start 1000 and now 4600 triggers a
        /// refresh.
        /// </summary>
        public void RequestIfRobNotZero()
        {
            if (m_pData.m_btRobTimes <= 0)
                return;

            // uint arithmetic: if now were earlier than m_dwStartAddSecond, the difference would
            // wrap to a large value and still pass the check.
            uint now = m_pCore.GetRoughCurrentServerTime();
            if (now - m_pData.m_dwStartAddSecond >= 3600)
            {
                RequestRefreshYaBiaoData();
            }
        }

        // 手动发送刷新协议
        public void RequestRefreshYaBiaoData()
        {
            PtcC2GReq_ReFreshYaBiaoData oPtc = new PtcC2GReq_ReFreshYaBiaoData();
            m_pCore.SendProtocol(oPtc, false);
        }    

        /// <summary>
        /// Convenience overload for a car. A null car gives null, and so does a car with no
        /// matching config.
        /// </summary>
        public BiaoCheCfg GetBiaoCheCfg(BiaoChe bc)
        {
            if (bc == null)
                return null;
            return GetBiaoCheCfg((uint)bc.m_btBiaoCheLevel, bc.m_oHuBiaoTeamInfo);
        }

        /// <summary>
        /// 查表获得镖车的相关数据
        /// </summary>
        /// <returns>查询的时候将返回的结果赋值给result</returns>
        public BiaoCheCfg GetBiaoCheCfg(uint nLevel, List<HeroInfo> hios)
        {
            // Must run first, because m_oBiaoCheCfgMgr is null until it does.
            _InitBiaoCheCfgMgr(); 
            // 判断镖车的等级是否合法
            if (nLevel <= 0 || nLevel > 3)
                return null;

            uint avgLevel = 0;
            foreach (var hio in hios)
            {
                avgLevel += hio.m_wLevel;
            }
            // The hero level sum is divided by 4 whatever the team size. Levels 40, 42, 44 and 46
            // give 172/4 = 43, while three heroes at 40 give 120/4 = 30.
            avgLevel /= 4;
            if (avgLevel <= 0)
                avgLevel = 1;
            // Clamped to 1..150 so the key stays within the hero level range the table is expected
            // to hold.
            if (avgLevel > 150)
                avgLevel = 150;
            // 这里只会在编辑器的时候出错，而且也不需要报错，只需要返回空的结果即可
            if (!m_oBiaoCheCfgMgr[nLevel - 1].ContainsKey(avgLevel))
                return null;

            return m_oBiaoCheCfgMgr[nLevel - 1][avgLevel];
        }

        /// <summary>
        /// 构造一个测试使用的 HeroInfo
        /// </summary>
        public List<HeroInfo> NewHeroInfoList()
        {
            List<HeroInfo> hios = new List<HeroInfo>();
            return hios;
        }

        public void debug()
        {
        }

        // 查询某一个押镖车的剩余时间
        public uint GetYaBiaoRemainTime(byte bSlot)
        {
            BiaoChe pBiaoChe = GetBiaoChe(bSlot);
            if (pBiaoChe == null)
            {
                return 0;
            }
            // The level, start time and team are passed explicitly, so the same calculation can be
            // used for data that is not a stored car.
            uint remain = GetRemainTime(pBiaoChe.m_btBiaoCheLevel, pBiaoChe.m_dwStartTime, pBiaoChe.m_oHuBiaoTeamInfo);
            return remain;
        }

        /// <summary>
        /// 计算一个镖车的处理剩余时间
        /// 特意设计这个函数，是为了做表现的时候更加的灵活，不用依赖数据中的状态
        /// 实现表现的功能
        /// </summary>
        public uint GetRemainTime(byte biaoCheLevelm, uint startTime, List<HeroInfo> hios)
        {
            uint now = m_pCore.GetRoughCurrentServerTime();
            // 押镖车的配置
            BiaoCheCfg cfg = GetBiaoCheCfg(biaoCheLevelm, hios);
            if (cfg == null)
            {
                return 0;
            }

            // End time is start plus the configured duration. A start of 1000 with a duration of
            // 600 ends at 1600, so at now = 1300 the result is 300. A missing config also returns
            // 0, which callers read the same as finished.
            uint endTime = cfg.m_dwYaBiaoTime + startTime;
            if (now >= endTime)
                return 0; // 已经完成

            return endTime - now;
        }

        /// <summary>
        ///  返回已经固定下来的镖车模型。
        /// </summary>
        public List<uint> GetNotAvailableHeors()
        {
            // Gathers hero ids from the YaBiao team of every occupied slot 0 to 3. Ids are
            // appended without removing duplicates.
            List<uint> notAvailable = new List<uint>();
            for (int i = 0; i < 4; ++i)
            {
                BiaoChe pBiaoChe = GetBiaoChe((byte)i);
                if (pBiaoChe == null)
                {
                    continue;
                }

                notAvailable.AddRange(pBiaoChe.m_oYaBiaoTeam.m_oHeros);
            }

            return notAvailable;
        }

        /// <summary>
        /// 获取镖车当前的进度信息
        /// 返回值 0  ~ 1 之间
        /// </summary>
        public float GetYabiaoFinishRate(byte slot)
        {
            BiaoChe pBiaoChe = GetBiaoChe(slot);
            if (pBiaoChe == null)
            {
                return 0.0f;
            }

            uint now = m_pCore.GetRoughCurrentServerTime();
            BiaoCheCfg cfg = GetBiaoCheCfg(pBiaoChe);
            if (cfg == null)
            {
                return 0.0f;
            }

            if (now < pBiaoChe.m_dwStartTime)
            {
                return 0.0f;
            }
            
            // Elapsed time divided by the duration, capped at 1. Start 1000, now 1300 and duration
            // 600 give 0.5. A start time in the future returns 0 first, which avoids a uint wrap.
            float fRate = (float)(now - pBiaoChe.m_dwStartTime) / cfg.m_dwYaBiaoTime;
            return fRate > 1.0f ? 1.0f : fRate;
        }

        // 获得报仇相关的进度信息
        public float GetRevengeDiaplayRate(int slot, int id)
        {
            // Places a robbery on the car's timeline: rob time minus car start, divided by the
            // duration. The result is not clamped.
            RobberBriefInfo info = GetRevengeInfo(slot, id);
            if (info == null)
            {
                return 0.0f;
            }
            BiaoChe boache = GetBiaoChe((byte)slot);
            if (boache == null)
                return 0.0f;
            BiaoCheCfg cfg = GetBiaoCheCfg(boache);
            if (cfg == null)
                return 0.0f;

            return (float)(info.m_dwJieBiaoTime - boache.m_dwStartTime) / cfg.m_dwYaBiaoTime;
        }

        // 获得护镖事件相关的进度信息
        public float GetEventDiaplayRate(byte slot, int idx)
        {
            BiaoChe boache = GetBiaoChe(slot);
            if (boache == null)
                return 0.0f;
            BiaoCheCfg cfg = GetBiaoCheCfg(boache);
            if (cfg == null)
                return 0.0f;

            HuBiaoEvent hbv = GetHuBiaoEvent(slot, idx);
            if (hbv == null)
                return 0.0f;

            // Same timeline position as the revenge rate, but using the time the escort event
            // occurred.
            return (float)(hbv.m_dwOccurTime - boache.m_dwStartTime) / cfg.m_dwYaBiaoTime;
        }

        /// <summary>
        /// 同步押镖的数据
        /// </summary>
        public void UpdateYaBiaoData(YaBiaoData oData)
        {
            // The account summary gets a clone, while m_pData keeps the passed object. Later
            // in-place changes to m_pData do not reach the summary copy.
            m_pCore.Account.AccountInfo.m_oAccountSummary.m_oYaBiaoData = (YaBiaoData)oData.Clone();
            m_pData = oData;
            debug();
        }

        /// <summary>
        /// Sends the check request only for an occupied slot whose remaining time is 0. A missing
        /// config also counts as remaining time 0.
        /// </summary>
        public bool CheckBiaoChe(byte bSlot)
        {
            BiaoChe pBiaoChe = GetBiaoChe(bSlot);
            if (pBiaoChe == null)
                return false;

            if (GetYaBiaoRemainTime(bSlot) != 0)
                return false;

            PtcC2GReq_CheckBiaoChe oPtc = new PtcC2GReq_CheckBiaoChe();
            oPtc.m_btSlot = bSlot;
            if (!m_pCore.SendProtocol(oPtc, false))
                return false;

            return true;
        }

        /// <summary>
        /// The same unlock rules as IsSlotUnlocked, with the extra condition that the slot must be
        /// empty. Slot 0 is always open, slot 1 needs account level 20, slot 2 needs VIP 4 and slot
        /// 3 needs VIP 6.
        /// </summary>
        public bool CanYaBiao(byte slot)
        {
            if (slot < 0 || slot > 3)
                return false;
            // 如果已经有车了
            if (GetBiaoChe(slot) != null)
                return false;
            if (slot == 0)
                return true;
            if (slot == 1 &&
                m_pAccount.GetLevel() >= 20)
                return true;
            if (slot == 2 &&
                m_pAccount.GetVipLevel() >= 4)
                return true;
            if (slot == 3 &&
                m_pAccount.GetVipLevel() >= 6)
                return true;
            return false;
        }
        public bool IsSlotUnlocked(byte slot)
        {
            if (slot < 0 || slot > 3)
                return false;

            if (slot == 0)
                return true;
            if (slot == 1 &&
                m_pAccount.GetLevel() >= 20)
                return true;
            if (slot == 2 &&
                m_pAccount.GetVipLevel() >= 4)
                return true;
            if (slot == 3 &&
                m_pAccount.GetVipLevel() >= 6)
                return true;
            return false;
        }

        /// <summary>
        /// A slot outside 0 to 3, or one not in the data's car map, gives null. Callers use null to
        /// mean an empty slot.
        /// </summary>
        public BiaoChe GetBiaoChe(byte slot)
        {
            if (slot < 0 || slot > 3)
                return null;
            if (!m_pData.m_oBiaoChe.ContainsKey(slot))
                return null;
            return m_pData.m_oBiaoChe[slot];
        }

        public HuBiaoEvent GetHuBiaoEvent(byte slot, int idx)
        {
            BiaoChe pBiaoChe = GetBiaoChe(slot);
            if (pBiaoChe == null)
                return null;

            // Events are matched by m_nEventIndex, not by their position in the list.
            for (int i = 0; i < pBiaoChe.m_oHuBiaoEvents.Count; ++i)
            {
                if (pBiaoChe.m_oHuBiaoEvents[i].m_nEventIndex == idx)
                {
                    return pBiaoChe.m_oHuBiaoEvents[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a debug line: server time, then the event id, index, type, event id and occur
        /// time, separated by spaces.
        /// </summary>
        public string MakeHuBiaoString(HuBiaoEvent hbv)
        {
            string msg  =  m_pCore.GetRoughCurrentServerTime().ToString() + " ";
            msg        += "id "         + hbv.m_qwID.ToString() + " ";
            msg        += "eidx "       + hbv.m_nEventIndex.ToString() + " ";
            msg        += "type "       + hbv.m_eEventType.ToString() + " ";
            msg        += "eventid "    + hbv.m_nEventID.ToString() + " ";
            msg        += "type "       + hbv.m_dwOccurTime.ToString();
            return msg;
        }

        public bool CheckHuBiaoEvent(byte slot, int idx)
        {
            BiaoChe pBiaoChe = GetBiaoChe(slot);
            // hbv can only be non-null when the car exists, so pBiaoChe is non-null wherever it is
            // used after the null check on hbv.
            HuBiaoEvent hbv = GetHuBiaoEvent(slot, idx);
            if (hbv == null)
                return false;

            // An event can be picked once its occur time has passed and only if it has not been
            // checked before.
            if (hbv.m_dwOccurTime > m_pCore.GetRoughCurrentServerTime())
                return false;

            if (hbv.m_bHasChecked)
                return false;

            PtcC2GReq_PickHuBiaoEvent oPtc = new PtcC2GReq_PickHuBiaoEvent();
            oPtc.m_nEventIndex = idx;
            oPtc.m_qwBiaoCheID = pBiaoChe.m_qwID;
            if (!m_pCore.SendProtocol(oPtc, false))
                return false;
            return true;
        }

        public bool CheckYaBiaoTeam(HeroTeamInfo hti)
        {
            // A team must have 1 to 4 heroes.
            if (hti.m_oHeros.Count < 1
                || hti.m_oHeros.Count > 4)
                return false;

            for (int i = 0; i < hti.m_oHeros.Count; ++i)
            {
                // Each hero must exist on the account and must not already be on the YaBiao team
                // of any occupied slot.
                HeroInfo pInfo = m_pCore.GetAccount().GetSingleHero(hti.m_oHeros[i]);
                if (pInfo == null)
                    return false;
                // 检查是否这个英雄已经使用了
                // 判断每一个 英雄是否已经被使用过了
                for (byte j = 0; j < 4; ++j)
                {
                    BiaoChe bc = GetBiaoChe(j);
                    if (bc != null)
                    {
                        for (int k = 0; k < bc.m_oYaBiaoTeam.m_oHeros.Count; ++k)
                        {
                            if (bc.m_oYaBiaoTeam.m_oHeros[k] == hti.m_oHeros[i])
                                return false;
                        }
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// 发送押镖
        /// 参数：选择中的英雄的id，镖车的等级
        /// </summary>
        /// <returns>发送协议是否成功</returns>
        public bool StartYaBiao(byte slot, int biaoCheLevel, bool selectGold, List<uint> oHeros)
        {
            HeroTeamInfo hti = new HeroTeamInfo();
            // The caller's list is assigned by reference. The Clone below is what goes into the
            // protocol.
            hti.m_oHeros = oHeros;
            return StartYaBiao(slot, biaoCheLevel, selectGold, hti);
        }

        public bool StartYaBiao(byte slot, int biaoCheLevel, bool selectGold, HeroTeamInfo hti)
        {
            // Slot and team checks both run before anything is sent. A true result means only that
            // the protocol was sent.
            if (!CanYaBiao(slot))
                return false;

            if (!CheckYaBiaoTeam(hti))
                return false;

            PtcC2GReq_StartYaBiao oPtc = new PtcC2GReq_StartYaBiao();
            oPtc.m_btSlot = slot;
            oPtc.m_btBiaoCheLevel = (byte)biaoCheLevel;
            oPtc.m_btSelectGold = selectGold ? (byte)1 : (byte)0;
            oPtc.m_oYaBiaoTeam = (HeroTeamInfo)hti.Clone();
            if (!m_pCore.SendProtocol(oPtc, false))
                return false;

            return true;
        }

        /// <summary>
        /// 拿出一个押镖
        /// </summary>
        /// <returns>有可劫镖的情况下返回该镖车，否则返回null</returns>
        public BiaoChe GetJieBiaoBiaoChe()
        {
            // An id of 0 means there is no current rob target.
            if (m_pData.m_oJieBiaoBiaoChe.m_qwID == 0)
                return null;

            uint now = m_pCore.GetRoughCurrentServerTime();
            // A target stays valid for 600 seconds after the last target update. If now were
            // before that update, the uint difference would wrap and give null.
            if (now - m_pData.m_dwLastJieBiaoUpdateTime
                < 600)
                return m_pData.m_oJieBiaoBiaoChe;
            return null;
        }

        /// <summary>
        /// 获取重新抢劫的花费
        /// </summary>
        public int GetNewJieBiaoCost()
        {
            // The refresh count is clamped to the list. With costs [10, 20, 40], refresh count 1
            // costs 20 and refresh count 5 costs 40.
            if (m_pData.m_nJieBiaoRefreshTimes >= m_nNewJieBiaoCost.Count)
                return m_nNewJieBiaoCost[m_nNewJieBiaoCost.Count - 1];
            if (m_pData.m_nJieBiaoRefreshTimes < 0)
                return m_nNewJieBiaoCost[0];
            return m_nNewJieBiaoCost[m_pData.m_nJieBiaoRefreshTimes];
        }
        public bool RequestNewJieBiao()
        {
            // The request is not sent if the account's gold is below the next refresh cost.
            if (m_pAccount.GetGold() < (ulong)GetNewJieBiaoCost())
                return false;
            PtcC2GReq_NewJieBiaoTarget oPtc = new PtcC2GReq_NewJieBiaoTarget();
            if (!m_pCore.SendProtocol(oPtc, false))
                return false;
            return true;
        }

        /// <summary>
        /// 设置抢劫的队伍
        /// 如果设置成功，所有和自己有关系的劫镖都会重新计算
        /// </summary>
        public bool SetRobTeams(List<uint> hti)
        {
            // Every id must be a hero on the account; the first unknown id returns false with
            // nothing sent. An empty list sends an empty team.
            PtcC2GReq_SetRobTeam oPtc = new PtcC2GReq_SetRobTeam();
            oPtc.m_oRobTeam.m_oHeros.Clear();
            for (int i = 0; i < hti.Count; ++i)
            {
                uint id = hti[i];
                HeroInfo pInfo = m_pCore.GetAccount().GetSingleHero(id);
                if (pInfo == null)
                    return false;
                oPtc.m_oRobTeam.m_oHeros.Add(id);
            }
            if (!m_pCore.SendProtocol(oPtc, false))
                return false;
            return true;
        }

        /// <summary>
        /// Indexed by VIP level; a level beyond the config list gives 0.
        /// </summary>
        public byte GetMaxRobTimes(byte bLevel)
        {
            if (bLevel < 0 || bLevel >= m_nMaxRobTimes.Count)
                return 0;
            return (byte)m_nMaxRobTimes[bLevel];
        }

        /// <summary>
        /// 发送劫镖
        /// </summary>
        public bool StartJieBiao()
        {
            PtcC2GReq_StartJieBiao oPtc = new PtcC2GReq_StartJieBiao();
            if (!m_pCore.SendProtocol(oPtc, false))
                return false;
            return true;
        }

        /// <summary>
        /// 拿出金币 
        /// </summary>
        public bool PickGold()
        {
            return true;
        }

        /// <summary>
        /// 拾取商店
        /// </summary>
        public bool PickShop()
        {
            return true;
        }

        public bool PickJieBiao()
        {
            return true;
        }
        
        public RobberBriefInfo GetRevengeInfo(int bcSlot, int robberSlot)
        {
            BiaoChe pBiaoChe = GetBiaoChe((byte)bcSlot);
            if (pBiaoChe == null)
            {
                return null;
            }

            // robberSlot is checked only against the upper bound of the robber list.
            if (pBiaoChe.m_oRobber.Count <= robberSlot)
                return null;

            return pBiaoChe.m_oRobber[robberSlot];
        }

        public bool StartRevenge(int bcSlot, int robberSlot)
        {
            // The car is fetched again because the protocol needs its id. It is non-null whenever
            // bi is non-null.
            RobberBriefInfo bi = GetRevengeInfo(bcSlot, robberSlot);
            BiaoChe pBiaoChe = GetBiaoChe((byte)bcSlot);
            if (bi == null)
            {
                return false;
            }
            // 不能连续报仇
            if (bi.m_dwHasRevenge != 0
                || bi.m_dwHasAttacked != 0)
            {
                return false;
            }

            PtcC2GReq_StartRevenge oPtc = new PtcC2GReq_StartRevenge();
            oPtc.m_qwBiaoCheID = pBiaoChe.m_qwID;
            oPtc.m_qwRobber = pBiaoChe.m_oRobber[robberSlot].m_qwAccountID;
            oPtc.m_nRobberIndex = robberSlot;
            if (!m_pCore.SendProtocol(oPtc, false))
                return false;
            return true;
        }

        /// <summary>
        /// 随机生成指定一些英雄的血量
        /// </summary>
        public List<int> GetRandRemainHP(int totalHeroCount = 4)
        {
            // Picks a fight reason by weight, then sets random HP for some of totalHeroCount
            // heroes, leaving the others at 0.
            SortedDictionary<byte, YaBiaoFightReason> mgr = m_pCore.TableMgr.YaBiaoFightReasonTable.GetAllYaBiaoFightReason();
            uint rateTotal = 0;
            foreach (var ele in mgr)
                rateTotal += ele.Value.m_dwRate;
            // 创建一个随机对象
            Random rand = new Random(Environment.TickCount);
            // Weighted pick over rates in key order. With rates 30 and 70 (total 100), r = 20 is
            // covered by the running total 30 and picks the first. r = 50 passes 30 and is covered
            // at 100, picking the second.
            int r = rand.Next(0, (int)rateTotal);
            uint current = 0;
            YaBiaoFightReason fr = null;
            foreach (var ele in mgr)
            {
                current += ele.Value.m_dwRate;
                if (current >= r)
                {
                    fr = ele.Value;
                    break;
                }
            }
            // 简单实现随机到了
            {
                // 每一个英雄是否已经随机过了
                List<int> alreadyRand = new List<int>();
                for (int i = 0; i < totalHeroCount; ++i)
                {
                    alreadyRand.Add(0);
                }
                // The number of heroes to damage is drawn from the reason's min..max range and
                // capped at totalHeroCount.
                int count = rand.Next(fr.m_nMinHeroCount, fr.m_nMaxHeroCount + 1);
                if (count > totalHeroCount)
                {
                    count = totalHeroCount;
                }

                for (int i = 0; i < count; ++i)
                {
                    // Indices are drawn from 0..count-1 and repeats are redrawn. All count draws
                    // must be distinct, so entries 0 to count-1 each get an HP value and the rest
                    // stay 0.
                    int selected = rand.Next(0, count);
                    while (alreadyRand[selected] != 0)
                    {
                        // 一直选择到没有重复的为止
                        selected = rand.Next(0, count);
                    }
                    // 随机重复的数值
                    alreadyRand[selected] = rand.Next(fr.m_nMinHP, fr.m_nMaxHP + 1);
                }
                return alreadyRand;
            }
        }
        #region 劫镖界面相关的接口
        /// <summary>
        ///  将镖车中的数据转换为 Another , 可以不转换成英雄
        /// </summary>
        public Another ConvertToAnother(BiaoChe biaoche)
        {
            // Fills the robbery view model for another player's car. The reward shown is the
            // amount a rob would take now.
            Another a = new Another();
            if (biaoche == null)
            {
                return null;
            }
            a.etype = AnotherType.NormalPlayer;
            a.ownerID = biaoche.m_qwOwnerID;
            a.name = biaoche.m_strOwnerName;
            a.iconID = biaoche.m_dwOwnerHead;
            a.level = biaoche.m_wOwnerLevel;
            a.fightScore = (int)biaoche.m_nTotalGrade;
            a.carLevel = biaoche.m_btBiaoCheLevel;
            a.heroList = biaoche.m_oHuBiaoTeamInfo;
            a.heroCount = biaoche.m_oHuBiaoTeamInfo.Count;
            a.isGoldReward = (biaoche.m_btSelectGold > 0) ? true : false;
            // These helpers also check the current rob target's 600-second window, so outside that
            // window the reward shown is 0.
            a.numReward = a.isGoldReward ? GetJieBiaoGoldLeast(biaoche) : GetJieBiaoItemLeast(biaoche);
            a.m_dwHeadFrameID = biaoche.m_dwOwnerHeadFrameID;
            a.startTime = biaoche.m_dwStartTime;
            return a;
        }

        public Another GetRevengeAnother(int carIndex, int robIndex)
        {
            // The reward shown is how much that robber took from the car, read from m_oRobbedCount
            // at the same index.
            RobberBriefInfo rbi = GetRevengeInfo(carIndex, robIndex); 
            Another a = new Another();
            a.etype = AnotherType.RevengedPlayer;
            a.name = rbi.m_strOwnerName;
            a.iconID = rbi.m_dwOwnerHead;
            a.level = rbi.m_wOwnerLevel;
            a.fightScore = rbi.m_nTotalGrade;
            a.carLevel = 0;
            a.heroList = rbi.m_oJieBiaoTeamInfo;
            a.heroCount = rbi.m_oJieBiaoTeamInfo.Count;
            a.m_dwHeadFrameID = rbi.m_dwOwnerHeadFrameID;
            BiaoChe bc = GetBiaoChe((byte)carIndex);
            a.isGoldReward = (bc.m_btSelectGold > 0) ? true : false;
            a.numReward = (int)bc.m_oRobbedCount[robIndex];
            a.startTime = 0;
            return a;
        }

        public Another GetNPCRobberAnother(int carIndex, int eventIndex)
        {
            HuBiaoEvent hbv = GetHuBiaoEvent((byte)carIndex, eventIndex);
            // NPC robbers have no owner data. Heroes come from the fight's nonzero role ids, and
            // the reward is the gold in its drop bag, or 0 when the bag is missing.
            YaBiaoFight yaBiaoFight = hbv.m_oEventSFight;
            Another a = new Another();
            a.etype = AnotherType.NPCRobber;
            a.name = null;
            a.iconID = 1;
            a.level = 0;
            a.fightScore = yaBiaoFight.m_nTotalFightingGrade;
            a.carLevel = 0;
            a.heroList = new List<HeroInfo>();
            if (yaBiaoFight.m_dwRole1 != 0) a.heroList.Add(NewHeroInfoFromID(yaBiaoFight.m_dwRole1));
            if (yaBiaoFight.m_dwRole2 != 0) a.heroList.Add(NewHeroInfoFromID(yaBiaoFight.m_dwRole2));
            if (yaBiaoFight.m_dwRole3 != 0) a.heroList.Add(NewHeroInfoFromID(yaBiaoFight.m_dwRole3));
            if (yaBiaoFight.m_dwRole4 != 0) a.heroList.Add(NewHeroInfoFromID(yaBiaoFight.m_dwRole4));
            a.heroCount = a.heroList.Count;
            a.m_dwHeadFrameID = 0;
            a.isGoldReward = false;
            DropConf dc = m_pCore.TableMgr.DropTable.GetDropConf(yaBiaoFight.m_wDropBagID);
            a.numReward = (dc != null ? dc.m_nGold : 0);
            a.startTime = 0;
            return a;
        }

        public HeroInfo NewHeroInfoFromID(uint id)
        {
            // Only the template id, star level and level are filled, taken from the role item for
            // that id.
            RoleItem ri = m_pCore.GetRoleItem(id);
            return new HeroInfo()
            {
                m_dwTemplateID = id,
                m_wStarLevel = ri.StarLevel,
                m_wLevel = ri.Level
            };
        }
        #endregion
        #region 红点接口
        public int GetRemainJiebiaoCount()
        {
            // Can go negative if the used count is above the VIP maximum.
            int maxTimes = GetMaxRobTimes(m_pAccount.GetVipLevel());
            int usedTimes = m_pData.m_btRobTimes;
            return maxTimes - usedTimes;
        }
        /// <summary>
        /// 是否有新到达的镖车
        /// </summary>
        public bool HasNewArrivedBiaoChe()
        {
            // Shows the red dot for any occupied slot whose time is up and which is either missing
            // from m_oHasLooked or marked false there.
            for(byte carIdx = 0; carIdx < 4; ++carIdx)
            {
                BiaoChe biaoche = GetBiaoChe(carIdx);
                if (biaoche == null)
                {
                    continue;
                }

                if (GetYaBiaoRemainTime(carIdx) == 0)
                {
                    if (!m_pData.m_oHasLooked.ContainsKey(carIdx))
                    {
                        return true;
                    }
                    else if (!m_pData.m_oHasLooked[carIdx])
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public bool HasNewRobTimes()
        {
            // True only when no rob times have been used.
            return  m_pData.m_btRobTimes == 0 ;      
        }
        /// <summary>
        /// 是否有未开始押镖的英雄
        /// </summary>
        public bool HasNotStartedHero()
        {
            int levelLock = 0;
            bool unlockedCarrier = false;
            // Checks whether any slot is open and empty, using the unlock rules in CanYaBiao.
            for(; levelLock < 4; ++ levelLock)
            {
                if (CanYaBiao((byte)levelLock))
                {
                    unlockedCarrier = true;
                }
            }
            if (!unlockedCarrier)
            {
                return false;
            }

            int notStarted = 0;
            for (int carrierIndex = 0; carrierIndex < 4; ++carrierIndex)
            {
                BiaoChe biaoche = GetBiaoChe((byte)carrierIndex);
                if (biaoche != null)
                {
                    // Counts the escort team entries on every occupied slot. More account heroes
                    // than that count means some hero is free. For example, 10 heroes with two
                    // full cars of 4 gives 10 > 8.
                    notStarted += biaoche.m_oHuBiaoTeamInfo.Count;
                }
            }
            return m_pCore.GetAccount().GetAllHero().Count > notStarted;
        }
        #endregion
        /// <summary>
        /// 当界面从飞镖界面 Close 之后需要调用
        /// </summary>
        public void EnterYaBiaoUI()
        {
            PtcC2GNtf_SetNotifyTag oPtc = new PtcC2GNtf_SetNotifyTag();
            // Reports arrived slots that have not been looked at. The list is sent even when
            // empty, and the notice refresh follows. m_oHasLooked is not changed here.
            oPtc.m_oBCSlot = new List<byte>();
            // 如果存在押镖车并且时间到了
            for (byte i = 0; i < 4; ++i)
            {
                BiaoChe bc = GetBiaoChe(i);
                if (bc != null && GetYaBiaoRemainTime(i) == 0)
                {
                    if (!m_pData.m_oHasLooked.ContainsKey(i) ||
                        !m_pData.m_oHasLooked[i])
                    {
                        oPtc.m_oBCSlot.Add(i);
                    }
                }
            }

            m_pCore.SendProtocol(oPtc, false);
            m_pCore.NoticeProcessor.UpdateBiaoCheNotice();
        }

        // 获取百分之100暴击下获取的金额
        public int GetGoldTotal(BiaoChe bc)
        {
            // Only gold cars count. The configured gold minus what each robber took: 1000 with
            // robs of 100 and 150 gives 750.
            if (bc.m_btSelectGold == 0)
                return 0;
            BiaoCheCfg cfg = GetBiaoCheCfg(bc);
            if (cfg == null)
                return 0;
            int ret = cfg.m_nGoldCount;
            for (int i = 0; i < bc.m_oRobber.Count; ++i)
            {
                // Robbers without a matching entry in m_oRobbedCount subtract nothing.
                if (i < bc.m_oRobbedCount.Count)
                {
                    ret -= (int)bc.m_oRobbedCount[i];
                }
            }
            return ret;
        }
        /// <summary>
        /// Recovers one used rob time for each full hour past m_dwStartAddSecond and writes the
        /// change back into m_pData. It returns the seconds until the next recovery.
        /// </summary>
        public uint GetJieBiaoRecoverRemainTime()
        {
            if (m_pData.m_btRobTimes == 0)
            {
                return 0;
            }

            uint now = m_pCore.GetRoughCurrentServerTime();
            uint raw = now - m_pData.m_dwStartAddSecond;
            // With 3 used and raw 4000, one hour is consumed, leaving 2 used and raw 400, so 3200
            // is returned. Raw of exactly 3600 is not consumed and returns 0.
            while(raw > 3600 && m_pData.m_btRobTimes > 0)
            {
                raw -= 3600;
                m_pData.m_dwStartAddSecond += 3600;
                --m_pData.m_btRobTimes;
            }
            return m_pData.m_btRobTimes == 0 ? 0 : 3600 - raw;
        }

        public int GetItemCountTotal(BiaoChe bc)
        {
            // The item counterpart of GetGoldTotal, counted only for cars that did not choose
            // gold.
            if (bc.m_btSelectGold != 0)
                return 0;
            BiaoCheCfg cfg = GetBiaoCheCfg(bc);
            if (cfg == null)
                return 0;
            int ret = cfg.m_nItemCount;
            for (int i = 0; i < bc.m_oRobber.Count; ++i)
            {
                if (i < bc.m_oRobbedCount.Count)
                {
                    ret -= (int)bc.m_oRobbedCount[i];
                }
            }
            return ret;
        }

        /// <summary>
        /// 获得当前能获得的金币数目
        /// </summary>
        public int GetJieBiaoGoldLeast(BiaoChe bc = null)
        {
            // With no car given, the current rob target is used.
            if (bc == null)
            {
                bc = GetJieBiaoBiaoChe();
            }
            if (bc == null || bc.m_qwID == 0)
            {
                return 0;
            }
            BiaoCheCfg cfg = GetBiaoCheCfg(bc);
            if (cfg == null)
                return 0;
            // 无法领取
            uint now = m_pCore.GetRoughCurrentServerTime();
            // The now > check avoids uint wrap. A clock before the last update counts as still
            // inside the 600-second window.
            if (now > m_pData.m_dwLastJieBiaoUpdateTime
                && now - m_pData.m_dwLastJieBiaoUpdateTime > 600)
            {
                return 0;
            }
            // The remaining gold scaled by the bonus factor and truncated: 750 × 0.1 gives 75.
            return (int)(GetGoldTotal(bc) * cfg.m_fJieBiaoBouns);
        }

        public int GetJieBiaoItemLeast(BiaoChe bc = null)
        {
            if (bc == null)
            {
                bc = GetJieBiaoBiaoChe();
            }
            if (bc == null || bc.m_qwID == 0)
            {
                return 0;
            }
            BiaoCheCfg cfg = GetBiaoCheCfg(bc);
            if (cfg == null)
                return 0;
            // 无法领取
            uint now = m_pCore.GetRoughCurrentServerTime();
            if (now > m_pData.m_dwLastJieBiaoUpdateTime
                && now - m_pData.m_dwLastJieBiaoUpdateTime > 600)
            {
                return 0;
            }
            // The same window and bonus rule as the gold version, applied to the remaining items.
            return (int)(GetItemCountTotal(bc) * cfg.m_fJieBiaoBouns);
        }

        public int GetNowGetMoney()
        {
            int money = 0;
            for (byte i = 0; i < 4; ++i)
            {
                BiaoChe bc = GetBiaoChe(i);
                if (bc != null)
                {
                    // Only cars whose flag is exactly 1 are counted here. Each adds its configured
                    // gold scaled by progress, so 1000 at 0.5 adds 500.
                    if (1 == bc.m_btSelectGold)
                    {
                        BiaoCheCfg cfg = GetBiaoCheCfg(bc);
                        if (cfg != null)
                        {
                            money += (int)(cfg.m_nGoldCount * GetYabiaoFinishRate(i));
                        }
                    }
                }
            }
            return money;
        }

        public int GetNowGetExpPotion()
        {
            int exp = 0;
            for (byte i = 0; i < 4; ++i)
            {
                BiaoChe bc = GetBiaoChe(i);
                if (bc != null)
                {
                    // Item cars, flag 0, each add their configured items scaled by progress.
                    if (bc.m_btSelectGold == 0)
                    {
                        BiaoCheCfg cfg = GetBiaoCheCfg(bc);
                        if (cfg != null)
                        {
                            exp += (int)(cfg.m_nItemCount * GetYabiaoFinishRate(i));
                        }
                    }
                }
            }
            return exp;
        }

        public int GetCanRobTimes(BiaoChe bc)
        {
            if (bc == null)
                return 0;
            BiaoCheCfg cfg = GetBiaoCheCfg(bc);
            if (cfg == null)
                return 0;
            // Read straight from the config for the car's level and team average. With no car or
            // no config the result is 0.
            return cfg.m_btCanRobTimes;
        }
    }
}
