using System;
using System.Collections.Generic;

using core.unit;

namespace GameCore
{
    /// <summary>
    /// Controller of an arena scene (offline arena, revenge, zhengba, taohua): the enemy team comes
    /// with the enter-scene notice, is placed at the map's enemy positions and fought by AI; the
    /// scene AI ends the fight through IsAllEnemyDead and OnEndOfflineArena.
    /// </summary>
    public class CArenaSceneController : CSceneController
    {
        // 敌方出战英雄
        public List<CUnit> m_oVecBattleHero = new List<CUnit>();
        public List<HeroInfo> m_oVecHeroInfo = new List<HeroInfo>();
        public ulong m_qwEnemyAccountID;
        public bool m_bIsRevenge;
        // 本场对敌方造成的总伤害
        public uint m_dwAllDamage;
        public bool m_bEnd;

        public CArenaSceneController(CCore pCore, CScene pScene)
            : base(pCore, pScene)
        {
        }

        public List<CUnit> BattleHeros { get { return m_oVecBattleHero; } }
        public bool IsRevenge { get { return m_bIsRevenge; } }
        public uint AllDamage
        {
            get { return m_dwAllDamage; }
            set { m_dwAllDamage = value; }
        }

        /// <summary>
        /// A copy of the enemy team, so callers may change the list.
        /// </summary>
        public List<HeroInfo> GetHeroTeamInfo()
        {
            return new List<HeroInfo>(m_oVecHeroInfo);
        }

        public CUnit GetBattleHeroUnit(uint dwTemplateID)
        {
            return m_oVecBattleHero.Find(u => u.RoleItem.ID == dwTemplateID);
        }

        public bool IsAllEnemyDead()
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
        /// Reports the result once: won when every enemy hero is dead.
        /// </summary>
        public void OnEndOfflineArena()
        {
            if (m_bEnd)
            {
                return;
            }
            m_bEnd = true;

            bool bWin = IsAllEnemyDead();
            EMapType eMapType = m_pScene.MapCfg.MapType;
            if (eMapType == EMapType.EMT_TAOHUA)
            {
                if (bWin)
                {
                    m_pCore.GetTaoHua().FinishTaoHua();
                }
                else
                {
                    m_pCore.GetTaoHua().FailTaoHua();
                }
            }
            else if (eMapType == EMapType.EMT_ZHENGBA)
            {
                m_pCore.GetZhengBa().FinishZhengBa(m_dwAllDamage);
            }
            else if (m_bIsRevenge)
            {
                m_pCore.GetArena().FinishRevenge(bWin);
            }
            else
            {
                m_pCore.GetArena().FinishArena(bWin);
            }

            if (bWin)
            {
                m_pCore.MessageDispatcher.PostMessage(new SuccessCampaignMessage());
                Scene.ChangeAllAi();
            }
            else
            {
                m_pCore.MessageDispatcher.PostMessage(new FailCampaignMessage());
                Scene.StopAllAi();
            }
            Scene.StopSceneKeepPost();
        }

        protected override string GetAiName()
        {
            return "arenascene";
        }

        protected override void _UnInit()
        {
            m_oVecBattleHero.Clear();
        }

        /// <summary>
        /// Creates the enemy heroes of the notice at the map's enemy positions, on the second side
        /// of the system factions.
        /// </summary>
        public override void OnAfterEnterScene(NtfEnterSceneInfo oNtfEnterSceneInfo)
        {
            m_qwEnemyAccountID = oNtfEnterSceneInfo.m_qwEnemyAccountID;
            m_bIsRevenge = oNtfEnterSceneInfo.m_bIsRevenge;
            m_oVecHeroInfo = new List<HeroInfo>(oNtfEnterSceneInfo.m_oEnemyHeros);

            MapCfg pMapCfg = m_pScene.MapCfg;
            FloatVector3[] oVecPos = { pMapCfg.m_oEnemyPosition1, pMapCfg.m_oEnemyPosition2, pMapCfg.m_oEnemyPosition3, pMapCfg.m_oEnemyPosition4 };
            SystemFactionConf pSystemFaction = m_pCore.TableMgr.SystemFactionTable.GetSystemFactionConf(1);
            for (int i = 0; i < m_oVecHeroInfo.Count && i < oVecPos.Length; i++)
            {
                CUnit pUnit = m_pCore.UnitFactory.CreateHero(m_qwEnemyAccountID, m_oVecHeroInfo[i]);
                if (pUnit == null)
                {
                    continue;
                }
                if (pSystemFaction != null)
                {
                    pUnit.FactionID = pSystemFaction.m_wFactionID2;
                    pUnit.OriginalFactionID = pUnit.FactionID;
                }
                if (m_pScene.AddUnit(pUnit, oVecPos[i], pMapCfg.m_fEnemyFaceTo, true))
                {
                    m_oVecBattleHero.Add(pUnit);
                }
            }
        }

        /// <summary>
        /// Told of both sides' dead heroes; the fight ends when one side has none left, except on a map whose
        /// MapLogic row lets heroes revive (guild war, guild boss), which the player leaves by the pause menu.
        /// </summary>
        public override void OnHeroDead(CUnit pUnit)
        {
            if (!m_pScene.MapLogic.m_bCanRevive && (IsAllEnemyDead() || m_pCore.Account.IsAllHeroDead()))
            {
                OnEndOfflineArena();
            }
        }
    }
}
