using System;
using System.Collections.Generic;
using OBBENOR;
using core.ativity;
using core.unit;
using core.skill;

namespace GameCore
{
    /// <summary>
    /// The logged-in player's account as the core keeps it: the AccountInfo the server sends, the
    /// bags and managers built on it, and the heroes the account fights with in the current scene.
    /// CAccount.ValuesAndNotices.cs holds the values, packages and notices.
    /// </summary>
    public partial class CAccount
    {
        /// <summary>
        /// isOpened tells whether the feature is open to this account; hintTip is the table's hint
        /// for the feature, shown while it is closed.
        /// </summary>
        public struct FeatureResult
        {
            public bool isOpened;
            public string hintTip;
        }

        #region members
        public CCore m_pCore;
        public ICoreCallBack m_oClientCallBack;
        public AccountInfo m_oAccountInfo;
        public CItemBag m_oItemBag;
        public CTaskBag m_oTaskBag;
        public CShopBag m_oShopBag;
        public CMailBag m_oMailBag;
        public CArenaMgr m_oArenaMgr;
        public CRankMgr m_oRankMgr;
        public HeroDevelop m_oHeroDevelop;
        public OnlineRewards m_oOnlineRewards;
        public LevelRewards m_oLevelRewards;
        public LevelGoods m_oLevelGoods;
        public ShenLevelGoods m_oShenLevelGoods;

        // 本场景中账号的出战英雄, 当前操作的英雄, 队友和敌人的英雄
        public List<CUnit> m_oVecBattleHero = new List<CUnit>();
        public List<CUnit> m_oVecTeamHero = new List<CUnit>();
        public List<CUnit> m_oVecEnemyHero = new List<CUnit>();
        public CUnit m_pCurHero;
        public int m_nHeroChangeTick = Environment.TickCount - 1000000;
        public bool m_bIsChangeByPlayer;
        // 英雄换下场的时刻, 换人冷却由此计算
        public Dictionary<uint, int> m_oMapHeroChangeOutTick = new Dictionary<uint, int>();

        public Dictionary<ulong, string> m_oMapAccountName = new Dictionary<ulong, string>();
        public Dictionary<ushort, BattleDropInfo> m_oMapBattleDrop = new Dictionary<ushort, BattleDropInfo>();
        public uint m_dwTotalFundNumber;
        #endregion

        public event Action<CAccount, CUnit, CUnit> OnHeroChanging;
        public event Action<CAccount, CUnit, CUnit> OnHeroChanged;
        public event Action<CAccount, CScene> OnEnteredScene;

        public CAccount(CCore pCore, ICoreCallBack oClientCallBack)
        {
            m_pCore = pCore;
            m_oClientCallBack = oClientCallBack;
            m_oAccountInfo = new AccountInfo();
        }

        /// <summary>
        /// Takes the account the server sent at login (or on a resync) and builds the bags and
        /// managers on it; HeroDevelop reads the hero list, so it comes after the info is set.
        /// </summary>
        public bool Init(AccountInfo oAccountInfo)
        {
            m_oAccountInfo = oAccountInfo;
            AccountMainData oMainData = oAccountInfo.m_oAccountMainData;

            m_oItemBag = new CItemBag();
            m_oItemBag.Init(oMainData.m_oItemBag, m_pCore);
            m_oTaskBag = new CTaskBag();
            m_oTaskBag.Init(oMainData.m_oTaskBagDBData, m_pCore);
            m_oShopBag = new CShopBag();
            m_oShopBag.Init(oMainData.m_oShopBag, m_pCore);
            m_oMailBag = new CMailBag();
            m_oMailBag.Init(oAccountInfo.m_oAccountSummary.m_oMailBag, m_pCore);
            m_oArenaMgr = new CArenaMgr(m_pCore);
            m_oRankMgr = new CRankMgr(m_pCore);
            m_oHeroDevelop = new HeroDevelop(this, m_pCore);
            m_oOnlineRewards = new OnlineRewards(m_pCore);
            m_oLevelRewards = new LevelRewards(m_pCore);
            m_oLevelGoods = new LevelGoods(m_pCore);
            m_oShenLevelGoods = new ShenLevelGoods(m_pCore);
            return true;
        }

