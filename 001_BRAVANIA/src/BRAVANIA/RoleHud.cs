/*
 * Builds and runs a head-up display above one Role: a health bar, a cast-progress slider, a name
 * label, a debuff icon and floating text. Init builds it from a UI prefab attached to a locator
 * child of the role. It colors the bar and name by game mode and by the role's relation to the
 * current hero, and keeps only the bar frame that fits the hero size. Init can refuse to build (no
 * main camera, no current hero outside spectator modes, teams not ready), so the popup and percent
 * methods, except PopFx, retry it first and return quietly if it still fails. Show(true) without a
 * camera sets a flag, and Update retries once a camera exists. Update counts down two timers that
 * SetPercentHP, SetPercentCaster and Show reset, and it hides the health bar and caster slider
 * when they expire unless the bar is forced on.
 */
using UnityEngine;
using System;
using BRAVANIA.Data;
using GameCore;


namespace BRAVANIA
{
	//Role的HUD管理，现在主要是处理 血条显示

    public class RoleHud
    {
        /// <summary>
        /// Seconds the health bar or caster slider stays up after an update. It is static, so
        /// changing it affects every RoleHud; Show(true) uses one second less, which is 2 with the
        /// default 3.
        /// </summary>
        public static float ShowTime = 3.0f;			//下次在哪个x秒后隐藏

        /// <summary>
        /// The owning role: its transform parents the locator, and its CoreUnit and RoleAttribute
        /// drive colors, labels and the first fill.
        /// </summary>
        private Role m_role;

        /// <summary>
        /// Its IsVisible is checked before any element is activated, so parts never appear while
        /// the follow target reports not visible.
        /// </summary>
        private UIFollowTarget m_followTarget = null;
        private GameObject m_hud = null;
        private GameObject m_hudHP = null;
        private GameObject m_hudDebuff = null;
        private GameObject m_imgDebuff = null;
        private GameObject m_casterSlider = null;
        private GameObject m_Name = null;
        private GameObject m_hudText = null;
        /// <summary>
        /// First and second components returned for the text child; either stays null if fewer come
        /// back. The second one is used only for damage text that carries the critical marker.
        /// </summary>
        private Component  m_hudTextC1 = null;
        private Component  m_hudTextC2 = null;
        /// <summary>
        /// Countdown timers in seconds, lowered each frame by Update; while above zero, Update
        /// leaves the health bar or caster slider as it is. They can end slightly below zero.
        /// </summary>
        private float m_fHUDHPShowTime = 0.0f;
        private float m_fHUDCPShowTime = 0.0f;
        /// <summary>
        /// Set once Init gets past its early returns and builds the HUD; every public method that
        /// draws checks it before touching the HUD objects.
        /// </summary>
        private bool  m_bIsInit = false;
        /// <summary>
        /// Set by Show(true) while there is no main camera, so that Update can replay Show(true)
        /// later; cleared by a Show(true) after the HUD is built.
        /// </summary>
        private bool  m_needFirstShow = false;


        /// <summary>
        /// When true, Update shows the health bar whenever the follow target is visible, whatever
        /// the timer says. Init sets it for some modes and map types.
        /// </summary>
        private bool m_bForceShowHP;

        /// <summary>
        /// Anchor object that the HUD and popup effects hang from. FxLoadFinish tests it for null,
        /// and UnInit clears it so late effects are dropped.
        /// </summary>
        private GameObject m_hudLocater;

        public RoleHud(Role role)
        {
            m_role = role;
        }

        public float CurrentHPPercent
        {
            get
            {
                return 0f;
            }
        }

        public float CurrentTolerancePercent
        {
            get
            {
                return 0f;
            }
        }

        public int CurrentToleranceStage
        {
            get
            {
                return 0;
            }
        }

