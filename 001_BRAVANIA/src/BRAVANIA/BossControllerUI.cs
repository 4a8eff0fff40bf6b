/*
 * Runs the guild-boss battle overlay: a revive panel that appears when the active hero dies, and a
 * damage ranking refreshed on a timer. The constructor reads both interval lengths from global
 * config. Initialize must then run once before Update is called each frame. Destroy removes the
 * two network handlers that Initialize registers. The team list and m_currentHeroIndex are shared
 * by every path: death reports, revive notices, the countdown and both buttons act only on the
 * hero at that index, and stepping past the last hero fails the boss fight.
 */
using UnityEngine;
using System.Collections.Generic;
using BRAVANIA;
using BRAVANIA.UI;
using GameCore;
using System;
using core.unit;

namespace BRAVANIA
{
    class BossControllerUI
    {
        /// <summary>
        /// Seconds left before unused assets are unloaded; ShowReviveUI arms it and
        /// TryReleaseMemory counts it down, and zero means nothing is pending.
        /// </summary>
        float m_curGCTime;
        /// <summary>
        /// Both intervals are filled by the constructor from global config entry 1, so they are set
        /// before Initialize copies them into the running timers.
        /// </summary>
        float REFRESH_TOPRANK_SEC;
        float REVIVE_SEC;

        /// <summary>
        /// Resets per-battle state, builds both UI panels under the given transform and registers
        /// the revive-notice and top-rank handlers. The panels start hidden or zeroed until the
        /// first death or ranking reply.
        /// </summary>
        public void Initialize(Transform transform, List<CUnit> unitTeam)
        {
            m_currentHeroIndex = 0;
            m_currentDeadUnit = null;
            m_unitTeam = unitTeam;
            m_isFinished = false;

            var core = CoreProxy.GetGameCore();
            heroinfos = core.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList;
            m_timeReviveSec = REVIVE_SEC;
            m_reviveUI = Client.UIProxy.AttachtUI("UI/Guild/Boss/UI_pause02", transform.gameObject);
            Client.UIProxy.RegisterClickEvent(m_reviveUI.transform.FindChild("Return_bn").gameObject, ReviveInPlace);
            // Needs m_reviveUI to exist already, because it writes the cost label on that panel.
            SetCostToRevive();
            // With a single hero there is no next hero to switch to, so the main button is
            // relabelled with the exit-battle texts from the start.
            if (unitTeam.Count == 1)
            {
                Client.UIProxy.SetLabelText(m_reviveUI.transform.FindChild("Main_bn/YDFH").gameObject, MultiLang.GetText("退出战斗"));
                Client.UIProxy.SetLabelText(m_reviveUI.transform.FindChild("Main_bn/Info").gameObject, MultiLang.GetText("退出战斗倒计时："));
            }
            Client.UIProxy.RegisterClickEvent(m_reviveUI.transform.FindChild("Main_bn").gameObject, ChangeToNextHero);
            m_timeReviveUI = m_reviveUI.transform.FindChild("Main_bn/Number").gameObject;
            m_reviveUI.SetActive(false);

            core.AddProtocolHandlerDelegate(775u, OnUnitRevive);

            m_timeRfreshTopRankSec = REFRESH_TOPRANK_SEC;
            m_topRankUI = Client.UIProxy.AttachtUI("UI/Guild/Boss/UI_Guild_Boss_TopRank", transform.gameObject);
            m_myRankUI = m_topRankUI.transform.FindChild("Ranking/Number").gameObject;
            m_myDamageUI = m_topRankUI.transform.FindChild("Hurt/Number").gameObject;
            Client.UIProxy.SetLabelText(m_myRankUI, "0");
            Client.UIProxy.SetLabelText(m_myDamageUI, "0");
            m_rankGrid = m_topRankUI.transform.FindChild("Hurt_Ranking/Grid").gameObject;
            Client.UIProxy.SetAllChildrenVisible(m_rankGrid, false);
            core.AddRpcHandlerDelegate(740, OnTopRankReceive);
        }

