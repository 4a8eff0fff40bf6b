/*
 * Holds one square chunk of per-cell counters, CHUNK_SIZE1 cells on each side, and a running sum
 * over all cells, so the owner can tell without scanning when the chunk has emptied.
 */
namespace GameCore
{
    public class CChunkDynamicInfo
    {
        public CChunkDynamicInfo() 
        {
        }

        public void Clear()
        {
            m_dwCellValue = new uint[CHUNK_SIZE1, CHUNK_SIZE1];
            m_qwTotalCount = 0;
        }

        public static readonly uint CHUNK_SIZE1 = CMapdynamicinfo.CHUNK_SIZE1;

        long m_qwTotalCount;

        public long GetTotal()
        {
            return m_qwTotalCount;
        }

        public uint GetValue(int x, int y)
        {
            return m_dwCellValue[x, y];
        }

        public bool SetValue(int x, int y, uint rValue)
        {
            // The difference is taken in long so that a decrease stays negative: changing a cell
            // from 3 to 1 subtracts 2 from the total.
            long old = (long)rValue - (long)m_dwCellValue[x, y];
            m_qwTotalCount += old;
            m_dwCellValue[x, y] = rValue;
            return true;
        }

        private uint[,] m_dwCellValue = new uint[CHUNK_SIZE1,CHUNK_SIZE1];
    }
}
