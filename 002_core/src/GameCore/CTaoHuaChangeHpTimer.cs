/*
 * Restores saved HP, unit SP, skill SP and skill cast counts onto the heroes in battle, first for
 * the player's heroes and then, in an arena scene, for the current enemy's heroes. All saved
 * values come from the bound TaoHuaProcessor. The player's side reads the processor's data, HP map
 * and SP map. The enemy side reads the TaoHuaEnemyInfo at the processor's CurPlayedIndex. The
 * timer kills itself at the end of its first tick, so each scheduling applies the state once.
 */
namespace GameCore
{
    using System.Collections.Generic;
    using OBBENOR;
    using core.skill;
    using core.unit;
    /// <summary>
    /// One-shot timer. Bind must be called before it fires, because OnTimer uses the processor
    /// without a null check.
    /// </summary>
    internal class CTaoHuaChangeHpTimer : CTimer
    {
        /// <summary>
        /// Set only through Bind. A null value makes OnTimer throw on its first line.
        /// </summary>
        private TaoHuaProcessor m_pTaoHuaPro;

        public CTaoHuaChangeHpTimer() { m_pTaoHuaPro = null; }

        public void Bind(TaoHuaProcessor pTaoHuaPro)
        {
            m_pTaoHuaPro = pTaoHuaPro;
        }

        public override void OnTimer()
        {
            TaoHuaData taoHuaData = m_pTaoHuaPro.GetTaoHuaData();
            SortedDictionary<uint, float> dictHpInfo = m_pTaoHuaPro.GetHpInfo();
            SortedDictionary<uint, float> dictSpInfo = m_pTaoHuaPro.GetSpInfo();

            // 改变出战武将的血量、士气值和技能士气
            for (int i = 0; i < m_pTaoHuaPro.Core.Account.BattleHeros.Count; i++)
            {
                CUnit unit = m_pTaoHuaPro.Core.Account.BattleHeros[i];

                // Units are matched by RoleItem.ID, and a unit with no entry keeps its current HP.
                if (dictHpInfo.ContainsKey(unit.RoleItem.ID))
                {
                    IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    // HP is stored as a fraction of max HP and is truncated when converted to int.
                    // For example, a max HP of 2000 and a fraction of 0.35 give 700.
                    attr[EAttribute.ATTR_HP] = (int)(attr[EAttribute.ATTR_MAX_HP] * dictHpInfo[unit.RoleItem.ID]);
                }

                if (taoHuaData.m_oUnitSP.ContainsKey(unit.RoleItem.ID))
                {
                    IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    // Unlike HP, the unit SP value is copied as it is, with no scaling.
                    attr[EAttribute.ATTR_SP] = taoHuaData.m_oUnitSP[unit.RoleItem.ID];
                }

                List<uint> vctMainSkill = unit.GetMainSkill();

                LearnedSkill skill = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;

                // Each main skill that has an entry gets ConsumeSP and then AddSP, so the saved
                // amount is added after the consume step. Skills with no entry are left alone.
                for (int j = 0; j < vctMainSkill.Count; j++)
                {
                    if (dictSpInfo.ContainsKey(vctMainSkill[j]))
                    {
                        skill.ConsumeSP((ushort)vctMainSkill[j]);
                        // The key is checked in dictSpInfo, but the amount comes from the
                        // processor's GetSpInfo(skillId) overload. The amount is cast to uint, and
                        // the skill id is cast to ushort.
                        skill.AddSP((ushort)vctMainSkill[j],(uint)m_pTaoHuaPro.GetSpInfo(vctMainSkill[j]));
                    }
                }

                // The same saved cast-count collection is loaded into every hero's LearnedSkill.
                skill.LoadCastCount(taoHuaData.m_oSkillCastCount);
            }

            CArenaSceneController pArenaSceneController = m_pTaoHuaPro.Core.Scene.SceneController as CArenaSceneController;
            TaoHuaEnemyInfo pEnemyInfo = m_pTaoHuaPro.GetEnemyByIndex(m_pTaoHuaPro.CurPlayedIndex);

            // The enemy side is restored only when the scene controller is a CArenaSceneController
            // and an enemy exists at CurPlayedIndex. Otherwise only the player's heroes are
            // changed.
            if (pArenaSceneController != null && pEnemyInfo != null)
            {
                for (int i = 0; i < pArenaSceneController.BattleHeros.Count; i++)
                {
                    CUnit unit = pArenaSceneController.BattleHeros[i];

                    if (pEnemyInfo.m_oHpInfo.ContainsKey(unit.RoleItem.ID))
                    {
                        IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                        // Same fraction-of-max-HP rule as for the player's heroes, using the
                        // enemy's own HP map.
                        attr[EAttribute.ATTR_HP] = (int)(attr[EAttribute.ATTR_MAX_HP] * pEnemyInfo.m_oHpInfo[unit.RoleItem.ID]);
                    }

                    if (pEnemyInfo.m_oUnitSP.ContainsKey(unit.RoleItem.ID))
                    {
                        IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                        attr[EAttribute.ATTR_SP] = pEnemyInfo.m_oUnitSP[unit.RoleItem.ID];
                    }

                    List<uint> vctMainSkill = unit.GetMainSkill();

                    LearnedSkill skill = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;

                    for (int j = 0; j < vctMainSkill.Count; j++)
                    {
                        if (pEnemyInfo.m_oSpInfo.ContainsKey(vctMainSkill[j]))
                        {
                            skill.ConsumeSP((ushort)vctMainSkill[j]);
                            skill.AddSP((ushort)vctMainSkill[j], (uint)pEnemyInfo.m_oSpInfo[vctMainSkill[j]]);
                        }
                    }

                    // As on the player's side, one cast-count collection is shared by all enemy
                    // heroes.
                    skill.LoadCastCount(pEnemyInfo.m_oSkillCastCount);
                }
            }
            
            // Removing itself makes the timer run once. The restoration runs again only if the
            // timer is scheduled again.
            m_pTaoHuaPro.Core.TimerMgr.KillTimer(this);
        }
    }
}