        #region 方法
        /// <summary>
        /// Returns false and builds nothing when a precondition fails, so callers can simply call
        /// again later. Each full pass creates a new locator and HUD, which is why callers guard
        /// with m_bIsInit. It returns true even when max HP is not positive.
        /// </summary>
        public bool Init()
        {
            // Without a main camera the HUD is not built; Show records the request in
            // m_needFirstShow instead.
            if (Camera.main == null)
                return false;


            // When the account has no current hero, the cached unit from PVEState stands in. Only
            // JYZ or champion spectators continue with curHero still null, so later code must
            // allow a null curHero.
            CUnit curHero = CoreProxy.GetGameCore().Account.CurHero;
            if (curHero == null)
            {
                if (PVEState.Instance.CurUnitCache != null)
                    curHero = PVEState.Instance.CurUnitCache;
                else if (!(PVEState.Instance.IsJYZ() && PVEState.Instance.IsSpectator) && !(PVEState.Instance.IsChampion() && PVEState.Instance.IsChampionSpectator))
                {
                    return false;
                }
            }
            //先判断战场里是否是p1p2阵营，如果不是，那要等到（什么时候？暂定onEnterWar函数里）进入战场才能显示
            if (PVEState.Instance.IsGuildWar() && !WarUI.Instance.IsTeamInited)
                return false;

            // In the new 2v2 mode the HUD waits until the top menu exists and reports a nonzero
            // team id.
            if (PVEState.Instance.IsNewPK2V2())
            {
                //决斗场：如果不是玩家申请进入的地方（如作为信息而被服务器发送过来，或自己被倒转相机错误设置）这个时候坦克模型显示血条会设置错误，所以出现如果不是我主动发起比赛就不显示血条的逻辑
                if (PveTopMenu.Instance == null || PveTopMenu.Instance.MyTeamId == 0)
                    return false;
            }


            // The flags and timers are set before the objects exist. Timers at zero keep the bar
            // hidden until the first SetPercentHP.
            m_bIsInit = true;
            m_fHUDHPShowTime = 0f;
            m_fHUDCPShowTime = 0f;

            //创建定位点
            m_hudLocater = new GameObject("UI_HUDLocater");            
            // Parenting to the role makes the HUD follow it, with its anchor 1.8 units above the
            // role's origin in local space.
            m_hudLocater.transform.parent = m_role.transform;
            m_hudLocater.transform.localPosition = new Vector3(0, 1.8f, 0);
            m_hudLocater.transform.localRotation = Quaternion.identity;            

            // The prefab must contain children named Debuff, Debuff/Icon01, Text, HP (with
            // Foreground and S01 to S03), CasterSlider and Name. A missing child makes the
            // .gameObject access throw.
            m_hud = Client.UIProxy.AttachHUD("UI/Battle/UI_HUD", m_hudLocater);
            m_hudDebuff = m_hud.transform.Find("Debuff").gameObject;
            m_imgDebuff = m_hud.transform.Find("Debuff/Icon01").gameObject;
            m_hudDebuff.SetActive(true);

            m_hudText = m_hud.transform.Find("Text").gameObject;
            // Only the first two returned components are kept; a null or empty result leaves both
            // text fields null.
            Component[] comps = Client.UIProxy.GetHudTextComponents(m_hudText);
            if (comps != null && comps.Length >= 1)
            {
                m_hudTextC1 = comps[0];
            }
            if (comps != null && comps.Length >= 2)
            {
                m_hudTextC2 = comps[1];
            }
            m_hudText.SetActive(false);

            
            m_hudHP = m_hud.transform.Find("HP").gameObject;
            m_hudHP.SetActive(false);

            m_followTarget = m_hud.GetComponent<UIFollowTarget>();
            // The unit's team id is only looked up in JYZ or champion modes, and it stays 0
            // otherwise; it decides spectator bar colors here and JYZ name colors below.
            uint t_nUnitTeamId = 0;
            if (PVEState.Instance.IsJYZ() || PVEState.Instance.IsChampion())
                t_nUnitTeamId = PVEState.Instance.GetUnitTeamId(m_role.CoreUnit);
            //如果 是进入JYZ 或者是Online竞技场 或者是角斗场 或 公会活动 或 国战 玩法，
            //当前视角没有本阵营/队伍玩家（这个时候CurHero==null），只在 血条的前景精灵 颜色设置
            GameObject foreGround = m_hudHP.transform.Find("Foreground").gameObject;
            // Spectators have no side of their own, so the bar shows yellow-green for the blue
            // team and red for the rest. Everyone else sees yellow-green for their own hero and
            // allies, light blue for neutrals, and red for everything else, including any unit
            // when curHero is null.
            if ((PVEState.Instance.IsJYZ()&&PVEState.Instance.IsSpectator)|| (PVEState.Instance.IsChampion() && PVEState.Instance.IsChampionSpectator))
            {
                if (t_nUnitTeamId == SpectatorUI.BlueTeamId)
                    Client.UIProxy.SetSpriteColor(foreGround, new Color(167.0f / 255.0f, 255.0f / 255.0f, 0.0f));
                else
                    Client.UIProxy.SetSpriteColor(foreGround, new Color(1f, 0.0f, 0.0f));
            }
            else
            {
                if (m_role == UserControl.Instance.CurrentHero || (curHero != null && m_role.CoreUnit.GetOriginalRelation(curHero) == EBattleRelation.BATTLE_RELATION_AMICABLE))
                {
                    Client.UIProxy.SetSpriteColor(foreGround, new Color(167.0f / 255.0f, 255.0f / 255.0f, 0.0f));
                }
                else if (curHero != null && m_role.CoreUnit.GetOriginalRelation(curHero) == EBattleRelation.BATTLE_RELATION_NEUTRAL)
                {
                    Client.UIProxy.SetSpriteColor(foreGround, new Color(92.0f / 255.0f, 181.0f / 255.0f, 1f));
                }
                else
                {
                    Client.UIProxy.SetSpriteColor(foreGround, new Color(1f, 0.0f, 0.0f));
                }
            }            
            
            m_casterSlider = m_hud.transform.Find("CasterSlider").gameObject;
            m_casterSlider.SetActive(false);

            m_Name = m_hud.transform.Find("Name").gameObject;

            #region 判断是否为名字颜色红色的
            // The name rules run in order, and the first that matches jumps to EndLabel. In these
            // online modes only heroes are handled here; non-hero units fall through to the later
            // rules.
            if (PVEState.Instance.IsOnlineArena() || PVEState.Instance.IsChampion()
                        || PVEState.Instance.IsOnlineCampaign() || PVEState.Instance.IsGuildBoss() || PVEState.Instance.IsSummonBoss()
                        || PVEState.Instance.IsCampWar() || PVEState.Instance.IsGuildCamp() || PVEState.Instance.IsBattleField()
                        || PVEState.Instance.IsGuildWar() || PVEState.Instance.IsShenDiaoMap() || PVEState.Instance.IsPK2V2() || PVEState.Instance.IsNewPK2V2())
            {
                if (m_role.CoreUnit.UnitType == EUnitType.EUT_HERO)
                {
                    m_Name.SetActive(true);

                    Client.UIProxy.SetLabelText(m_Name, m_role.CoreUnit.AccountName);

                    // The other heroes are colored relative to the viewer. In the battlefield,
                    // guild-war and 2v2 branches below, curHero is dereferenced without a null
                    // check.
                    if (curHero != m_role.CoreUnit)
                    {
                        if (PVEState.Instance.IsOnlineArena() || PVEState.Instance.IsChampion())
                        {
                            // red
                            Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName,
                                new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                        }
                        else if (PVEState.Instance.IsOnlineCampaign() || PVEState.Instance.IsGuildBoss() || PVEState.Instance.IsSummonBoss()
                            || PVEState.Instance.IsCampWar() || PVEState.Instance.IsGuildCamp() || PVEState.Instance.IsShenDiaoMap())
                        {
                            // green
                            Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName,
                                new Color(0f, 1f, 86f / 255f), new Color(105f / 255f, 251f / 255f, 20f / 255f));
                        }
                        else if (PVEState.Instance.IsBattleField())
                        {
                            //某个阵营是否为红色阵营
                            uint teamId = CoreProxy.GetGameCore().PK3V3Processor.GetTeamID(1);
                            // The red gradient goes to non-opponents when team 1 is the red team,
                            // and to opponents otherwise. Anyone not matched keeps the plain label
                            // set above.
                            if (teamId == PVEState.RedTeamID)
                            {
                                if (curHero.GetOriginalRelation(m_role.CoreUnit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                                {
                                    // red
                                    Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName,
                                        new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                                }
                            }
                            else
                            {
                                if (curHero.GetOriginalRelation(m_role.CoreUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
                                {
                                    // red
                                    Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName,
                                        new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                                }
                            }
                        }
                        else if(PVEState.Instance.IsGuildWar())
                        {
                            // Same split as the battlefield case, but WarUI's IsRedTeam decides
                            // which side gets the red gradient.
                            if (WarUI.Instance.IsRedTeam)
                            {
                                if (curHero.GetOriginalRelation(m_role.CoreUnit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                                {
                                    // red
                                    Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName,
                                        new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                                }
                            }
                            else
                            {
                                if (curHero.GetOriginalRelation(m_role.CoreUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
                                {
                                    // red
                                    Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName,
                                        new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                                }
                            }
                        }
                        else if (PVEState.Instance.IsPK2V2())
                        {
                            if (curHero.GetOriginalRelation(m_role.CoreUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
                            {
                                // red
                                Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName,
                                    new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                            }
                        }
                        else if (PVEState.Instance.IsNewPK2V2())
                        {
                            // With team id 101, non-opponents get the red gradient; with 102,
                            // opponents do. Any other id leaves the plain label.
                            if (PveTopMenu.Instance.MyTeamId == 101 && curHero.GetOriginalRelation(m_role.CoreUnit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                            {
                                Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName, new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                            }
                            if (PveTopMenu.Instance.MyTeamId == 102 && curHero.GetOriginalRelation(m_role.CoreUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
                            {
                                Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName, new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                            }
                        }
                    }
                    else
                    {
                        // The viewer's own hero gets the red gradient only when the viewer's side
                        // counts as red by the same test its mode uses above.
                        if (PVEState.Instance.IsBattleField())
                        {
                            uint teamId = CoreProxy.GetGameCore().PK3V3Processor.GetTeamID(1);
                            if (teamId == PVEState.RedTeamID)
                            {
                                // red
                                Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName,
                                    new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                            }
                        }
                        else if (PVEState.Instance.IsGuildWar())
                        {
                            if (WarUI.Instance.IsRedTeam)
                            {
                                // red
                                Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName,
                                    new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                            }
                        }
                        else if (PVEState.Instance.IsNewPK2V2())
                        {
                            if (PveTopMenu.Instance.MyTeamId == 101)
                            {
                                Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName, new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                            }
                        }
                    }

                    //这里不过是是否显示血条的设置
                    //true:表立跟任何界面就血条是否处于显示或隐藏状态无关，都会显示
                    m_bForceShowHP = PVEState.Instance.IsOnlineArena() || PVEState.Instance.IsChampion();
                    // Skips the remaining rules for heroes in these modes, so forced HP here
                    // depends only on arena or champion.
                    goto EndLabel;
                }
            }


            // jyz
            if (PVEState.Instance.IsJYZ())
            {
                // JYZ heroes show their account name, plain for the blue team and in the red
                // gradient for any other team id.
                if (m_role.CoreUnit.UnitType == EUnitType.EUT_HERO)
                {
                    m_Name.SetActive(true);

                    if (t_nUnitTeamId == SpectatorUI.BlueTeamId)
                    {
                        Client.UIProxy.SetLabelText(m_Name, m_role.CoreUnit.AccountName);
                    }
                    else
                    {
                        Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName,
                            new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                    }
                    goto EndLabel;
                }
            }

            // Boss
            if (m_role.CoreUnit.NpcType == ENpcType.ENpcType_Guard || m_role.CoreUnit.NpcType == ENpcType.ENT_BOSS)
            {
                m_Name.SetActive(true);
                Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.RoleItem.Name,
                            new Color(1f, 151f / 255f, 39f / 255f), new Color(1f, 176f / 255f, 56f / 255f));
                goto EndLabel;
            }
            // 怪物攻城
            else if (PVEState.Instance.CurrentMapCfg.MapType == EMapType.EMapType_Defence && m_role.CoreUnit.UnitType == EUnitType.EUT_HERO)
            {
                m_Name.SetActive(true);

                if (curHero != null && curHero.GetOriginalRelation(m_role.CoreUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.RoleItem.Name,
                    new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                }
                else
                {
                    Client.UIProxy.SetLabelText(m_Name, m_role.CoreUnit.RoleItem.Name);
                }

                m_bForceShowHP = true;
                goto EndLabel;
            }
            // 竞技场
            else if (PVEState.Instance.CurrentMapCfg.MapType == EMapType.EMapType_Arena)
            {
                // Arena maps drop the name label entirely. Show checks m_Name for null, so nulling
                // it here is required.
                UnityEngine.Object.Destroy(m_Name);
                m_Name = null;
                m_bForceShowHP = true;
                goto EndLabel;
            }
            // PVP
            else if (PVEState.Instance.IsPVPMap() && m_role.CoreUnit.UnitType == EUnitType.EUT_HERO)
            {
                // On PVP maps only opponents keep a label: the account name in the red gradient on
                // offline-arena and guild maps, the item name plain elsewhere. All heroes get the
                // forced bar.
                if (curHero != null && curHero.GetOriginalRelation(m_role.CoreUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    m_Name.SetActive(true);
                    if (PVEState.Instance.CurrentMapCfg.MapType == EMapType.EMT_OFFLINE_ARENA
                        || PVEState.Instance.CurrentMapCfg.MapType == EMapType.EMapType_Guild)
                    {
                        Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.AccountName,
                            new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                    }
                    else
                    {
                        Client.UIProxy.SetLabelText(m_Name, m_role.CoreUnit.RoleItem.Name);
                    }
                }
                else
                {
                    UnityEngine.Object.Destroy(m_Name);
                    m_Name = null;
                }
                m_bForceShowHP = true;
                goto EndLabel;
            }
            // 国战
            else if (PVEState.Instance.IsGuildWar())
            {
                // In guild war, role item 8201 gets its name in the red gradient and 8202 plain.
                // Other units fall through to the generic rules.
                if (m_role.CoreUnit.RoleItem.ID == 8201 || m_role.CoreUnit.RoleItem.ID == 8202)
                {
                    m_Name.SetActive(true);
                    if (m_role.CoreUnit.RoleItem.ID == 8201)
                    {
                        Client.UIProxy.SetLabelGradientColor(m_Name, m_role.CoreUnit.RoleItem.Name,
                        new Color(1f, 11f / 255f, 11f / 255f), new Color(1f, 83f / 255f, 32f / 255f));
                    }
                    else
                    {
                        Client.UIProxy.SetLabelText(m_Name, m_role.CoreUnit.RoleItem.Name);
                    }
                    goto EndLabel;
                }
            }


            //让这个玩家(即public CurrentHero)头上的昵称不显示，因为其实UI界面这个玩家显示的昵称显示在正中间（屏幕坐标）
            if (m_role == UserControl.Instance.CurrentHero && !PVEState.Instance.IsPVPMap())
            {
                UnityEngine.Object.Destroy(m_Name);
                m_Name = null;
                goto EndLabel;
            }

            // special pvp
            if (curHero != null)
            {
                if (curHero.GetOriginalRelation(m_role.CoreUnit) == EBattleRelation.BATTLE_RELATION_AMICABLE)
                {
                    m_Name.SetActive(true);
                    Client.UIProxy.SetLabelText(m_Name, m_role.CoreUnit.RoleItem.Name);
                    goto EndLabel;
                }
            }

            UnityEngine.Object.Destroy(m_Name);
            m_Name = null;

            EndLabel:
            #endregion 判断是否为名字颜色红色的

            GameObject s03 = m_hudHP.transform.Find("S03").gameObject;
            // Only the frame matching the hero size survives: S03 for Small, S02 for Mid, S01 for
            // Big. Any other size destroys all three.
            GameObject s02 = m_hudHP.transform.Find("S02").gameObject;
            GameObject s01 = m_hudHP.transform.Find("S01").gameObject;
            if (m_role.CoreUnit.HeroType == EHeroType.Small)
            {
                UnityEngine.Object.Destroy(s02);
                UnityEngine.Object.Destroy(s01);
            }
            else if (m_role.CoreUnit.HeroType == EHeroType.Mid)
            {
                UnityEngine.Object.Destroy(s03);
                UnityEngine.Object.Destroy(s01);
            }
            else if (m_role.CoreUnit.HeroType == EHeroType.Big)
            {
                UnityEngine.Object.Destroy(s03);
                UnityEngine.Object.Destroy(s02);
            }
            else
            {
                //为设置类型，删除全部
                UnityEngine.Object.Destroy(s03);
                UnityEngine.Object.Destroy(s02);
                UnityEngine.Object.Destroy(s01);
            }
            // Sets the first fill as the HP ratio; for example 750 of 1000 gives 0.75. A max of
            // zero or less hides the whole HUD instead of dividing, and Init still reports
            // success.
            float hp = m_role.RoleAttribute[EAttribute.ATTR_HP];
            float totalhp = m_role.RoleAttribute[EAttribute.ATTR_MAX_HP];
            if (totalhp <= 0)
            {
                m_hud.SetActive(false);
                return true;
            }
            Client.UIProxy.SetSliderValue(m_hudHP, hp / totalhp);

            return true;
        }

        /// <summary>
        /// Acts only after a successful Init. It destroys the HUD root with all its children, drops
        /// the forced-bar flag and clears the locator reference, so pending effect loads are
        /// discarded.
        /// </summary>
        public void UnInit()
        {
            if (m_bIsInit)
            {
                UnityEngine.Object.Destroy(m_hud);

                m_bForceShowHP = false;

                m_hudLocater = null;
            }
        }

        /// <summary>
        /// The timers tick down every frame, even before the HUD exists. For example, after
        /// SetPercentHP sets 3, the bar is hidden on the first frame where three seconds of
        /// deltaTime have passed. A forced bar that is not visible falls through to the timer
        /// check.
        /// </summary>
        public void Update()
        {
            if (m_fHUDHPShowTime > 0f)
            {
                m_fHUDHPShowTime -= Time.deltaTime;
            }
            if (m_fHUDCPShowTime > 0f)
            {
                m_fHUDCPShowTime -= Time.deltaTime;
            }
            if (m_bIsInit)
            {                
                if (m_bForceShowHP && m_followTarget.IsVisible)
                {
                    m_hudHP.SetActive(true);
                }
                else if (m_fHUDHPShowTime <= 0f)
                {
                    m_hudHP.SetActive(false);
                }

                if (m_fHUDCPShowTime <= 0f)
                {
                    m_casterSlider.SetActive(false);
                }
            }
            else if (m_needFirstShow && Camera.main != null)
            {
                // Replays a deferred Show(true) once a main camera appears. That call runs Init,
                // and Show clears m_needFirstShow only if Init succeeds.
                Show(true);
            }
        }

        public void PopupText(String text, Color color)
        {
            if (!m_bIsInit && !Init())
            {
                return;
            }
            // Always uses the first text component, with the caller's color.
            Client.UIProxy.AddHudTextFast(m_hudTextC1, text, color, 0.2f);
        }

        /// <summary>
        /// Positive values show as desc, a plus sign and the value in green; for example desc "HP"
        /// and 50 gives "HP+50". Negative values drop their sign, so -120 shows as desc followed by
        /// 120. Zero shows nothing.
        /// </summary>
        public void PopupNumeric(float value, String desc)
        {
            if (!m_bIsInit && !Init())
            {
                return;
            }
            if (value > 0)
            {
                Client.UIProxy.AddHudTextFast(m_hudTextC1, String.Format("{0}+{1}", desc, value), new Color(156f / 255f, 1f, 24f / 255f, 1f), 0.2f);
            }
            else if (value < 0)
            {
                // Damage to a hero is white when that hero opposes the current hero, and red when
                // it does not or when there is no current hero. White text containing the critical
                // marker goes to the second component.
                if (this.m_role.CoreUnit.UnitType == EUnitType.EUT_HERO)
                {
                    CUnit curHero = CoreProxy.GetGameCore().Account.CurHero;
                    if (curHero != null && curHero.GetOriginalRelation(m_role.CoreUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
                    {
                        if (desc.IndexOf("暴击") >= 0)
                        {
                            Client.UIProxy.AddHudTextFast(m_hudTextC2, String.Format("{0}{1}", desc, -value), Color.white, 0.1f);
                        }
                        else
                        {
                            Client.UIProxy.AddHudTextFast(m_hudTextC1, String.Format("{0}{1}", desc, -value), Color.white, 0.1f);
                        }
                    }
                    else
                    {
                        Client.UIProxy.AddHudTextFast(m_hudTextC1, String.Format("{0}{1}", desc, -value), new Color(255f / 255f, 28f / 255f, 28f / 255f, 1f), 0.1f);
                    }
                }
                else if (this.m_role.CoreUnit.UnitType == EUnitType.EUnitType_LegionBoss)
                {
                    // Legion-boss units show damage only when their NPC type is boss or guard.
                    // Other unit types get no damage text at all.
                    if (m_role.CoreUnit.NpcType == ENpcType.ENT_BOSS
                        || m_role.CoreUnit.NpcType == ENpcType.ENT_BOSS
                        || m_role.CoreUnit.NpcType == ENpcType.ENpcType_Guard)
                    {
                        if (desc.IndexOf("暴击") >= 0)
                        {
                            Client.UIProxy.AddHudTextFast(m_hudTextC2, String.Format("{0}{1}", desc, -value), Color.white, 0.1f);
                        }
                        else
                        {
                            Client.UIProxy.AddHudTextFast(m_hudTextC1, String.Format("{0}{1}", desc, -value), Color.white, 0.1f);
                        }
                    }
                }
            }
        }

        public void PopImage(int id)
        {
            if (!m_bIsInit && !Init())
            {
                return;
            }
            // Icons are skipped while the follow target is not visible, and an unknown id changes
            // nothing.
            if (!m_followTarget.IsVisible) {
                return;
            }
            IconItem icon = IconTable.Instance.GetIcon(id);
            if (icon != null)
            {
                // The icon is activated only when SetTexture reports success. The container is
                // switched off and back on either way, so a failed load leaves the previous icon
                // state in place.
                m_hudDebuff.SetActive(false);
                if (Client.UIProxy.SetTexture(m_imgDebuff, icon.Name))
                {
                    m_imgDebuff.SetActive(true);
                }
                m_hudDebuff.SetActive(true);
            }
        }

        public void PopFx(String fx)
        {
            // Does not call Init. The effect loads asynchronously, and FxLoadFinish decides later
            // whether it is used.
            ResMgr.Instance.LoadAsync(ResType.ResType_GameObject, fx, FxLoadFinish);
        }

        /// <summary>
        /// Attaches the loaded effect to the locator and destroys it after 1.5 seconds. If the HUD
        /// was never built or was uninitialized, the loaded object is ignored.
        /// </summary>
        private void FxLoadFinish(UnityEngine.Object obj)
        {
            if (m_hudLocater != null)
            {
                GameObject fxObj = (obj as GameObject);
                Client.UIProxy.AttachAsHUD(fxObj, m_hudLocater);
                GameObject.Destroy(fxObj, 1.5f);
            }
        }

        /// <summary>
        /// Shows the bar only if the target is visible, sets its fill, and restarts the timer so
        /// Update hides it ShowTime seconds after the last call.
        /// </summary>
        public void SetPercentHP(float percentHP)
        {
            if (!m_bIsInit && !Init())
            {
                return;
            }
            m_hudHP.SetActive(true && m_followTarget.IsVisible);
            Client.UIProxy.SetSliderValue(m_hudHP, percentHP);
            m_fHUDHPShowTime = ShowTime;
        }

        public void SetPercentCaster(float percent)
        {
            if (!m_bIsInit && !Init())
            {
                return;
            }
            // The slider value is always written. It is shown only for a fraction strictly between
            // 0 and 1: 0.4 shows for ShowTime seconds, while 0 or 1.0 hides it at once and zeroes
            // the timer.
            Client.UIProxy.SetSliderValue(m_casterSlider, percent);
            if (percent > 0 && percent < 1.0f)
            {
                m_casterSlider.SetActive(true && m_followTarget.IsVisible);
                m_fHUDCPShowTime = ShowTime;
            }
            else
            {
                m_casterSlider.SetActive(false);
                m_fHUDCPShowTime = 0f;
            }
        }


        /// <summary>
        /// Before the HUD exists, a show request builds it when a camera is present, or else is
        /// remembered for Update. A hide request before Init does nothing.
        /// </summary>
        public void Show(bool show)
        {
            if (!m_bIsInit && show)
            {
                if (Camera.main != null)
                {
                    Init();
                }
                else if (!m_needFirstShow && show)
                {
                    m_needFirstShow = true;
                }
            }

            if (m_bIsInit)
            {
                // The name follows show, but it is kept hidden while the target is not visible.
                // Units whose label was destroyed skip this.
                if (m_Name != null)
                {
                    if (show && !m_followTarget.IsVisible)
                    {
                        m_Name.SetActive(false);
                    }
                    else
                    {
                        m_Name.SetActive(show);
                    }
                }

                // Show(true) does not activate the health bar itself. The timer of ShowTime minus
                // one only keeps Update from hiding a bar already shown, and zeroing the caster
                // timer hides the slider on the next Update.
                if (show)
                {
                    m_fHUDHPShowTime = ShowTime - 1f;
                    m_fHUDCPShowTime = 0f;
                    m_needFirstShow = false;
                }
                else
                {
                    // Hiding zeroes both timers, so the next Update hides the caster slider and
                    // any bar that is not forced.
                    m_fHUDHPShowTime = 0f;
                    m_fHUDCPShowTime = 0f;
                }
            }
        }

        #endregion
    }
}