        /// <summary>
        /// The rank timer runs before the finished check, so ranking requests keep going after the
        /// battle ends while the revive panel stays hidden.
        /// </summary>
        public void Update()
        {
            TryReleaseMemory();

            m_timeRfreshTopRankSec -= Time.deltaTime;
            if (m_timeRfreshTopRankSec <= 0.0f)
            {
                // Adding the period instead of resetting keeps the overshoot; for example, with a
                // 5-second period and a value of -0.02 the next request comes after 4.98 seconds.
                m_timeRfreshTopRankSec += REFRESH_TOPRANK_SEC;
                RequestTopRank();
            }

            if(m_isFinished)
            {
                m_reviveUI.SetActive(false);
                return;
            }
            // An index past the end of the team counts as dead, so the panel and countdown stay
            // active once every hero has been used.
            if (m_currentHeroIndex < m_unitTeam.Count)
            {
                var attr = m_unitTeam[m_currentHeroIndex].GetComponent(EUnitComponentType.Attribute) as IAttributes;
                m_isAlive = !attr.IsDead;
            }
            else
            {
                m_isAlive = false;
            }
            if (!m_isAlive)
            {
                m_reviveUI.SetActive(true);
                m_timeReviveSec -= Time.deltaTime;
                UpdateTime();
                // When the countdown expires, the game moves on to the next hero as if the main
                // button were pressed. The timer is reloaded first so the next hero gets a full
                // countdown.
                if (m_timeReviveSec <= 0.0f)
                {
                    m_timeReviveSec += REVIVE_SEC;
                    ChangeToNextHero(null);
                }
            }
        }

        public void Destroy()
        {
            var core = CoreProxy.GetGameCore();
            core.RemoveProtocolHandlerDelegate(775u, OnUnitRevive);
            core.RemoveRpcHandlerDelegate(740, OnTopRankReceive);
        }

