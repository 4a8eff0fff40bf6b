/*
 * Holds a rectangle's four edges and a flag marking it as a block.
 */
using OBBENOR;

namespace GameCore
{
    public class CBlockRect
    {
        public float m_fLeftX;
        public float m_fRightX;
        public float m_fTopY;
        public float m_fBottomY;
        public bool m_bIsBlock = false;
    }
}
