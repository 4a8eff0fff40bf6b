/*
 * Keeps a pool of 30 positions on a ring around a unit, so that attackers can each claim a
 * separate point to stand at. Init builds the direction offsets and clears every claim.
 * GetFreePoint randomly picks an unclaimed slot, scales its offset by a distance and checks the
 * map, then marks it used and returns its index. ReleasePoint frees that index again.
 */
using System;
using OBBENOR;

namespace GameCore
{
    public class CBeAttackPointPoll
    {
        static int MAX_POLL_SIZE = 30;
        static int MAX_RAND_TIMES = 30;

        private int m_nUsedCount;
        private CUnit m_pUnit;
        private CNavigate m_pNavi;

        /// <summary>
        /// Offsets relative to the unit, each paired with a used flag at the same index.
        /// </summary>
        private CGeometry2D.CPoint[] m_oPoll = new CGeometry2D.CPoint[MAX_POLL_SIZE];
        private bool[] m_bUsed = new bool[MAX_POLL_SIZE];
        Random randSeed = new Random();

        //把圆d分为30等分
        public void Init(CUnit pUnit)
        {
            m_pUnit = pUnit;
            m_oPoll[0] = new CGeometry2D.CPoint(1, 0);

            // Each offset turns the normalised previous one by 360 / 30 = 12 with integer
            // division, then scales it to a random length in [0.5, 1). Slot 0 keeps length 1.
            for (int i = 1; i < MAX_POLL_SIZE; i++)
            {
                m_oPoll[i] = m_oPoll[i - 1].Normalized().RotateByPoint(CGeometry2D.ZERO, 360 / MAX_POLL_SIZE);

                //在某一相邻角的方向生成范围[0.5,1]随机数倍于半径的距离点
                m_oPoll[i] = m_oPoll[i] * (randSeed.NextDouble() * 0.5 + 0.5);
            }

            for (int i = 0; i < MAX_POLL_SIZE; i++ )
            {
                m_bUsed[i] = false;
            }
            m_nUsedCount = 0;
        }

        // 从n个位置中随机取出一个空闲的
        // tg是目标
        public int GetFreePoint(CGeometry2D.CPoint sc, CGeometry2D.CPoint ed, float aiDis, out CGeometry2D.CPoint tg, out CGeometry2D.CPoint dir)
        {
            tg = new CGeometry2D.CPoint();
            dir = new CGeometry2D.CPoint();

            // Returns -1 at once when all 30 slots are claimed.
            if (m_nUsedCount >= MAX_POLL_SIZE) return -1;

            for (int j = 0; j < MAX_RAND_TIMES; j++)
            {
                int i = (int)Math.Floor(randSeed.NextDouble() * MAX_POLL_SIZE);
                if (i >= MAX_POLL_SIZE)
                    i = MAX_POLL_SIZE - 1;

                if (m_bUsed[i]) continue;

                // For the first 5 draws, a slot is rejected when any slot within two places of it
                // is claimed, which spreads attackers apart. Later draws accept any free slot.
                if ((j < 5) && (((i - 1 >= 0) && m_bUsed[i - 1])
                    || ((i - 2 >= 0) && m_bUsed[i - 2])
                    || ((i + 1 < MAX_POLL_SIZE) && m_bUsed[i + 1])
                    || ((i + 2 < MAX_POLL_SIZE) && m_bUsed[i + 2])))
                {
                    continue;
                }

                // The target is the offset times aiDis, added to the unit's current position.
                tg = (m_oPoll[i] * aiDis) + CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
                dir = m_oPoll[i];


                m_pNavi = m_pUnit.Core.Scene.GetNavigate();

                //FindIndex
                CIndex index = m_pNavi.GetIndexIfNoBlock(tg, true);

                // A non-null navigation index counts as standable; only then is the slot claimed,
                // and its index must later go to ReleasePoint. After 30 failed draws the method
                // returns -1.
                if (index != null)
                {
                    CGeometry2D.GetAngle(new CGeometry2D.CLine(ed, sc), tg);
                    m_bUsed[i] = true;
                    m_nUsedCount++;
                    return i;
                }
            }
            return -1;
        }

        public void ReleasePoint(int idx)
        {
            // Out-of-range indices, including -1 from a failed GetFreePoint, are ignored.
            if (idx < 0 || idx >= MAX_POLL_SIZE) return;

            m_bUsed[idx] = false;
            m_nUsedCount--;
        }

    }
}
