/*
 * Brings battle heroes into the scene one per tick so their resources load in turn. Bind stores
 * the heroes, four spawn points and one facing. Each OnTimer tick adds the hero whose index equals
 * the wave counter, at the position with that same index. On the fourth tick the timer kills
 * itself, so at most four heroes enter and any later ones in the list are never added.
 */
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    //入场动画---英雄间隔出场申请（人多的时候，依次申请资源加载，否则体验差)
    public class CRoleOutTimer : CTimer
    {
        float m_fBornFaceTo;
        int m_nWave;
        private List<CUnit> m_oBattleHeros;
        private List<FloatVector3> m_oPositions;

        public CRoleOutTimer()
        {

        }

        public void Bind(List<CUnit> oBattleHeros, FloatVector3 p1, FloatVector3 p2, FloatVector3 p3, FloatVector3 p4, float face2)
        {
            m_nWave = 0;
            m_oBattleHeros = oBattleHeros;
            m_oPositions = new List<FloatVector3>();
            m_oPositions.Add(p1);
            m_oPositions.Add(p2);
            m_oPositions.Add(p3);
            m_oPositions.Add(p4);
            m_fBornFaceTo = face2;
        }

        public override void OnTimer()
        {
            // A wave past the hero count adds nothing: with two heroes, ticks 2 and 3 only advance
            // the wave.
            if (m_nWave == 0 && m_oBattleHeros.Count  > 0)
            {
                CSingletonCore.Instance().Core.Scene.AddUnit(m_oBattleHeros[0], m_oPositions[0], m_fBornFaceTo,false);
            }

            if (m_nWave == 1)
            {
                if (m_oBattleHeros.Count  > 1)
                {
                    CSingletonCore.Instance().Core.Scene.AddUnit(m_oBattleHeros[1], m_oPositions[1], m_fBornFaceTo,false);
                }
            }
            else if (m_nWave == 2)
            {
                if (m_oBattleHeros.Count  > 2)
                {
                    CSingletonCore.Instance().Core.Scene.AddUnit(m_oBattleHeros[2], m_oPositions[2], m_fBornFaceTo,false);
                }
            }
            else if (m_nWave == 3)
            {
                if (m_oBattleHeros.Count  > 3)
                {
                    CSingletonCore.Instance().Core.Scene.AddUnit(m_oBattleHeros[3], m_oPositions[3], m_fBornFaceTo, false);
                }
                // The kill happens on wave 3 whatever the hero count, and the wave counter still
                // increments after it.
                CSingletonCore.Instance().Core.TimerMgr.KillTimer(this);
            }
            m_nWave++;
        }
        ///<summary>
        ///析构函数
        /// </summary>
        public void UnInit()
        {
            if (m_oBattleHeros != null)
            {
                // The hero list is the caller's own list from Bind, so Clear empties it there as
                // well; the position list belongs to this timer.
                m_oBattleHeros.Clear();
                m_oBattleHeros = null;
            }
            if (m_oPositions!=null)
            {
                m_oPositions.Clear();
                m_oPositions = null;
            }
        }
    }
}
