/*
 * Builds and refreshes a strip of small hero heads for one side of a battle, with up to four slots
 * under Grid/Hero01 to Grid/Hero04. SmallHeroButtonUI owns a list of SmallHeroUI heads whose order
 * matches the grid slots. Each head binds one unit, draws its portrait through a Lua function and
 * shows its HP as a fill amount. Initialize must run first; if it gets no hero team, the list
 * stays null and the update and leave handlers do nothing. UpdateHeroUI is throttled by a refresh
 * timer, tops up or rebuilds heads by battle mode, then refreshes every head; OnUnitLeave greys a
 * head and flags it as left.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GameCore;
using LuaInterface;
using core;
using core.unit;
using BRAVANIA.UI;
using UnityEngine;
namespace BRAVANIA
{
    /// <summary>
    /// One small head slot: it holds the portrait returned by Lua, the unit and its attribute
    /// component, and the HP fill widget. Init must run before Update or TransparentHead use them.
    /// </summary>
    public class SmallHeroUI
    {
        /// 头部对象
        public GameObject Head;
        /// 容器对象
        public Transform Root;
        public Transform HeadAttach;

        GameObject m_headAttach;
        Transform m_headImage;  // 头像的图片对象

        /// 英雄信息（逻辑）
        public HeroInfo HeroInfo;
        public CUnit Unit;
        public IAttributes Attr;

        GameObject m_UIHP; //UI血球

        private bool m_isGrey; //是否灰色英雄

        /// <summary>
        /// Set by OnUnitLeave. While it is set, Update keeps the head grey only as long as the unit
        /// has no scene, so a living unit that is back in a scene is shown in colour again.
        /// </summary>
        public bool LeaveFlag;

        /// <summary>
        /// Can be called again on the same object to rebind it to another unit, as InitHeadByUnit
        /// and ResetHeroHead do. It reassigns the bindings and asks Lua for a fresh portrait under
        /// the same attach point, but leaves m_isGrey and LeaveFlag as they were.
        /// </summary>
        public void Init(HeroInfo heroInfo, CUnit unit, Transform parent, Transform ap, LuaFunction gSetHeroInfo)
        {
            Root = parent;
            HeadAttach = ap;

            this.HeroInfo = heroInfo;
           
            Unit = unit;
            // Update reads Attr without a null check, so the unit must carry an IAttributes
            // attribute component.
            Attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;

            m_headAttach = ap.gameObject;

            // Restores full opacity (alpha 1) on the attach point before the new portrait is
            // drawn.
            TransparentHead(false);

            // SetHeroInfo
            bool grey = true;
            // Passed to Lua as the fourth argument; it is false in offline arena and real arena
            // battles.
            bool needShowBloodrop = !PVEState.Instance.IsOfflineArena() && !PVEState.Instance.IsRealArena();
            // The Lua function's first return value must be the created portrait GameObject; its
            // child HH is the image that GreyHead greys.
            Head = gSetHeroInfo.Call(m_headAttach, heroInfo, false, needShowBloodrop, grey)[0] as GameObject;
            m_headImage = Head.transform.Find("HH");

            GameObject m_UIHPPR = parent.Find("Hero_HP").gameObject;
            // Battlefield mode hides the whole Hero_HP container, but m_UIHP is still looked up
            // below, so Update keeps writing to it.
            if (PVEState.Instance.IsBattleField())
            {
                m_UIHPPR.SetActive(false);
            }
            m_UIHP = parent.Find("Hero_HP/PR/pr_f").gameObject;
            if (!grey && needShowBloodrop)
            {
                Transform hpPR = parent.Find("Hero_HP/PR");
                hpPR.localPosition = new Vector3(-1.8f, -18, 0);
            }
        }

        /// <summary>
        /// Both greying and un-greying reset alpha to 1 and record m_isGrey, which Update compares
        /// against so the same state is not re-applied on every refresh.
        /// </summary>
        public void GreyHead(bool grey)
        {
            if (m_headImage != null)
            {
                Client.UIProxy.SetTextureGrey(m_headImage.gameObject, grey);
            }
            m_isGrey = grey;
            TransparentHead(false);
        }

        public void TransparentHead(bool enable)
        {
            Client.UIProxy.SetWidgetAlpha(m_headAttach, enable ? 0.7f : 1);
        }

        /// <summary>
        /// Skips heads that were created but never bound, such as the placeholders ResetHeroHead
        /// adds for empty slots.
        /// </summary>
        public void Update()
        {
            if (Unit == null)
            {
                return;
            }

            IAttributes attr = Attr;
            // A head is grey when the unit is dead, or when it has been flagged as left and has no
            // scene; for example, a left unit that is alive and still has a scene stays coloured.
            bool sholdGrey = attr.IsDead || (LeaveFlag && Unit.Scene == null);
            if (m_isGrey != sholdGrey)
            {
                GreyHead(sholdGrey);
            }

            // A dead unit's bar is forced to empty. The early return below then skips the ratio,
            // so a left-but-alive unit keeps the last ratio shown.
            if (attr.IsDead)
            {
                Client.UIProxy.SetFillAmount(m_UIHP, 0);
            }

            if (sholdGrey)
            {
                return;
            }

            float curHP = attr[EAttribute.ATTR_HP];
            float maxHP = attr[EAttribute.ATTR_MAX_HP];
            // The fill is the plain HP ratio; for example, 450 of 1800 HP gives 0.25.
            Client.UIProxy.SetFillAmount(m_UIHP, curHP / maxHP);
        }
    }

    /// <summary>
    /// Drives the small heads of one side; list index i always corresponds to grid slot Hero0(i+1).
    /// </summary>
    public class SmallHeroButtonUI
    {
        List<SmallHeroUI> m_heroUI;					// 队伍血量UI对象

        PveUITimer m_refreshTimer;		// 刷新操作UI频率

        GameObject m_uiRoot;			// 组件根

        LuaFunction m_gSetHeroInfo;	// 设置头像LUA接口

        bool m_isEnemy;

        /// <summary>
        /// Picks the right-hand SR anchor and prefab for the enemy side and the left-hand SL ones
        /// otherwise. With a null heroTeam nothing is attached and m_heroUI stays null, so
        /// UpdateHeroUI and OnUnitLeave return at once.
        /// </summary>
        public void Initialize(Transform root, List<HeroInfo> heroTeam, List<CUnit> unitTeam, bool isEnemy)
        {
            // The timer is created before the heroTeam check, so UpdateHeroUI ticks it even when
            // no heads exist.
            m_refreshTimer = new PveUITimer(PVEState.UI_Refresh_Interval);

            m_isEnemy = isEnemy;

            m_heroUI = null;

            string apName = m_isEnemy ? "AP_Head_SR" : "AP_Head_SL";
            string uiName = m_isEnemy ? "UI/Battle/Head_SR" : "UI/Battle/Head_SL";

            if (heroTeam != null)
            {
                m_gSetHeroInfo = LuaScriptMgr.Instance.GetLuaFunction("gSetHeroInfo2");

                GameObject ap = root.Find(apName).gameObject;
                ap.SetActive(true);

                m_uiRoot = Client.UIProxy.AttachtUI(uiName, ap);
                m_uiRoot.SetActive(true);

                m_heroUI = new List<SmallHeroUI>();
                TryInitHeroHead(heroTeam, unitTeam);
            }
        }

        /// <summary>
        /// Fills slots from the current list length up to the four-slot limit, so repeated calls
        /// only add heads for units that joined since the last call. For example, with 2 heads and
        /// a 3-unit team, i=2 builds Grid/Hero03 and i=3 hides Grid/Hero04. When heroTeam is null,
        /// each unit's own HeroInfo is used.
        /// </summary>
        private void TryInitHeroHead(List<HeroInfo> heroTeam, List<CUnit> unitTeam)
        {
            for (int i = m_heroUI.Count; i < 4; ++i)
            {
                string name = string.Format("Grid/Hero0{0}", i + 1);
                Transform tran = m_uiRoot.transform.Find(name);

                bool hasUnit = i < unitTeam.Count;
                if (hasUnit)
                {
                    tran.gameObject.SetActive(true);
                    Transform head = tran.Find("Hero_Head");
                    // Renamed to its zero-based slot index, e.g. "2" for Grid/Hero03.
                    head.gameObject.name = i.ToString();

                    SmallHeroUI ui = new SmallHeroUI();
                    if (heroTeam == null)
                    {
                        ui.Init(unitTeam[i].HeroInfo, unitTeam[i], tran, head, m_gSetHeroInfo);
                    }
                    else
                    {
                        ui.Init(heroTeam[i], unitTeam[i], tran, head, m_gSetHeroInfo);
                    }

                    m_heroUI.Add(ui);

                    if (PVEState.Instance.IsBattleField())
                    {
                        GameObject nameLabel = tran.Find("Name").gameObject;
                        nameLabel.SetActive(true);
                        Client.UIProxy.SetLabelText(nameLabel, unitTeam[i].AccountName);
                    }
                }
                else
                {
                    tran.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Binds a unit to a head by account ID. A head already holding that account is
        /// re-initialised in place; otherwise the next grid slot is used. The guard refuses calls
        /// once more than two heads exist, so with 2 heads a new account fills Grid/Hero03, logs
        /// the dump below, and later calls return early.
        /// </summary>
        public void InitHeadByUnit(CUnit unit)
        {
            if (m_heroUI.Count > 2)
            {
                Logger.LogError("2v2 enemy head init failed, count is " + m_heroUI.Count);
                return;
            }

            SmallHeroUI ui = null;
            for (int i = 0; i < m_heroUI.Count; ++i)
            {
                var head = m_heroUI[i];
                if (head.Unit != null && head.Unit.AccountID == unit.AccountID)
                {
                    ui = head;
                    break;
                }
            }

            if (ui == null)
            {
                string name = string.Format("Grid/Hero0{0}", m_heroUI.Count + 1);
                Transform tran = m_uiRoot.transform.Find(name);

                tran.gameObject.SetActive(true);
                Transform head = tran.Find("Hero_Head");

                GameObject nameLabel = tran.Find("Name").gameObject;
                nameLabel.SetActive(true);
                Client.UIProxy.SetLabelText(nameLabel, unit.AccountName);

                ui = new SmallHeroUI();
                ui.Init(unit.HeroInfo, unit, tran, head, m_gSetHeroInfo);
                m_heroUI.Add(ui);

                // A third head logs the current unit and, for every head, its account, unit, role
                // and whether it is opposite the current unit.
                if (m_heroUI.Count > 2)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("2v2 head error. curaccount={0}, uid={1}, role={2}\n", 
                        PVEState.Instance.CurUnitCache.AccountID, PVEState.Instance.CurUnitCache.UnitID, PVEState.Instance.CurUnitCache.RoleItem.ID);

                    for (int i = 0; i < m_heroUI.Count; ++i)
                    {
                        sb.AppendFormat("account={0}, uid={1}, role={2}, isOpp={3}\n", 
                            m_heroUI[i].Unit.AccountID, m_heroUI[i].Unit.UnitID, m_heroUI[i].Unit.RoleItem.ID,
                            PVEState.Instance.CurUnitCache.GetOriginalRelation(m_heroUI[i].Unit) == EBattleRelation.BATTLE_RELATION_OPPOSITE);
                    }

                    Logger.LogError(sb.ToString());
                }
            }
            else
            {
                // Rebinding reuses the slot's stored Root and HeadAttach, so the head stays in the
                // same grid cell.
                ui.Init(unit.HeroInfo, unit, ui.Root, ui.HeadAttach, m_gSetHeroInfo);
            }
        }

        //刷新英雄头像UI
        private void ResetHeroHead()
        {
            CCore core = CoreProxy.GetGameCore();
            // Runs only when the guild processor reports a change to the enemy units. The flag is
            // cleared with false (HeroButtonUI clears with true after IsMyUnitUpdated), and all
            // four slots are then synced to the returned list.
            if (core.GuildProcessor.IsEnemyUnitUpdated())
            {
                core.GuildProcessor.ClearUpdateFlag(false);
                List<CUnit> units = core.GuildProcessor.GetEnemyUnits();

                for (int i = 0; i < 4; ++i)
                {
                    string name = string.Format("Grid/Hero0{0}", i + 1);
                    Transform tran = m_uiRoot.transform.Find(name);
                    // Slots past the list length get an unbound SmallHeroUI so list index keeps
                    // matching slot index; Update skips such a head while its Unit is null.
                    SmallHeroUI ui = null;
                    if (i < m_heroUI.Count)
                    {
                        ui = m_heroUI[i];
                    }
                    else
                    {
                        ui = new SmallHeroUI();
                        m_heroUI.Add(ui);
                    }

                    if (units != null && i < units.Count)
                    {
                        GameObject n = tran.Find("Name").gameObject;
                        // A null entry blanks the name but leaves the slot's visibility and any
                        // earlier binding untouched.
                        if (units[i] == null)
                        {
                            Client.UIProxy.SetLabelText(n, string.Empty);
                        }
                        else
                        {
                            tran.gameObject.SetActive(true);
                            Transform head = tran.Find("Hero_Head");

                            ui.Init(units[i].HeroInfo, units[i], tran, head, m_gSetHeroInfo);

                            n.SetActive(true);
                            Client.UIProxy.SetLabelText(n, units[i].AccountName);
                        }
                    }
                    else
                    {
                        tran.gameObject.SetActive(false);
                    }
                }
            }
        }

        //刷新头像UI
        public void UpdateHeroUI()
        {
            // The timer is checked first, so everything below, including the top-ups, runs at most
            // once per refresh interval.
            if (!m_refreshTimer.Update())
            {
                return;
            }

            if (m_heroUI == null)
            {
                return;
            }

            // 补充加载新加入的英雄头像
            if (PVEState.Instance.IsOnlineArena() || PVEState.Instance.IsChampion() || PVEState.Instance.IsRealArena())
            {  
                // Arena and champion modes only top up the enemy side, from the account's enemy
                // hero list; this branch never extends the own side.
                if (m_isEnemy)
                {
                    CCore core = CoreProxy.GetGameCore();
                    if (m_heroUI.Count < core.Account.EnemyHeros.Count)
                    {
                        TryInitHeroHead(null, core.Account.EnemyHeros);
                    }
                }
            }
            else if (PVEState.Instance.IsBattleField())
            {
                // Battlefield tops up from Pk3v3Team2 whichever side this instance shows.
                if (m_heroUI.Count < PVEState.Instance.Pk3v3Team2.Count)
                {
                    TryInitHeroHead(null, PVEState.Instance.Pk3v3Team2);
                }
            }
            else if (PVEState.Instance.IsGuildWar())
            {
                ResetHeroHead();
            }

            if (m_heroUI.Count == 0)
            {
                return;
            }

            // ---- 刷新队伍的UI
            for (int i = 0; i < m_heroUI.Count; ++i)
            {
                m_heroUI[i].Update();
            }
        }

        //英雄离场
        public void OnUnitLeave(CUnit unit)
        {
            if (m_heroUI == null)
            {
                return; //使用HeroButtonUI的情况
            }

            //将离场的英雄头像变成挂起状态
            for (int i = 0; i < m_heroUI.Count; ++i)
            {
                SmallHeroUI hui = m_heroUI[i];
                // Heads are matched by CUnit reference, not by account ID.
                if (hui.Unit == unit)
                {
                    hui.GreyHead(true);
                    hui.LeaveFlag = true;
                    m_heroUI[i] = hui;

                    // The leave tip is shown only when the unit has no scene.
                    if (unit.Scene == null)
                    {
                        PVEState.Instance.ShowTip(MultiLang.GetTextF("玩家 {0} 已经离开了队伍", unit.AccountName), false);
                    }
                    break;
                }
            }
        }

    }
}
