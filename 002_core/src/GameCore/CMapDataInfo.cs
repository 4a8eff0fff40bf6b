/*
 * Holds a map's width and height, and converts a cell coordinate into an array slot and a bit
 * position for a grid packed 30 cells per slot.
 */
namespace GameCore
{
    public class CMapDataInfo : IDeepCopy
    {
        private int m_nHeight;
        private int m_nWidth;

        public CMapDataInfo()
        {
        }

        public CMapDataInfo(int rWidth, int rHeight)
        {
            this.m_nWidth = rWidth;
            this.m_nHeight = rHeight;
        }

        ~CMapDataInfo()
        {
        }

        /// <summary>
        /// Accepts the size only when width times height equals the element count of mapData; the
        /// cell values themselves are not kept.
        /// </summary>
        public bool Init(int rWidth, int rHight, bool[,] mapData)
        {
            if ((rWidth * rHight) != mapData.Length)
            {
                return false;
            }
            this.m_nWidth = rWidth;
            this.m_nHeight = rHight;
            return true;
        }

        public object DeepCopy()
        {
            return new CMapDataInfo { m_nWidth = this.m_nWidth, m_nHeight = this.m_nHeight };
        }

        /// <summary>
        /// Uses the row-major index in groups of 30. For example, width 10 and cell (3, 4) give
        /// index 43, slot 1 and bit 30 minus 13, which is 17. Bits run from 30 for a slot's first
        /// cell down to 1.
        /// </summary>
        public void GetRealIndex(int idx, int idy, out int arrayIdx, out int bitIdx)
        {
            int num = (idy * this.m_nWidth) + idx;
            arrayIdx = num / 30;
            bitIdx = 30 - (num % 30);
        }

        public int GetWidth()
        {
            return this.m_nWidth;
        }

        public int GetHeight()
        {
            return this.m_nHeight;
        }
    }
}
