/*
 * Tracks dynamic obstacles on a grid of cells whose dimensions come from a CBlockInfo. The grid is
 * split into square chunks of CHUNK_SIZE1 cells. A chunk's counter table is created only when a
 * block is first added to it, and it is dropped once its total falls to zero. Each cell counts the
 * blocks on it and is blocked while that count is nonzero. Each block gets an ID equal to its list
 * slot, and freed slots are reused. Init must succeed first; until it does, AddDynamicBlock and
 * IsBlocked return 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameCore
{
    public class CMapdynamicinfo
    {
        public static readonly uint CHUNK_SIZE1 = 10;

        uint m_dwChunkNumX;
        uint m_dwChunkNumY;
        

        CBlockInfo m_poBlockinfo;

        /// <summary>
        /// This slot list is indexed by block ID. Entry 0 is a null placeholder added by Init, so 0
        /// never names a real block and can serve as the failure result.
        /// </summary>
        List<CGridDynamicBlock> m_oVecGridDynamicBlock;
        List<ulong> m_oVecGridDynamicBlockMagic;
        /// <summary>
        /// Holds the IDs of freed slots waiting for reuse, oldest first.
        /// </summary>
        List<Int32> m_oVecFreeGridDynamicBlockID;

        /// <summary>
        /// Has one entry per chunk, at the index GetChunkIndex computes. An entry is null when the
        /// chunk has no table yet, or when its table was dropped because it emptied.
        /// </summary>
        CChunkDynamicInfo[] m_pChunkDynamicInfoTable;  

        public bool Init(CBlockInfo poBlockinfo)
        {
            if (poBlockinfo == null)
            {
                return false;
            }
            else
            {
                m_poBlockinfo = poBlockinfo;
                // Chunk counts round up so that a partial chunk still gets a slot: 25 cells with a
                // chunk size of 10 gives 25/10 = 2 with remainder 5, so 3 chunks.
                m_dwChunkNumX = (uint)poBlockinfo.GetRectNumX() / CHUNK_SIZE1;
                if (poBlockinfo.GetRectNumX() % CHUNK_SIZE1 != 0)
                {
                    ++m_dwChunkNumX;
                }
                m_dwChunkNumY = (uint)poBlockinfo.GetRectNumY() / CHUNK_SIZE1;
                if (poBlockinfo.GetRectNumY() % CHUNK_SIZE1 != 0)
                {
                    ++m_dwChunkNumY;
                }
                m_oVecGridDynamicBlock = new List<CGridDynamicBlock>();
                m_oVecGridDynamicBlockMagic = new List<UInt64>();
                m_oVecFreeGridDynamicBlockID = new List<Int32>();
                m_oVecGridDynamicBlock.Add(null);
                m_pChunkDynamicInfoTable = new CChunkDynamicInfo[m_dwChunkNumX * m_dwChunkNumY];
                return true;
            }
        }

        bool GetChunkIndex(Int32 x, Int32 y, ref UInt32 rChunkIndex)
        {
            // Each coordinate is cast to 16 bits first, so -1 becomes 65535. That lands in chunk
            // 6553, which the bounds test rejects unless the map has more chunks than that along
            // the axis.
            UInt32 idchunkx = (UInt16)x / CHUNK_SIZE1;
            UInt32 idchunky = (UInt16)y / CHUNK_SIZE1;
            if ((idchunkx < m_dwChunkNumX) && (idchunky < m_dwChunkNumY))
            {
                // Chunks are numbered x-major: with 3 chunks along y, cell (25,7) is in chunk
                // column 2 and row 0, giving index 2*3+0 = 6.
                rChunkIndex = idchunkx * m_dwChunkNumY + idchunky;
                return true;
            }
            else
            {
                return false;
            }
        }

        CChunkDynamicInfo GetChunkDynamicInfo(UInt32 dwChunkIndex)
        {
            if (dwChunkIndex < m_dwChunkNumX * m_dwChunkNumY)
            {
                return m_pChunkDynamicInfoTable[dwChunkIndex];
            }
            return null;
        }

        /// <summary>
        /// Refuses to replace an existing table, so counts already stored in a chunk are never
        /// wiped here.
        /// </summary>
        bool CreateChunkDynamicInfo(UInt32 dwChunkIndex)
        {
            if (dwChunkIndex >= m_dwChunkNumX * m_dwChunkNumY)
            {
                return false;
            }

            if (m_pChunkDynamicInfoTable[dwChunkIndex] != null)
            {
                return false;
            }

            m_pChunkDynamicInfoTable[dwChunkIndex] = new CChunkDynamicInfo();
            m_pChunkDynamicInfoTable[dwChunkIndex].Clear();
            return true;
        }

        bool ReleaseChunkDynamicInfo(UInt32 dwChunkIndex)
        {
            if (dwChunkIndex >= m_dwChunkNumX * m_dwChunkNumY)
            {
                return false;
            }
            // Drops the chunk's table whatever it holds. Its counts are lost, and the next add to
            // that chunk starts from a fresh table.
            m_pChunkDynamicInfoTable[dwChunkIndex] = null;
            return true;
        }

        /// <summary>
        /// Hands out the oldest freed slot first and otherwise appends a new one. The returned ID
        /// is the slot's position, so the first block after Init gets ID 1 because slot 0 is taken.
        /// </summary>
        private UInt64 CreateGridDynamicBlock(out CGridDynamicBlock pGridDynamicBlock)
        {
            if (m_oVecFreeGridDynamicBlockID.Count() != 0)
            {
                int idFreeSlot = m_oVecFreeGridDynamicBlockID[0];
                m_oVecFreeGridDynamicBlockID.RemoveAt(0);
                pGridDynamicBlock = m_oVecGridDynamicBlock[idFreeSlot] = new CGridDynamicBlock();
                return (UInt64)idFreeSlot;
            }
            else
            {
                int newID = m_oVecGridDynamicBlock.Count();
                pGridDynamicBlock = new CGridDynamicBlock();
                m_oVecGridDynamicBlock.Add(pGridDynamicBlock);
                return (UInt64)newID;
            }
        }

        private void ReleaseGridDynamicBlock(UInt64 qwDynamicBlockID)
        {
            if (qwDynamicBlockID >= (UInt64)m_oVecGridDynamicBlock.Count())
            {
                return;
            }
            // The ID becomes reusable at once, so a caller still holding it may later find it
            // naming a different block.
            m_oVecFreeGridDynamicBlockID.Add((int)qwDynamicBlockID);
            m_oVecGridDynamicBlock[(int)qwDynamicBlockID] = null;
        }

        private CGridDynamicBlock GetGridDynamicBlock(UInt64 qwDynamicBlockID)
        {
            if (qwDynamicBlockID >= (UInt64)m_oVecGridDynamicBlock.Count())
            {
                return null;
            }
            return m_oVecGridDynamicBlock[(int)qwDynamicBlockID];
        }

        /// <summary>
        /// Returns the new block's ID, or 0 when the block info is missing, the cell lies outside
        /// the map, or no chunk table can be obtained.
        /// </summary>
        public UInt64 AddDynamicBlock(CIndex roIndex)
        {
            if (m_poBlockinfo == null)
            {
                return 0;
            }
            UInt32 dwChunkIndex = 0;
            bool bGetChunkIndex = GetChunkIndex(roIndex.x, roIndex.y, ref dwChunkIndex);
            if (!bGetChunkIndex)
            {
                return 0;
            }

            CChunkDynamicInfo pChunkInfo = GetChunkDynamicInfo(dwChunkIndex);
            if (pChunkInfo == null)
            {
                // This is the first block in the chunk, so its zeroed table is built and then
                // fetched again through the normal lookup.
                bool bCreateChunkInfo = CreateChunkDynamicInfo(dwChunkIndex);
                if (!bCreateChunkInfo)
                {
                    return 0;
                }
                pChunkInfo = GetChunkDynamicInfo(dwChunkIndex);
                if (pChunkInfo == null)
                {
                    return 0;
                }
            }

            CGridDynamicBlock pGridDynamicBlock = null;
            UInt64 qwGridDynamicBlockID = CreateGridDynamicBlock(out pGridDynamicBlock);
            if (pGridDynamicBlock == null)
            {
                return 0;
            }
            // Stores a deep copy, so later changes to the caller's index do not move the recorded
            // block.
            pGridDynamicBlock.m_pBlockIndex = (CIndex)roIndex.DeepCopy();

            UInt32 old_value = 0;
            // The remainder gives the cell's position inside its chunk: cell (25,7) maps to offset
            // (5,7).
            old_value = pChunkInfo.GetValue((int)(roIndex.x % CHUNK_SIZE1), (int)(roIndex.y % CHUNK_SIZE1));
            // Counts stack: two blocks added on one cell leave it at 2, and the cell stays blocked
            // until both are removed.
            UInt32 new_value = old_value + 1;
            if (!pChunkInfo.SetValue((int)(roIndex.x % CHUNK_SIZE1), (int)(roIndex.y % CHUNK_SIZE1), new_value))
            {
                // Frees the ID just taken, so a failed add leaves no slot occupied.
                ReleaseGridDynamicBlock(qwGridDynamicBlockID);
                return 0;
            }           

            return qwGridDynamicBlockID;
        }

        /// <summary>
        /// Undoes one AddDynamicBlock using the cell stored with the block rather than a position
        /// from the caller. Returns false for an unknown or already freed ID.
        /// </summary>
        public bool RemoveDynamicBlock(UInt64 qwDynamicBlockID)
        {   
            CGridDynamicBlock pGridDynamicBlock = GetGridDynamicBlock(qwDynamicBlockID);
            if (pGridDynamicBlock == null)
            {
                return  false;
            }

            if (m_poBlockinfo == null)
            {
                return  false;
            }
            CIndex oBlockIndex = pGridDynamicBlock.m_pBlockIndex;
            UInt32 dwChunkIndex = 0;
            if (!GetChunkIndex(oBlockIndex.x, oBlockIndex.y, ref dwChunkIndex))
            {
                return false;
            }
            CChunkDynamicInfo pChunkInfo = GetChunkDynamicInfo(dwChunkIndex);
            if (pChunkInfo == null)
            {
                return false;
            }

                UInt32 old_value = 0;
                old_value = pChunkInfo.GetValue((int)(oBlockIndex.x % CHUNK_SIZE1), (int)(oBlockIndex.y % CHUNK_SIZE1));
                UInt32 new_value = old_value - 1;
                if (!pChunkInfo.SetValue((int)(oBlockIndex.x % CHUNK_SIZE1), (int)(oBlockIndex.y % CHUNK_SIZE1), new_value))
                {
                    ReleaseGridDynamicBlock(qwDynamicBlockID);
                    return false;
                }
                // When the last block in the chunk is gone, its table is dropped, so IsBlocked
                // returns false for the whole chunk without reading any cell.
                if (pChunkInfo.GetTotal() == 0)
                {
                    //无数据
                    ReleaseChunkDynamicInfo(dwChunkIndex);
                }
                ReleaseGridDynamicBlock(qwDynamicBlockID);

            return true;
        }

        /// <summary>
        /// Returns false when the map is uninitialized, the cell is off the map, or its chunk has
        /// no table. Otherwise it returns true when at least one block sits on the cell.
        /// </summary>
        public bool IsBlocked(CIndex roIndex)
        {
            if (m_poBlockinfo == null)
            {
                return false;
            }
            UInt32 dwChunkIndex = 0;
            bool bGetChunkIndex = GetChunkIndex(roIndex.x, roIndex.y, ref dwChunkIndex);
            if (!bGetChunkIndex)
            {
                return false;
            }

            CChunkDynamicInfo pChunkInfo = GetChunkDynamicInfo(dwChunkIndex);
            if (pChunkInfo == null)
            {
                return false;
            }

            else
            {              
                //获得寻路阻挡值
                UInt32 value = 0;
                value = pChunkInfo.GetValue((int)(roIndex.x % CHUNK_SIZE1), (int)(roIndex.y % CHUNK_SIZE1));
                return (value != 0);
            }
        }

        public bool IsBlocked(Int32 idx, Int32 idy)
        {
            if (m_poBlockinfo == null)
            {
                return false;
            }
            UInt32 dwChunkIndex = 0;
            bool bGetChunkIndex = GetChunkIndex(idx, idy, ref dwChunkIndex);
            if (!bGetChunkIndex)
            {
                return false;
            }

            CChunkDynamicInfo pChunkInfo = GetChunkDynamicInfo(dwChunkIndex);
            if (pChunkInfo == null)
            {
                return false;
            }

            else
            {
                //获得寻路阻挡值
                UInt32 value = 0;
                value = pChunkInfo.GetValue((int)(idx % CHUNK_SIZE1), (int)(idy % CHUNK_SIZE1));
                return (value != 0);
            }
        }
    }
}