        #region properties
        public AccountInfo AccountInfo { get { return m_oAccountInfo; } }
        public CItemBag ItemBag { get { return m_oItemBag; } }
        public CTaskBag TaskBag { get { return m_oTaskBag; } }
        public CShopBag ShopBag { get { return m_oShopBag; } }
        public CMailBag MailBag { get { return m_oMailBag; } }
        public CArenaMgr ArenaMgr { get { return m_oArenaMgr; } }
        public CRankMgr RankMgr { get { return m_oRankMgr; } }
        public HeroDevelop HeroDevelop { get { return m_oHeroDevelop; } }
        public OnlineRewards OnlineRewards { get { return m_oOnlineRewards; } }
        public LevelRewards LevelRewards { get { return m_oLevelRewards; } }
        public LevelGoods LevelGoods { get { return m_oLevelGoods; } }
        public ShenLevelGoods ShenLevelGoods { get { return m_oShenLevelGoods; } }
        public AccountFriendDBData FriendData { get { return m_oAccountInfo.m_oAccountSummary.m_oFriendData; } }

        public CUnit CurHero { get { return m_pCurHero; } }
        public List<CUnit> BattleHeros { get { return m_oVecBattleHero; } }
        public List<CUnit> TeamHeros { get { return m_oVecTeamHero; } }
        public List<CUnit> EnemyHeros { get { return m_oVecEnemyHero; } }
        public bool IsChangeByPlayer { get { return m_bIsChangeByPlayer; } }
        #endregion

        public ulong GetAccountID()
        {
            return m_oAccountInfo.m_qwAccountID;
        }

        public string GetPlayerName()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
        }

        public string GetAccountName()
        {
            return GetPlayerName();
        }

        public void AddAccountNameList(ulong qwAccountID, string strName)
        {
            m_oMapAccountName[qwAccountID] = strName;
        }

        /// <summary>
        /// The name of another account seen in this session; this account's own name for its ID,
        /// and "" for an account never named.
        /// </summary>
        public string TryGetOtherAccountName(ulong qwAccountID)
        {
            if (qwAccountID == GetAccountID())
            {
                return GetPlayerName();
            }
            string strName;
            return m_oMapAccountName.TryGetValue(qwAccountID, out strName) ? strName : "";
        }