        /// <summary>
        /// Price of reviving the current hero: the hero's revive count so far (0 if absent from the
        /// account data) plus one picks the config row, capped at the table's row count. For
        /// example, with 3 rows, 0 revives gives row 1, and 5 revives gives row 3.
        /// </summary>
        void SetCostToRevive()
        {
            if (m_currentHeroIndex >= m_unitTeam.Count)
                return;
            var core = CoreProxy.GetGameCore();
            var reviveTable = core.TableMgr.GuildBossHeroReviveTable;
            uint reviveCount = 0;
            if (heroinfos.m_oReviveCount.ContainsKey(m_unitTeam[m_currentHeroIndex].RoleItem.ID))
            {
                reviveCount = heroinfos.m_oReviveCount[m_unitTeam[m_currentHeroIndex].RoleItem.ID];
            }
            var nextId = (ushort)(reviveCount + 1);
            if(reviveCount >= reviveTable.GetAllGuildBossHeroReviveCfg().Count)
                nextId = (ushort)(reviveTable.GetAllGuildBossHeroReviveCfg().Count);
            currentReviveCost = reviveTable.GetGuildBossHeroReviveCfg(nextId).m_dwCostYuanbao;
            Client.UIProxy.SetLabelText(m_reviveUI.transform.FindChild("Return_bn/Number").gameObject, currentReviveCost.ToString());
        }
        /// <summary>
        /// Click handler for reviving in place. It only sends a request; the panel closes later in
        /// OnUnitRevive when the server reports the revived unit.
        /// </summary>
        public void ReviveInPlace(GameObject reviveInPlaceBtn)
        {
            var core = CoreProxy.GetGameCore();
            // If no death was reported through OnUnitDead, the current hero's attributes are
            // checked directly so a dead hero can still be revived.
            if (m_currentDeadUnit == null)
            {
                var attr = m_unitTeam[m_currentHeroIndex].GetComponent(EUnitComponentType.Attribute) as IAttributes;
                if (attr.IsDead)
                    m_currentDeadUnit = m_unitTeam[m_currentHeroIndex];
            }
            // The currency check happens before any request, so a player who cannot pay gets a
            // 3-second tip and nothing is sent.
            if (core.Account.GetYuanBao() < currentReviveCost)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("钻石不足"), 3.0f);
                return;
            }
            if (m_currentDeadUnit != null)
            {
                core.GuildProcessor.ReviveHero(m_currentDeadUnit.RoleItem.ID);
            }
            else
            {
                Logger.LogError("No Unit");
            }
        }
        /// <summary>
        /// Used both as the main button's click handler and by the countdown with null, so the
        /// argument is never read.
        /// </summary>
        public void ChangeToNextHero(GameObject reviveSafelyBtn)
        {
            ++m_currentHeroIndex;
            m_currentDeadUnit = null;
            if (m_currentHeroIndex >= m_unitTeam.Count)
            {
                // Running out of heroes fails the boss fight instead of switching.
                CoreProxy.FailGuildBoss();
                HideReviveUI();
            }
            else
            {
                var account = Player.Instance.GetAccount();
                account.ChangeHero(m_unitTeam[m_currentHeroIndex].HeroInfo.m_dwTemplateID, false, false);
                // Moving onto the last hero gives the button the same exit labels that Initialize
                // sets for a one-hero team.
                if (m_currentHeroIndex == m_unitTeam.Count - 1)
                {
                    Client.UIProxy.SetLabelText(m_reviveUI.transform.FindChild("Main_bn/YDFH").gameObject, MultiLang.GetText("退出战斗"));
                    Client.UIProxy.SetLabelText(m_reviveUI.transform.FindChild("Main_bn/Info").gameObject, MultiLang.GetText("退出战斗倒计时："));
                }
                HideReviveUI();
            }
        }
        public void NotifyFinishCampain(bool isSuccess)
        {
            m_isFinished = true;
        }
        /// <summary>
        /// Refreshes the revive price for the hero now at the current index, since revive counts
        /// are kept per hero.
        /// </summary>
        public void OnChangeHeroSuccess(uint roleId)
        {
            HideReviveUI();
            SetCostToRevive();
        }
        void RequestTopRank()
        {
            var core = CoreProxy.GetGameCore();
            core.GuildProcessor.RequestBossTopRank();
        }
        void OnTopRankReceive(uint rpcID, object oArg, object oRes, object oExtendRes)
        {
            UpdateTopRank(oRes as GetGuildBossTopRankRes);
        }
        /// <summary>
        /// Hides every grid row, then fills and shows one row per entry in order, so the grid needs
        /// at least as many children as the list has entries.
        /// </summary>
        void UpdateTopRank(GetGuildBossTopRankRes data)
        {
            Client.UIProxy.SetLabelText(m_myRankUI, data.m_btRank.ToString());
            Client.UIProxy.SetLabelText(m_myDamageUI, data.m_qwDamage.ToString());
            Client.UIProxy.SetAllChildrenVisible(m_rankGrid, false);
            for (int i = 0; i < data.m_oGuildBossTopRankList.Count; i++)
            {
                var one = data.m_oGuildBossTopRankList[i];
                var t = m_rankGrid.transform.GetChild(i);
                // Row names are the zero-padded index, for example 3 becomes "03", so the names
                // sort in rank order.
                t.name = string.Format("{0}", i).PadLeft(2, '0');
                Client.UIProxy.SetLabelText(t.FindChild("Name").gameObject, string.Empty + (i + 1) + ". " + one.m_strAccountName);
                Client.UIProxy.SetLabelText(t.FindChild("Number").gameObject, one.m_qwDamage.ToString());
                t.gameObject.SetActive(true);
            }
            Client.UIProxy.GridRepositionNow(m_rankGrid);
        }

        #region Revive
        float m_timeRfreshTopRankSec;
        bool m_isAlive;
        float m_timeReviveSec;
        GameObject m_reviveUI;
        GameObject m_timeReviveUI;
        GameObject m_topRankUI;
        GameObject m_myRankUI;
        GameObject m_myDamageUI;
        GameObject m_rankGrid;
        bool m_isFinished;
        List<CUnit> m_unitTeam;
        int m_currentHeroIndex;
        CUnit m_currentDeadUnit;
        GuildBossHeroInfo heroinfos;
        uint currentReviveCost;

        /// <summary>
        /// Static, so the setting applies to every instance; GCTriggerTime is the delay in seconds
        /// between showing the revive panel and the unload.
        /// </summary>
        public static bool EnableGC = true;
        public static float GCTriggerTime = 0.5f;

        /// <summary>
        /// Reads the ranking refresh period and the post-death countdown from global config entry
        /// 1.
        /// </summary>
        public BossControllerUI()
        {
            var core = CoreProxy.GetGameCore();
            GlobalCfg cfg = core.TableMgr.GlobalTable.GetGlobalCfg(1);
            REFRESH_TOPRANK_SEC = cfg.m_fGuildBossTopRankRefreshSec;
            REVIVE_SEC = cfg.m_fGuildBossChangeHeroAfterDeadCountDownSec;
        }

        /// <summary>
        /// Ignores deaths of any unit except the hero at the current index, and does nothing once
        /// the team is used up.
        /// </summary>
        public void OnUnitDead( UnitDiedMessage m)
        {
            if (m_currentHeroIndex >= m_unitTeam.Count)
                return;
            if (m_unitTeam[m_currentHeroIndex].UnitID == m.Unit.UnitID)
            {
                m_currentDeadUnit = m.Unit;
                ShowReviveUI();
            }
        }

        /// <summary>
        /// Restarts the countdown at its full length and shows the panel at once, without waiting
        /// for the next Update.
        /// </summary>
        void ShowReviveUI()
        {
            m_timeReviveSec = REVIVE_SEC;
            m_isAlive = false;
            m_reviveUI.SetActive(true);
            UpdateTime();
            if (EnableGC)
            {
                m_curGCTime = GCTriggerTime;
            }
        }

        /// <summary>
        /// Counts down the armed delay and unloads unused assets once when it crosses zero, then
        /// leaves the timer at 0 until ShowReviveUI arms it again.
        /// </summary>
        void TryReleaseMemory()
        {
            if (!EnableGC) return;
            if (m_curGCTime > 0)
            {
                m_curGCTime -= Time.deltaTime;
                if (m_curGCTime <= 0)
                {
                    m_curGCTime = 0f;
                    ResMgr.Instance.UnloadUnusedAssets();
                }
            }
        }

        void OnUnitRevive(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            var p = oProtocol as PtcG2CNtf_ReviveUnit;
            // Matches the notice's id against the current hero's UnitID, so a revive of any other
            // unit leaves the panel open.
            if (m_unitTeam.Count > m_currentHeroIndex && p.m_dwUnitOrRoleID == m_unitTeam[m_currentHeroIndex].UnitID)
            {
                HideReviveUI();
                SetCostToRevive();
            }
        }

        /// <summary>
        /// Also reloads the countdown, so the next death starts from the full duration.
        /// </summary>
        void HideReviveUI()
        {
            m_timeReviveSec = REVIVE_SEC;
            m_isAlive = true;
            m_reviveUI.SetActive(false);
        }

        void UpdateTime()
        {
            Client.UIProxy.SetLabelText(m_timeReviveUI, FormatTime(m_timeReviveSec));
        }

        /// <summary>
        /// Truncates to whole seconds and formats as mm:ss; for example, 125.7 gives "02:05", and
        /// -0.01 gives "00:00" because the cast rounds toward zero.
        /// </summary>
        string FormatTime(float countDown)
        {
            int intCountDown = (int)countDown;
            string minutes = (intCountDown / 60).ToString().PadLeft(2, '0');
            string seconds = (intCountDown % 60).ToString().PadLeft(2, '0');
            return minutes + ":" + seconds;
        }
        #endregion
    }
}
