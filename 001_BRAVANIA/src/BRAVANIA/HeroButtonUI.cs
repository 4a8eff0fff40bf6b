/*
 * Manages one side's column of hero heads in battle. Slots Hero01 to Hero04 hold the team: list
 * index 0 is the current hero, shown by CurHeroUI, and indices 1 to 3 are shown by OtherHeroUI
 * entries, with m_otherState[i] paired to m_heroUI[i+1]. An optional Hero05 slot shows a teammate
 * through TeamMateUI. Initialize must run first and builds no heads without a hero team. Clicking
 * another head asks the account to change hero, and ChangeHeroUIByRoleID reorders the list and
 * starts a swap animation that UpdateHeroUI advances every call. The rest of UpdateHeroUI tops up
 * or rebuilds heads by battle mode and, once per refresh interval, pushes each head into its state
 * UI.
 */
using System;
using System.Collections.Generic;
using GameCore;
using LuaInterface;
using core;
using BRAVANIA.UI;
using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// 头像按钮控制
    /// </summary>
    public class HeroButtonUI
    {
        /// <summary>
        /// When false, clicks on other heads are ignored without a tip.
        /// </summary>
        public bool Enable = true;

        List<HeroUI> m_heroUI;					//队伍血量UI对象
        CurHeroUI m_curState;					//当前英雄UI状态
        List<OtherHeroUI> m_otherState;			//其他英雄UI状态

        TeamMateUI m_teamMateState;
        GameObject m_teamMateUI;

        const float ChangeTime = 0.3f;			//换人状态持续时间

        /// <summary>
        /// Positive while a head swap is animating; UpdateHeroUI counts it down by frame time, and
        /// ChangeHeroClick refuses clicks while it is positive.
        /// </summary>
        float m_changeTimer;					//换人状态计时器
        bool m_isEnemy;

        bool m_disableChangeHero;

        GameObject m_uiRoot;			//组件根

        LuaFunction m_gSetHeroInfo;				//设置头像LUA接口

        PveUITimer m_refreshTimer;		//刷新操作UI频率

        /// <summary>
        /// Picks right-hand anchors for the enemy side and left-hand ones otherwise; in JYZ mode
        /// both sides load the same UI_JYZHead prefab. Without a hero team m_uiRoot is never set
        /// and m_heroUI stays null.
        /// </summary>
        public void Initialize(
            Transform root,
            List<HeroInfo> heroTeam,
            List<CUnit> unitTeam,
            bool isEnemy,
            bool disableChangeHero)
        {
            m_refreshTimer = new PveUITimer(PVEState.UI_Refresh_Interval);

            m_disableChangeHero = disableChangeHero;
            m_changeTimer = 0;
            m_isEnemy = isEnemy;
            string apName = m_isEnemy ? "AP_Head_R" : "AP_Head_L";
            string uiName;
            if (PVEState.Instance.IsJYZ())
            {
                uiName = "UI/Battle/UI_JYZHead";
            }
            else
            {
                uiName = m_isEnemy ? "UI/Battle/Head_R" : "UI/Battle/Head_L";
            }

            if (heroTeam != null)
            {
                m_gSetHeroInfo = LuaScriptMgr.Instance.GetLuaFunction("gSetHeroInfo2");

                GameObject ap = root.Find(apName).gameObject;
                ap.SetActive(true);

                m_uiRoot = Client.UIProxy.AttachtUI(uiName, ap);
                m_uiRoot.SetActive(true);

                // CurHeroUI binds to the UI root itself, while TryInitHeroHead creates the
                // OtherHeroUI entries per slot.
                m_curState = new CurHeroUI();
                m_curState.Init(m_uiRoot.transform);
                m_heroUI = new List<HeroUI>();
                m_otherState = new List<OtherHeroUI>();

                TryInitHeroHead(heroTeam, unitTeam);
            }
            else
            {
                m_heroUI = null;
            }

            // On the own side in online arena, the emote trigger (the second child of the root's
            // first child) gets its collider enabled, and a PveEmote on the battle root is pointed
            // at it.
            if (PVEState.Instance.IsOnlineArena() && !m_isEnemy && m_uiRoot != null)
            {
                GameObject parent = m_uiRoot;
                GameObject emoTrigger = m_uiRoot.transform.GetChild(0).GetChild(1).gameObject;
                emoTrigger.collider.enabled = true;

                PveEmote pe = root.gameObject.AddComponent<PveEmote>();
                pe.AttachPoint = parent;
                pe.TriggerPoint = emoTrigger;
            }

            // Battlefield adds a kill-info component whichever side this instance shows.
            if (PVEState.Instance.IsBattleField())
            {
                PveKillInfo pk = root.gameObject.AddComponent<PveKillInfo>();
                pk.AttachPoint = m_uiRoot;
            }
        }

        /// <summary>
        /// Adds heads from the current list length up to four slots, so later calls only cover
        /// newly joined units. For example, with 1 head and a 2-unit team, i=1 builds Hero02, and
        /// i=2 and i=3 hide Hero03 and Hero04. Slot 0 gets no OtherHeroUI, which keeps m_otherState
        /// one entry shorter than m_heroUI.
        /// </summary>
        private void TryInitHeroHead(List<HeroInfo> heroTeam, List<CUnit> unitTeam)
        {
            for (int i = m_heroUI.Count; i < 4; ++i)
            {
                string name = string.Format("Hero0{0}", i + 1);
                Transform tran = m_uiRoot.transform.Find(name);

                bool hasUnit = i < unitTeam.Count;
                if (hasUnit)
                {
                    tran.gameObject.SetActive(true);
                    Transform head = tran.Find("Hero_Head");
                    // ChangeHeroClick parses this name back into a list index, so it must stay the
                    // plain slot number.
                    head.gameObject.name = i.ToString();

                    HeroUI ui = new HeroUI();
                    if (heroTeam == null)
                    {
                        ui.Init(unitTeam[i].HeroInfo, unitTeam[i], head, m_gSetHeroInfo);
                    }
                    else
                    {
                        ui.Init(heroTeam[i], unitTeam[i], head, m_gSetHeroInfo);
                    }

                    if (!m_isEnemy)
                    {
                        // Own-side portraits are mirrored.
                        ui.FlipHorizontal();
                    }

                    m_heroUI.Add(ui);

                    if (i > 0)
                    {
                        OtherHeroUI others = new OtherHeroUI();
                        others.Init(tran, m_isEnemy || m_disableChangeHero, m_isEnemy);
                        m_otherState.Add(others);

                        // Only own-side heads with manual change allowed become clickable; in
                        // NewPK2V2 mode the other, non-clickable slots are hidden.
                        if (!m_isEnemy && !m_disableChangeHero)
                        {
                            Client.UIProxy.RegisterClickEvent(head.gameObject, ChangeHeroClick);
                        }
                        else if (PVEState.Instance.IsNewPK2V2())
                        {
                            tran.gameObject.SetActive(false);
                        }

                        if (PVEState.Instance.IsBattleField())
                        {
                            GameObject nameLabel = tran.Find("Name").gameObject;
                            nameLabel.SetActive(true);
                            Client.UIProxy.SetLabelText(nameLabel, unitTeam[i].AccountName);
                        }
                    }
                }
                else
                {
                    tran.gameObject.SetActive(false);
                }
            }
        }

        public void ResetHeroHead()
        {
            // Guild war only: it runs when the guild processor reports own units changed, clears
            // that flag, then syncs all four slots with the returned list. Placeholder heads keep
            // list index matching slot index.
            CCore core = CoreProxy.GetGameCore();
            if (core.GuildProcessor.IsMyUnitUpdated())
            {
                core.GuildProcessor.ClearUpdateFlag(true);
                List<CUnit> units = core.GuildProcessor.GetMyUnits();

                for (int i = 0; i < 4; ++i)
                {
                    string name = string.Format("Hero0{0}", i + 1);
                    Transform tran = m_uiRoot.transform.Find(name);
                    HeroUI ui = null;
                    if (i < m_heroUI.Count)
                    {
                        ui = m_heroUI[i];
                    }
                    else
                    {
                        ui = new HeroUI();
                        m_heroUI.Add(ui);
                    }

                    // Creates a state entry when the slot index exceeds the current count;
                    // starting from an empty list, i=1, 2 and 3 each add one, leaving one entry
                    // per non-current slot.
                    if (i > 0 && i > m_otherState.Count)
                    {
                        var others = new OtherHeroUI();
                        others.Init(tran, m_isEnemy || m_disableChangeHero, true);
                        m_otherState.Add(others);
                    }

                    if (units != null && i < units.Count)
                    {
                        // A null unit keeps the slot's earlier binding and only clears the name
                        // label for non-current slots.
                        if (units[i] == null)
                        {
                            if (i > 0)
                            {
                                GameObject n = tran.Find("Name").gameObject;
                                Client.UIProxy.SetLabelText(n, string.Empty);
                            }
                        }
                        else
                        {
                            tran.gameObject.SetActive(true);
                            Transform head = tran.Find("Hero_Head");

                            ui.Init(units[i].HeroInfo, units[i], head, m_gSetHeroInfo);
                            if (!m_isEnemy)
                            {
                                ui.FlipHorizontal();
                            }

                            if (i > 0)
                            {
                                if (!m_isEnemy && !m_disableChangeHero)
                                {
                                    Client.UIProxy.RegisterClickEvent(head.gameObject, ChangeHeroClick);
                                }

                                GameObject n = tran.Find("Name").gameObject;
                                n.SetActive(true);
                                Client.UIProxy.SetLabelText(n, units[i].AccountName);
                            }
                        }
                    }
                    else
                    {
                        tran.gameObject.SetActive(false);
                    }
                }
            }
        }

        public void InitHeadByUnit(CUnit unit)
        {
            // The teammate slot Hero05 is set up on first use; later calls rebind the same
            // TeamMateUI to the given unit.
            if (m_teamMateState == null)
            {
                m_teamMateState = new TeamMateUI();
                m_teamMateUI = m_uiRoot.transform.Find("Hero05").gameObject;
                m_teamMateUI.SetActive(true);
            }

            m_teamMateState.Init(unit, m_teamMateUI.transform, m_gSetHeroInfo);
        }

        public CUnit GetTeamMate()
        {
            // Returns null until InitHeadByUnit has run.
            if (m_teamMateState != null)
            {
                return m_teamMateState.Unit;
            }

            return null;
        }

        /// <summary>
        /// 点击更换Hero头像按纽
        /// </summary>
        public void ChangeHeroClick(GameObject button)
        {
            // Guards run in order: disabled manual change and camp war each show a tip, while
            // Enable being false or a running swap return silently.
            if (m_disableChangeHero)
            {
                PVEState.Instance.ShowTip(MultiLang.GetText("该类型战斗不能手动换人"), false);
                return;
            }

            if (PVEState.Instance.IsCampWar())
            {
                PVEState.Instance.ShowTip(MultiLang.GetText("正邪对抗战斗不能手动换人"), false);
                return;
            }

            if (!Enable || m_changeTimer > 0)
            {
                return;
            }

            // The clicked object's name is the index set in TryInitHeroHead. Only the account
            // change is requested here; the list is not reordered.
            int idx = int.Parse(button.name);
            CAccount account = Player.Instance.GetAccount();
            account.ChangeHero(m_heroUI[idx].HeroInfo.m_dwTemplateID, false, false);
        }

        /// <summary>
        /// 通过英雄ID切换头像UI
        /// </summary>
        public void ChangeHeroUIByRoleID(uint roleID)
        {
            // A swap still animating is finished at once, so the new reorder starts from settled
            // positions.
            if (m_changeTimer > 0)
            {
                for (int i = 0; i < m_heroUI.Count; ++i)
                {
                    m_heroUI[i].EndMove();
                }

                m_changeTimer = 0;
            }

            // The search starts at 1 because index 0 is already the current hero; an ID that is
            // not found leaves the UI unchanged.
            for (int i = 1; i < m_heroUI.Count; ++i)
            {
                if (m_heroUI[i].HeroInfo.m_dwTemplateID == roleID)
                {
                    ChangeHeroUI(i);
                    break;
                }
            }
        }

        public void ChangeHeroUI(int iCurIdx)
        {
            // Rotates the list so the chosen head becomes index 0 and every head before it shifts
            // down one slot. For example, with [A,B,C] and iCurIdx 2, C moves to A's place, B to
            // C's place and A to B's place, and the list becomes [C,A,B]. Heads after iCurIdx are
            // untouched.
            HeroUI head = m_heroUI[iCurIdx];
            head.TransparentHead(false);

            // Each head's parent and position are read before its own BeginMove call and become
            // the target for the next head moved in the loop.
            Transform oldParent = head.Head.transform.parent;
            Vector3 oldPos = head.Head.transform.localPosition;

            Transform targetParent = m_heroUI[0].Head.transform.parent;
            Vector3 targetPos = m_heroUI[0].Head.transform.localPosition;
            head.BeginMove(targetParent, targetPos);

            for (int i = iCurIdx; i > 0; --i)
            {
                HeroUI mine = m_heroUI[i - 1];

                targetParent = oldParent;
                targetPos = oldPos;
                oldParent = mine.Head.transform.parent;
                oldPos = mine.Head.transform.localPosition;
                mine.BeginMove(targetParent, targetPos);

                m_heroUI[i] = mine;
            }

            m_heroUI[0] = head;

            m_changeTimer = ChangeTime;
            // NewPK2V2 mode uses a tiny timer, so the next UpdateHeroUI ends the move at once for
            // any frame longer than 0.0001 s; clicks are still blocked until then.
            if (PVEState.Instance.IsNewPK2V2())
            {
                m_changeTimer = 0.0001f;
            }
        }

        /// <summary>
        /// 更新头像UI
        /// </summary>
        public void UpdateHeroUI()
        {
            // The teammate head refreshes on every call, before the null check and the refresh
            // throttle.
            if (m_teamMateState != null)
            {
                m_teamMateState.Update();
            }

            if (m_heroUI == null)
            {
                return;
            }

            // 补充加载新加入的英雄头像
            if (PVEState.Instance.IsBattleField())
            {
                if (m_heroUI.Count < PVEState.Instance.Pk3v3Team1.Count)
                {
                    TryInitHeroHead(null, PVEState.Instance.Pk3v3Team1);
                }
            }
            else if (PVEState.Instance.IsOnlineCampaign() || PVEState.Instance.IsShenDiaoMap())
            {
                var team = CoreProxy.GetGameCore().Account.TeamHeros;
                if (m_heroUI.Count < team.Count)
                {
                    TryInitHeroHead(null, team);
                }
            }
            else if (PVEState.Instance.IsPK2V2())
            {
                var team = CoreProxy.GetGameCore().Account.BattleHeros;
                if (m_heroUI.Count < team.Count)
                {
                    TryInitHeroHead(null, team);
                }
            }
            else if (PVEState.Instance.IsNewPK2V2())
            {
                var team = CoreProxy.GetGameCore().Account.BattleHeros;
                if (m_heroUI.Count < team.Count)
                {
                    TryInitHeroHead(null, team);
                }
            }
            else if (PVEState.Instance.IsGuildWar())
            {
                ResetHeroHead();
            }

            // With no heads, camp-war maps try to build them from the enemy hero list; other modes
            // stop here.
            if (m_heroUI.Count == 0)
            {
                if (PVEState.Instance.CurrentMapCfg.MapType == EMapType.EMT_CAMP_WAR)
                {
                    CCore core = CoreProxy.GetGameCore();
                    TryInitHeroHead(null, core.Account.EnemyHeros);
                    if (m_heroUI.Count == 0)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            if (m_changeTimer > 0)
            {
                // rate falls from 1 to 0, placing each head at StartPos when rate is 1 and at
                // TargetPos when it is 0; after 0.15 s rate is 0.5, halfway. Once rate reaches 0
                // every head gets EndMove and the timer stays non-positive, so this block is
                // skipped afterwards.
                m_changeTimer -= Time.deltaTime;
                float rate = m_changeTimer / ChangeTime;
                if (rate <= 0)
                {
                    for (int i = 0; i < m_heroUI.Count; ++i)
                    {
                        m_heroUI[i].EndMove();
                    }
                }
                else
                {
                    for (int i = 0; i < m_heroUI.Count; ++i)
                    {
                        HeroUI hui = m_heroUI[i];
                        hui.Head.transform.localPosition = hui.TargetPos + (hui.StartPos - hui.TargetPos) * rate;

                        // The head moving into the current slot swings sideways: its x is
                        // StartPos.x plus sin(rate·π)·150, which peaks at 150 units at rate 0.5
                        // and is zero at both ends, positive for the own side and negative for the
                        // enemy.
                        if (i == 0)
                        {
                            float dir = m_isEnemy ? -1 : 1;
                            Vector3 pos = hui.Head.transform.localPosition;
                            pos.x = hui.StartPos.x + (Mathf.Sin(rate * Mathf.PI) * 150 * dir);
                            hui.Head.transform.localPosition = pos;
                        }
                    }
                }
            }

            // The animation above runs on every call; only the state refresh below waits for the
            // refresh timer.
            if (!m_refreshTimer.Update())
            {
                return;
            }

            // Each state entry i shows m_heroUI[i+1]; entries without a matching head are skipped.
            m_curState.Update(m_heroUI[0]);
            for (int i = 0; i < m_otherState.Count; ++i)
            {
                if (i + 1 < m_heroUI.Count)
                {
                    m_otherState[i].Update(m_heroUI[i + 1]);
                }
            }
        }

        public void OnUnitLeave(CUnit unit)
        {
            // Only non-current heads, at indices 1 to m_otherState.Count, are checked, matched by
            // unit reference. The leave tip appears only when the unit no longer has a scene.
            if (m_otherState == null)
            {
                return; //使用SmallHeroButtonUI的情况
            }

            for (int i = 0; i < m_otherState.Count; ++i)
            {
                HeroUI hui = m_heroUI[i + 1];
                if (hui.Unit == unit)
                {
                    hui.GreyHead(true);
                    hui.LeaveFlag = true;
                    m_heroUI[i + 1] = hui;

                    if (unit.Scene == null)
                    {
                        PVEState.Instance.ShowTip(MultiLang.GetTextF("玩家 {0} 已经离开了战斗", unit.AccountName), false);
                    }
                    break;
                }
            }
        }

        //设置头像的血球播放特效
        public void TriggerHealFx(CUnit unit)
        {
            // Plays the heal effect on every non-current head bound to the unit; this method never
            // plays it on the current head at index 0.
            if (m_otherState == null || m_heroUI == null)
            {
                return;
            }

            for (int i = 0; i < m_otherState.Count; ++i)
            {
                if (i + 1 < m_heroUI.Count && m_heroUI[i + 1].Unit == unit)
                {
                    m_otherState[i].ShowHealFx();
                }
            }
        }
    }
}
