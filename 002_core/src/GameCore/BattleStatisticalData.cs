/*
 * Holds per-battle statistics. Init stamps the start from the core's current frame begin time and
 * resets the hero death counter, which callers then update through HeroDeadCount. Core and Scene
 * are looked up through the singleton on every access.
 */
using System;

namespace GameCore
{
    public class BattleStatisticalData
    {
        private UInt32 m_dwBeginTickCount;
        private UInt32 m_dwHeroDeadCount;

        public BattleStatisticalData()
        {
        }

        public void Init()
        {
            m_dwBeginTickCount = Core.FrameBeginTime;
            m_dwHeroDeadCount = 0;
        }

        public CCore Core { get { return CSingletonCore.Instance().Core; } }
        public CScene Scene { get { return CSingletonCore.Instance().Core.Scene; } }

        public UInt32 BeginTickCount { get { return m_dwBeginTickCount; } }

        public UInt32 HeroDeadCount { get { return m_dwHeroDeadCount; } set { m_dwHeroDeadCount = value; } }
    }
}
