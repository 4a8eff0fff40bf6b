/*
 * Hands the big-skill turn around a list of battle heroes. Bind holds every arena-auto hero that
 * has a controller to general skills only, then frees the first hero. Each OnTimer tick holds the
 * current hero again and frees the next one in round-robin order. Both methods share the hero list
 * and the turn index, so Bind must run before the first tick.
 */
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    //进入战斗场景以后,轮流开启unit的自动释放大招ai的计时器
    public class CRoleBigSkillTimer : CTimer
    {
        private List<CUnit> m_oBattleHeros;
        //当前正在释放大招的unit
        private int m_nCurCastIndex;

        public CRoleBigSkillTimer()
        {
        }

        public void Bind(List<CUnit> oBattleHeros)
        {
            m_oBattleHeros = oBattleHeros;
            m_nCurCastIndex = 0;
            for (int i = 0; i < m_oBattleHeros.Count; ++i)
            {
                if (m_oBattleHeros[i].UnitAiMgr.AiType == EAiType.EAT_ARENAAUTO && m_oBattleHeros[i].UnitAiMgr.ArenaAutoAiCtrl != null)
                {
                    m_oBattleHeros[i].UnitAiMgr.ArenaAutoAiCtrl.OnlyCastGeneralSkill = true;
                }
            }

            // Bind reads index 0, so the list needs at least one hero; only that first hero starts
            // free to cast its big skill.
            if (m_oBattleHeros[m_nCurCastIndex].UnitAiMgr.AiType == EAiType.EAT_ARENAAUTO && m_oBattleHeros[m_nCurCastIndex].UnitAiMgr.ArenaAutoAiCtrl != null)
            {
                m_oBattleHeros[m_nCurCastIndex].UnitAiMgr.ArenaAutoAiCtrl.OnlyCastGeneralSkill = false;
            }
        }

        public override void OnTimer()
        {
            // The turn advances on every tick; a hero that is not arena-auto with a controller is
            // neither held nor freed, and its turn passes to the next hero.
            if (m_oBattleHeros[m_nCurCastIndex].UnitAiMgr.AiType == EAiType.EAT_ARENAAUTO && m_oBattleHeros[m_nCurCastIndex].UnitAiMgr.ArenaAutoAiCtrl != null)
            {
                m_oBattleHeros[m_nCurCastIndex].UnitAiMgr.ArenaAutoAiCtrl.OnlyCastGeneralSkill = true;
            }
            // With 3 heroes and the turn at 2, (2 + 1) % 3 gives 0, so the turn wraps back to the
            // first hero.
            m_nCurCastIndex = (m_nCurCastIndex + 1) % m_oBattleHeros.Count;
            if (m_oBattleHeros[m_nCurCastIndex].UnitAiMgr.AiType == EAiType.EAT_ARENAAUTO && m_oBattleHeros[m_nCurCastIndex].UnitAiMgr.ArenaAutoAiCtrl != null)
            {
                m_oBattleHeros[m_nCurCastIndex].UnitAiMgr.ArenaAutoAiCtrl.OnlyCastGeneralSkill = false;
            }
        }

        ///<summary>
        ///析构函数
        /// </summary>
        public void UnInit()
        {
            if (m_oBattleHeros != null)
            {
                // This is the same list passed to Bind, not a copy, so Clear empties it for the
                // caller too.
                m_oBattleHeros.Clear();
                m_oBattleHeros = null;
            }
        }
    }
}
