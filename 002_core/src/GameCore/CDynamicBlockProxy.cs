using System;
using System.Collections.Generic;

namespace GameCore
{
    /// <summary>
    /// Dynamic obstacles (closed doors) of a scene on top of its static block grid. A mould block
    /// covers many cells; each cell is one CMapdynamicinfo obstacle, and the mould's id releases
    /// them together.
    /// </summary>
    public class CDynamicBlockProxy
    {
        private CBlockInfo m_poBlockInfo;
        private CMapdynamicinfo m_oMapDynamicInfo = new CMapdynamicinfo();
        private Dictionary<uint, List<ulong>> m_oMapMouldBlock = new Dictionary<uint, List<ulong>>();
        private uint m_dwNextMouldBlockID = 1;

        public CDynamicBlockProxy(CCore poCore, CBlockInfo poBlockInfo, CNavigate poNavigate)
        {
            m_poBlockInfo = poBlockInfo;
            m_oMapDynamicInfo.Init(poBlockInfo);
        }

        public bool IsOnDynamicBlock(CIndex roIndex)
        {
            return m_oMapDynamicInfo.IsBlocked(roIndex);
        }

        public bool IsOnDynamicBlock(int idx, int idy)
        {
            return m_oMapDynamicInfo.IsBlocked(idx, idy);
        }

        /// <summary>
        /// The fine points (GridNumPerMeter a metre) covered by a dWidth x dHeight box centred at
        /// (dPosX, dPosY), ground-relative metres, turned dAngle radians counter-clockwise.
        /// </summary>
        public CMouldBlock CreateBoundBoxMouldBlock(double dPosX, double dPosY, double dWidth, double dHeight, double dAngle)
        {
            CMouldBlock oMould = new CMouldBlock();
            double dGrid = m_poBlockInfo.GridNumPerMeter;
            if (dGrid <= 0)
            {
                return oMould;
            }
            double cosA = Math.Cos(dAngle), sinA = Math.Sin(dAngle);
            int nCenterX = (int)Math.Floor(dPosX * dGrid), nCenterY = (int)Math.Floor(dPosY * dGrid);
            int nRange = (int)Math.Ceiling(Math.Sqrt(dWidth * dWidth + dHeight * dHeight) / 2 * dGrid) + 1;
            for (int i = -nRange; i <= nRange; i++)
            {
                for (int j = -nRange; j <= nRange; j++)
                {
                    // The middle of the point, in metres from the box centre, turned back into the box's frame.
                    double dx = (nCenterX + i + 0.5) / dGrid - dPosX, dy = (nCenterY + j + 0.5) / dGrid - dPosY;
                    double lx = dx * cosA + dy * sinA, ly = -dx * sinA + dy * cosA;
                    if (Math.Abs(lx) <= dWidth / 2 && Math.Abs(ly) <= dHeight / 2)
                    {
                        oMould.m_oVecPoints.Add(new CIndex(i, j));
                    }
                }
            }
            return oMould;
        }

        /// <summary>
        /// Lays the mould on the block grid with its centre in cell roCenter; nPointsPerCellX/Y fine
        /// points make one cell. Returns the mould block's id, or 0 when no cell could be blocked.
        /// </summary>
        public uint AddMouldBlock(CMouldBlock roMould, int nPointsPerCellX, int nPointsPerCellY, CIndex roCenter)
        {
            List<ulong> oVecBlockID = new List<ulong>();
            HashSet<long> oSetCell = new HashSet<long>();
            foreach (CIndex pt in roMould.m_oVecPoints)
            {
                CIndex cell = new CIndex(roCenter.x + (int)Math.Floor((double)pt.x / nPointsPerCellX),
                    roCenter.y + (int)Math.Floor((double)pt.y / nPointsPerCellY));
                if (!m_poBlockInfo.InRectRange(cell) || !oSetCell.Add(((long)cell.x << 32) | (uint)cell.y))
                {
                    continue;
                }
                ulong qwBlockID = m_oMapDynamicInfo.AddDynamicBlock(cell);
                if (qwBlockID != 0)
                {
                    oVecBlockID.Add(qwBlockID);
                }
            }
            if (oVecBlockID.Count == 0)
            {
                return 0;
            }
            uint dwID = m_dwNextMouldBlockID++;
            m_oMapMouldBlock[dwID] = oVecBlockID;
            return dwID;
        }

        public bool ReleaseDynamicMouldBlock(uint dwMouldBlockID)
        {
            List<ulong> oVecBlockID;
            if (!m_oMapMouldBlock.TryGetValue(dwMouldBlockID, out oVecBlockID))
            {
                return false;
            }
            m_oMapMouldBlock.Remove(dwMouldBlockID);
            foreach (ulong qwBlockID in oVecBlockID)
            {
                m_oMapDynamicInfo.RemoveDynamicBlock(qwBlockID);
            }
            return true;
        }
    }
}