        #region heroes
        public SortedDictionary<uint, HeroInfo> GetAllHero()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oHeroList;
        }

        /// <summary>
        /// The stored record of an owned hero, or null.
        /// </summary>
        public HeroInfo GetRawSingleHero(uint dwTemplateID)
        {
            HeroInfo oHeroInfo;
            return GetAllHero().TryGetValue(dwTemplateID, out oHeroInfo) ? oHeroInfo : null;
        }

        /// <summary>
        /// An owned hero; one in the current battle answers with the record its unit fights with.
        /// </summary>
        public HeroInfo GetSingleHero(uint dwTemplateID)
        {
            CUnit pUnit = GetBattleHeroUnit(dwTemplateID);
            if (pUnit != null && pUnit.HeroInfo != null)
            {
                return pUnit.HeroInfo;
            }
            return GetRawSingleHero(dwTemplateID);
        }

        public void UpdateHeroInfo(HeroInfo oHeroInfo)
        {
            GetAllHero()[oHeroInfo.m_dwTemplateID] = oHeroInfo;
        }

        public CUnit GetBattleHeroUnit(uint dwTemplateID)
        {
            return m_oVecBattleHero.Find(u => u.RoleItem.ID == dwTemplateID);
        }

        public CUnit GetBattleHeroUnitByUnitID(uint dwUnitID)
        {
            return m_oVecBattleHero.Find(u => u.UnitID == dwUnitID);
        }

        /// <summary>
        /// The team kept for a map type; WuShuang and EnChou keep one team per kind, stored under
        /// the map types that follow EMT_WUSHUANG and EMT_ENCHOU. An unknown team is empty.
        /// </summary>
        public HeroTeamInfo GetHeroTeamInfo(EMapType eMapType, int nSubType)
        {
            int nIndex = (int)eMapType;
            if (eMapType == EMapType.EMT_WUSHUANG && nSubType >= 0 && nSubType < (int)EWuShuangType.EWST_COUNT)
            {
                nIndex += nSubType;
            }
            else if (eMapType == EMapType.EMT_ENCHOU && nSubType >= 0 && nSubType < (int)EEnChouType.EECT_COUNT)
            {
                nIndex += nSubType;
            }
            List<HeroTeamInfo> oVecTeam = m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo;
            if (nIndex < 0 || nIndex >= oVecTeam.Count || oVecTeam[nIndex] == null)
            {
                return new HeroTeamInfo();
            }
            return oVecTeam[nIndex];
        }

        public void UpdateHeroTeamInfo(EMapType eMapType, HeroTeamInfo oHeroTeamInfo)
        {
            List<HeroTeamInfo> oVecTeam = m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo;
            while (oVecTeam.Count <= (int)eMapType)
            {
                oVecTeam.Add(new HeroTeamInfo());
            }
            oVecTeam[(int)eMapType] = oHeroTeamInfo;
        }

        public bool IsAllHeroDead()
        {
            foreach (CUnit pUnit in m_oVecBattleHero)
            {
                IAttributes pAttr = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                if (pAttr[EAttribute.ATTR_HP] > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Re-reads the heroes of an online scene from the units the server synced: this
        /// account's heroes, the heroes on its side and the heroes against it.
        /// </summary>
        public void UpdateBattelHeros()
        {
            CScene pScene = m_pCore.Scene;
            if (pScene == null)
            {
                return;
            }
            m_oVecBattleHero.Clear();
            m_oVecTeamHero.Clear();
            m_oVecEnemyHero.Clear();
            foreach (CUnit pUnit in pScene.GetAllUnits())
            {
                if (pUnit.UnitType == EUnitType.EUT_HERO && pUnit.AccountID == GetAccountID())
                {
                    m_oVecBattleHero.Add(pUnit);
                }
            }
            if (m_pCurHero == null || !m_oVecBattleHero.Contains(m_pCurHero))
            {
                m_pCurHero = m_oVecBattleHero.Count > 0 ? m_oVecBattleHero[0] : null;
            }
            foreach (CUnit pUnit in pScene.GetAllUnits())
            {
                if (pUnit.UnitType != EUnitType.EUT_HERO)
                {
                    continue;
                }
                if (m_pCurHero != null && m_pCurHero.GetRelation(pUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    m_oVecEnemyHero.Add(pUnit);
                }
                else
                {
                    m_oVecTeamHero.Add(pUnit);
                }
            }
        }
        #endregion

        #region change hero
        /// <summary>
        /// Milliseconds a hero waits after leaving the field before it can come back.
        /// </summary>
        public int GetChangeHeroCD(uint dwRoleID)
        {
            GlobalCfg oGlobalCfg = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1);
            return oGlobalCfg == null ? 0 : oGlobalCfg.m_nChangeHeroColdTime;
        }

        /// <summary>
        /// How much of its cool-down a hero has waited, 1 or more once it may come back; a hero
        /// that never left the field is ready.
        /// </summary>
        public float GetChangeHeroRemainRate(uint dwRoleID)
        {
            int nTick;
            int nCD = GetChangeHeroCD(dwRoleID);
            if (nCD <= 0 || !m_oMapHeroChangeOutTick.TryGetValue(dwRoleID, out nTick))
            {
                return 1.0f;
            }
            return (float)(Environment.TickCount - nTick) / nCD;
        }

        public bool CheckChangeHeroCD(CUnit pUnit)
        {
            return GetChangeHeroRemainRate(pUnit.RoleItem.ID) >= 1.0f;
        }

        /// <summary>
        /// Puts the battle hero dwRoleID in control. Offline the heroes swap on the field at once;
        /// online the request goes to the server and the change is made when it answers
        /// (bFromServer). bIsSystem is false for the player's own choice, which stops automatic
        /// changes for the rest of the scene.
        /// </summary>
        public EChangeHeroResult ChangeHero(uint dwRoleID, bool bIsSystem, bool bFromServer)
        {
            CScene pScene = m_pCore.Scene;
            CUnit pNewHero = GetBattleHeroUnit(dwRoleID);
            if (pScene == null || pNewHero == null)
            {
                return EChangeHeroResult.Fail;
            }
            IAttributes pAttr = pNewHero.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (pAttr[EAttribute.ATTR_HP] <= 0)
            {
                return EChangeHeroResult.Fail;
            }
            CUnit pOldHero = m_pCurHero;
            if (pOldHero == pNewHero)
            {
                return EChangeHeroResult.Wait;
            }
            if (!bFromServer && !CheckChangeHeroCD(pNewHero))
            {
                return EChangeHeroResult.Again;
            }
            if (pScene.IsOnlineScene && !bFromServer)
            {
                PtcC2GReq_ChangeHero oPtc = new PtcC2GReq_ChangeHero();
                oPtc.m_bIsSystem = bIsSystem;
                oPtc.m_dwRoleTemplateID = dwRoleID;
                m_pCore.SendProtocol(oPtc);
                return EChangeHeroResult.Wait;
            }

            if (OnHeroChanging != null)
            {
                OnHeroChanging(this, pOldHero, pNewHero);
            }
            if (pOldHero != null)
            {
                m_oMapHeroChangeOutTick[pOldHero.RoleItem.ID] = Environment.TickCount;
            }
            // Offline, with one hero on the field, the new hero takes the old one's place.
            if (!pScene.IsOnlineScene && pNewHero.Scene == null)
            {
                FloatVector3 oPos = pScene.MapCfg.BornPosition;
                float fFaceTo = pScene.MapCfg.m_fBornFaceTo;
                if (pOldHero != null)
                {
                    oPos = new FloatVector3() { m_fX = pOldHero.Position.Coordinate.m_fX, m_fY = pOldHero.Position.Coordinate.m_fY, m_fZ = pOldHero.Position.Coordinate.m_fZ };
                    fFaceTo = pOldHero.Position.FaceTo;
                    if (pOldHero.Scene != null)
                    {
                        pScene.RemoveUnit(pOldHero.UnitID);
                    }
                }
                pScene.AddUnit(pNewHero, oPos, fFaceTo, true);
            }
            m_pCurHero = pNewHero;
            m_nHeroChangeTick = Environment.TickCount;
            if (!bIsSystem)
            {
                m_bIsChangeByPlayer = true;
            }

            HeroChangeMessage oMsg = new HeroChangeMessage(pOldHero == null ? 0 : pOldHero.RoleItem.ID, dwRoleID, true);
            if (pOldHero != null && m_pCore.GetHeroChain() != null)
            {
                oMsg.ChainConf = m_pCore.GetHeroChain().GetHeroChainConf(pOldHero.RoleItem.ID, dwRoleID, pNewHero);
            }
            m_pCore.MessageDispatcher.PostMessage(oMsg);
            if (OnHeroChanged != null)
            {
                OnHeroChanged(this, pOldHero, pNewHero);
            }
            return EChangeHeroResult.Success;
        }

        /// <summary>
        /// A hero of this account died. Where the map says so, the next living battle hero takes
        /// over; the scene controller hears of it either way.
        /// </summary>
        public void OnHeroDead(CUnit pUnit)
        {
            CScene pScene = m_pCore.Scene;
            if (pScene == null)
            {
                return;
            }
            if (pUnit == m_pCurHero && pScene.MapLogic.m_bChangeHeroOnDeadClient)
            {
                foreach (CUnit pHero in m_oVecBattleHero)
                {
                    IAttributes pAttr = pHero.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    if (pHero != pUnit && pAttr[EAttribute.ATTR_HP] > 0)
                    {
                        // Made here and now, like a change the server orders: no cool-down wait.
                        ChangeHero(pHero.RoleItem.ID, true, true);
                        break;
                    }
                }
            }
            if (pScene.SceneController != null)
            {
                pScene.SceneController.OnHeroDead(pUnit);
            }
        }
        #endregion

        #region scene
        /// <summary>
        /// The scene is made but not started. Where the map's logic creates local heroes (offline
        /// scenes), the heroes the notice names are made here; they go on the field at start.
        /// </summary>
        public void OnBeforeEnterScene(NtfEnterSceneInfo oNtfEnterSceneInfo)
        {
            m_oVecBattleHero.Clear();
            m_oVecTeamHero.Clear();
            m_oVecEnemyHero.Clear();
            m_pCurHero = null;
            m_bIsChangeByPlayer = false;
            m_oMapHeroChangeOutTick.Clear();

            CScene pScene = m_pCore.Scene;
            if (pScene == null || pScene.MapLogic == null || !pScene.MapLogic.m_bCreateLocalHero)
            {
                return;
            }
            SystemFactionConf pSystemFaction = m_pCore.TableMgr.SystemFactionTable.GetSystemFactionConf(1);
            foreach (uint dwHeroID in oNtfEnterSceneInfo.m_oVecHeroID)
            {
                CUnit pUnit = m_pCore.UnitFactory.CreateHero(GetAccountID(), GetRawSingleHero(dwHeroID));
                if (pUnit == null)
                {
                    continue;
                }
                if (pScene.MapLogic.m_bSetLocalFactionID && pSystemFaction != null)
                {
                    pUnit.FactionID = pSystemFaction.m_wFactionID1;
                    pUnit.OriginalFactionID = pUnit.FactionID;
                }
                m_oVecBattleHero.Add(pUnit);
            }
            m_pCurHero = m_oVecBattleHero.Count > 0 ? m_oVecBattleHero[0] : null;
        }

        public void OnAfterEnterScene(NtfEnterSceneInfo oNtfEnterSceneInfo)
        {
            foreach (KeyValuePair<ulong, string> kv in oNtfEnterSceneInfo.m_oMapAccountName)
            {
                AddAccountNameList(kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// The scene has started: local heroes go on the field (all of them at the map's hero
        /// positions where the map fights with several at once, else the current one at the birth
        /// position), the controller sets up its side, and the scene's skills are loaded.
        /// </summary>
        public void OnStartScene(NtfEnterSceneInfo oNtfEnterSceneInfo)
        {
            CScene pScene = m_pCore.Scene;
            if (pScene == null || pScene.MapCfg == null)
            {
                return;
            }
            MapLogicCfg oMapLogic = pScene.MapLogic;
            MapCfg pMapCfg = pScene.MapCfg;
            if (oMapLogic.m_bCreateLocalHero)
            {
                if (oMapLogic.m_bCreateMultiLocalHero)
                {
                    FloatVector3[] oVecPos = { pMapCfg.m_oHeroPosition1, pMapCfg.m_oHeroPosition2, pMapCfg.m_oHeroPosition3, pMapCfg.m_oHeroPosition4 };
                    for (int i = 0; i < m_oVecBattleHero.Count && i < oVecPos.Length; i++)
                    {
                        pScene.AddUnit(m_oVecBattleHero[i], oVecPos[i], pMapCfg.m_fHeroFaceTo, true);
                    }
                }
                else if (m_pCurHero != null)
                {
                    pScene.AddUnit(m_pCurHero, pMapCfg.BornPosition, pMapCfg.m_fBornFaceTo, true);
                }
                if (oMapLogic.m_bResetSpAfterEnterScene && pMapCfg.m_dwInitSP > 0)
                {
                    foreach (CUnit pUnit in m_oVecBattleHero)
                    {
                        LearnedSkill pLearnedSkill = pUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
                        if (pLearnedSkill != null)
                        {
                            pLearnedSkill.ResetSkillSP(pMapCfg.m_dwInitSP);
                        }
                    }
                }
            }
            if (pScene.SceneController != null)
            {
                pScene.SceneController.OnAfterEnterScene(oNtfEnterSceneInfo);
            }
            pScene.LoadSkills();
            if (OnEnteredScene != null)
            {
                OnEnteredScene(this, pScene);
            }
        }

        public void OnBeforeLeaveScene()
        {
            m_pCurHero = null;
        }

        public void OnAfterLeaveScene(ushort wMapID)
        {
            m_oVecBattleHero.Clear();
            m_oVecTeamHero.Clear();
            m_oVecEnemyHero.Clear();
            m_pCurHero = null;
        }

        public void UpdateBattleDropBag(ushort wMapID, BattleDropInfo oBattleDropInfo)
        {
            m_oMapBattleDrop[wMapID] = oBattleDropInfo;
        }

        public BattleDropInfo GetBattleDropBag(ushort wMapID)
        {
            BattleDropInfo oInfo;
            return m_oMapBattleDrop.TryGetValue(wMapID, out oInfo) ? oInfo : null;
        }
        #endregion
    }
}
