/*
 * Finds paths for units on a grid of cells laid over the ground. Each cell is open or blocked by
 * static data from CBlockInfo and, on request, by dynamic blockers from CDynamicBlockProxy. Init
 * must run first: it stores the grid size, origin and cell scale and sizes the per-cell search
 * arrays. FindPath first tries a straight line, checked cell by cell through GetCrossRect and
 * CheckAbleCross, and otherwise runs A* over eight neighbours, using the heap in m_oQue and nodes
 * from a reusable pool. MakeRoute then turns the node chain into world points and drops every
 * point that a straight line can skip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;
using CPoint = GameCore.CGeometry2D.CPoint;

namespace GameCore
{
    public class CNavigate
    {
        /// <summary>
        /// Tolerance for Sgn, and the small nudge GetCrossRect uses to pick the cell just before a
        /// boundary.
        /// </summary>
        public static readonly double eps = 0.01;
        /// <summary>
        /// World X and Z of the lower edges of cell (0,0), as GetRealCoordX and GetIndexX use them.
        /// </summary>
        public float m_fGroundStartX; //可移动区域的起点坐标
        public float m_fGroundStartZ;
        private CBlockInfo m_pBlockInfo;
        private CDynamicBlockProxy m_pDynBlockProxy;//for dynamic block 动态障碍
        /// <summary>
        /// Cells per world unit. LenPerRect is its inverse, the side length of one cell.
        /// </summary>
        private float m_fCoordXiShu;
        private int m_nWidth;
        private int m_nHeight;
        private float m_fLenPerRect;
        CPriorityQueue m_oQue = new CPriorityQueue();
        /// <summary>
        /// Pool of search nodes reused across searches. The first m_nTopBufferMapNode entries are
        /// in use.
        /// </summary>
        public List<CMapNode> m_oBufferMapNode = new List<CMapNode>();
        public int m_nTopBufferMapNode;

        public int Width { get { return m_nWidth; } }
        public int Height { get { return m_nHeight; } }
        public float CoordXiShu { get { return m_fCoordXiShu; } }
        public float LenPerRect { get { return m_fLenPerRect; } }

        /// <summary>
        /// Neighbour offsets: the first four are orthogonal steps and the last four are diagonals.
        /// FindPath depends on this order, because the orthogonal results decide which diagonals
        /// are allowed.
        /// </summary>
        public static readonly int[,] blockDir = { { 0, -1 }, { -1, 0 }, { 0, 1 }, { 1, 0 }, { -1, -1 }, { -1, 1 }, { 1, 1 }, { 1, -1 } };
        /// <summary>
        /// For each orthogonal direction 0..3, gives the two blockDir diagonals that share its
        /// side. Example: row 0 pairs (0,-1) with 7 (1,-1) and 4 (-1,-1).
        /// </summary>
        public static readonly int[,] blockIdx = { { 7, 4 }, { 4, 5 }, { 5, 6 }, { 6, 7 } };
        /// <summary>
        /// Flat indices of the cells whose wMinCost was set in the current search, so that only
        /// those are reset afterwards. A cell appears again each time its cost improves, and
        /// resetting it twice does no harm.
        /// </summary>
        List<int> usedIdx = new List<int>();
        
        /// <summary>
        /// Three-way sign with a dead zone: values within 0.01 of zero give 0.
        /// </summary>
        public static int Sgn(double x)
        {
            if (x > CNavigate.eps)
            {
                return 1;
            }
            if (x < -CNavigate.eps)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns false and changes nothing when blockinfo is null. The search arrays are sized
        /// from the grid here, so Init must run again if the grid size changes. bSearched holds one
        /// bit per cell: W*H/8 bytes plus two for the remainder.
        /// </summary>
        public bool Init(CBlockInfo blockinfo, float groundStartX, float groundStartZ, CDynamicBlockProxy poDyn)
        {
            if (blockinfo == null)
            {
                return false;
            }

            m_pDynBlockProxy = poDyn;
            m_fGroundStartX = groundStartX;
            m_fGroundStartZ = groundStartZ;
            m_pBlockInfo = blockinfo;
            m_fCoordXiShu = blockinfo.CoordXiShu;
            m_fLenPerRect = 1.0f / m_fCoordXiShu;
            m_nWidth = blockinfo.Width;
            m_nHeight = blockinfo.Height;
            m_oQue.Init();
            bSearched = new byte[m_nWidth * m_nHeight / 8 + 2];
            wMinCost = new ushort[m_nWidth * m_nHeight];
            m_oBufferMapNode.Clear();
            m_oBufferMapNode.Add(new CMapNode());
            m_nTopBufferMapNode = 0;
            return true;
        }

        /// <summary>
        /// Hands out the next pooled node and grows the pool by one when all nodes are in use.
        /// Growth stops once more than 8000 nodes are out: the pool then holds 8001 nodes and
        /// further calls return null until ClearFreeMapNode. A returned node keeps its old
        /// contents, so callers set every field with SetData.
        /// </summary>
        public CMapNode GetFreeMapNode()
        {
            if (m_nTopBufferMapNode < m_oBufferMapNode.Count)
            {
                m_nTopBufferMapNode++;
                return m_oBufferMapNode[m_nTopBufferMapNode - 1];
            }

            if (m_nTopBufferMapNode > 8000)
            {
                return null;
            }

            m_oBufferMapNode.Add(new CMapNode());
            m_nTopBufferMapNode++;
            return m_oBufferMapNode[m_nTopBufferMapNode - 1];
        }

        /// <summary>
        /// Makes every pooled node available again. Nodes handed out earlier are not cleared, and
        /// later use overwrites them.
        /// </summary>
        public void ClearFreeMapNode()
        {
            m_nTopBufferMapNode = 0;
        }

        /// <summary>
        /// 获取对应矩形中心的世界坐标x
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        public float GetRealCoordX(CIndex ct)
        {
            // Cell centre: index times cell size, plus half a cell, plus the origin. Example: at 2
            // cells per unit (cell size 0.5) with origin 0, cell 3 gives 1.5 + 0.25 = 1.75.
            return ct.x * m_fLenPerRect + m_fLenPerRect * 0.5f + m_fGroundStartX;
        }
        public float GetRealCoordX(int idx)
        {
            return idx * m_fLenPerRect + m_fLenPerRect * 0.5f + m_fGroundStartX;
        }

        /// <summary>
        /// 获取对应矩形中心的世界坐标y
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        public float GetRealCoordY(CIndex ct)
        {
            return ct.y * m_fLenPerRect + m_fLenPerRect * 0.5f + m_fGroundStartZ;
        }
        public float GetRealCoordY(int idy)
        {
            return idy * m_fLenPerRect + m_fLenPerRect * 0.5f + m_fGroundStartZ;
        }

        /// <summary>
        /// 获取对应的xIndex
        /// </summary>
        /// <param name="zb"></param>
        /// <returns></returns>
        public int GetIndexX(float zb)
        {
            // Uses Math.Floor, not truncation, so points before the origin get negative indices.
            // At 2 cells per unit, an offset of 1.8 gives 3 and -0.2 gives -1. Nothing here clamps
            // the result to the grid.
            int x = (int)Math.Floor((zb - m_fGroundStartX) * m_fCoordXiShu);
            return x;
        }

        /// <summary>
        /// 获取对应矩阵的yIndex
        /// </summary>
        /// <param name="zb"></param>
        /// <returns></returns>
        public int GetIndexY(float zb)
        {
            int y = (int)Math.Floor((zb - m_fGroundStartZ) * m_fCoordXiShu);
            return y;
        }


        /// <summary>
        /// 坐标转换成index
        /// </summary>
        /// <param name="pts"></param>
        /// <returns></returns>
        public CIndex GetIndex(CPoint pts)
        {
            // The point's y is measured against the Z origin, because the grid lies on the ground
            // plane.
            int x = (int)Math.Floor((pts.x - m_fGroundStartX) * m_fCoordXiShu);
            int y = (int)Math.Floor((pts.y - m_fGroundStartZ) * m_fCoordXiShu);

            return CBlockResMgr.Instance.NewCIndex(x, y);
        }

        public CIndex GetIndex(double pox, double poy)
        {
            int x = (int)Math.Floor((pox - m_fGroundStartX) * m_fCoordXiShu);
            int y = (int)Math.Floor((poy - m_fGroundStartZ) * m_fCoordXiShu);

            return CBlockResMgr.Instance.NewCIndex(x, y);
        }

        /// <summary>
        /// Returns the point's own cell if static data marks it crossable. Otherwise it returns the
        /// first crossable cell in the (2r+1)-square around it, scanning x offsets from -r upward
        /// and, within each, y offsets from -r upward. The offset is written into the same CIndex
        /// that is returned. Radius 0 checks only the point's own cell, and dynamic blockers are
        /// never checked. Returns null when nothing is found.
        /// </summary>
        private CIndex GetNoBlockIndex(CPoint pts, int radius)
        {
            CIndex ct = GetIndex(pts);
            if (m_pBlockInfo.GetCrossable(ct))
            {
                return ct;
            }
            for (int cnt = (-1) * radius; cnt <= radius; cnt++)
            {
                for (int tmp = (-1) * radius; tmp <= radius; tmp++)
                {
                    if (cnt == 0 && tmp == 0)
                    {
                        continue;
                    }

                    if (m_pBlockInfo.GetCrossable(ct.x + cnt, ct.y + tmp))
                    {
                        ct.x = ct.x + cnt;
                        ct.y = ct.y + tmp;
                        return ct;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获取起点到终点经过所有格子
        /// </summary>
        /// <param name="start">起点</param>
        /// <param name="end">终点</param>
        /// <param name="roIndex">格子链表</param>
        /// <param name="rectCnt">规定格子个数</param>
        /// <returns></returns>
        public bool GetCrossRect(CPoint start, CPoint end, ref List<CIndex> roIndex, int rectCnt = 99999)
        {
            // Lists, in order from start to end, every cell the segment passes through, and stops
            // early once rectCnt cells are listed. Both ends in one cell give that cell alone, and
            // ends in one column or one row give a straight run. Otherwise the line is followed
            // column by column, adding in each column the rows it spans between its entry and exit
            // edges. Returns false with roIndex empty when the first boundary crossing does not
            // fall back in the start column.
            int count = 0;
            roIndex.Clear();
            //首尾坐标格子
            CIndex startIndex = this.GetIndex(start);
            CIndex endIndex = this.GetIndex(end);

            if (startIndex.Equals(endIndex))
            {
                count++;
                roIndex.Add(startIndex);
                return true;
            }

            int edx = 1;
            int edy = 1;
            if (end.x < start.x)
            {
                edx = -1;
            }

            if (end.y < start.y)
            {
                edy = -1;
            }

            if (startIndex.x == endIndex.x)
            {
                if (edy > 0)
                {
                    for (int i = startIndex.y; i <= endIndex.y; i++)
                    {
                        count++;
                        roIndex.Add(CBlockResMgr.Instance.NewCIndex(startIndex.x, i));
                        if (count == rectCnt)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = startIndex.y; i >= endIndex.y; i--)
                    {
                        count++;
                        roIndex.Add(CBlockResMgr.Instance.NewCIndex(startIndex.x, i));
                        if (count == rectCnt)
                        {
                            break;
                        }
                    }
                }

                return true;
            }
            else if (startIndex.y == endIndex.y)
            {
                if (edx > 0)
                {
                    for (int i = startIndex.x; i <= endIndex.x; i++)
                    {
                        count++;
                        roIndex.Add(CBlockResMgr.Instance.NewCIndex(i, startIndex.y));
                        if (count == rectCnt)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = startIndex.x; i >= endIndex.x; i--)
                    {
                        count++;
                        roIndex.Add(CBlockResMgr.Instance.NewCIndex(i, startIndex.y));
                        if (count == rectCnt)
                        {
                            break;
                        }
                    }
                }
                return true;
            }

            //求出交点,求交点第一个格子的边线x,查出交点
            float k = (float)Math.Abs((float)((end.y - start.y) / (end.x - start.x)));
            float edgeX = this.GetRealCoordX(startIndex) + LenPerRect * 0.5f * edx;
            float edgeY = (float)(start.y + edy * k * Math.Abs(edgeX - start.x));
            // Stepping eps back from the edge picks the cell on the start side of the boundary, so
            // its x must equal the start column.
            CIndex index = GetIndex(edgeX - eps * edx, edgeY);
            //射线计算不出来,坐标异常
            if (index.x != startIndex.x)
            {
                return false;
            }

            //起点格子和第一条边格子
            if (edy > 0)
            {
                for (int i = startIndex.y; i <= index.y; i++)
                {
                    count++;
                    roIndex.Add(CBlockResMgr.Instance.NewCIndex(index.x, i));
                    if (count == rectCnt)
                    {
                        return true;
                    }
                }
            }
            else
            {
                for (int i = startIndex.y; i >= index.y; i--)
                {
                    count++;
                    roIndex.Add(CBlockResMgr.Instance.NewCIndex(index.x, i));
                    if (count == rectCnt)
                    {
                        return true;
                    }
                }
            }

            //中间整列的格子
            if (edx > 0)
            {
                for (int i = (int)(startIndex.x + 1); i < endIndex.x; i++)
                {
                    // idy is the row where the line entered this column. edgeY then moves by the
                    // rise over one cell width to the next column edge, and the rows from idy to
                    // the new row are added in the next column.
                    int idy = index.y;
                    edgeY += k * LenPerRect * edy;
                    index.y = GetIndexY((float)(edgeY - eps * edy));
                    index.x += edx;

                    if (edy > 0)
                    {
                        for (int j = (int)idy; j <= index.y; j++)
                        {
                            count++;
                            roIndex.Add(CBlockResMgr.Instance.NewCIndex(index.x, j));
                            if (count == rectCnt)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        for (int j = (int)idy; j >= index.y; j--)
                        {
                            count++;
                            roIndex.Add(CBlockResMgr.Instance.NewCIndex(index.x, j));
                            if (count == rectCnt)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = (int)(startIndex.x - 1); i > endIndex.x; i--)
                {
                    int idy = index.y;
                    edgeY += k * LenPerRect * edy;
                    index.y = GetIndexY((float)(edgeY - eps * edy));
                    index.x += edx;

                    if (edy > 0)
                    {
                        for (int j = (int)idy; j <= index.y; j++)
                        {
                            count++;
                            roIndex.Add(CBlockResMgr.Instance.NewCIndex(index.x, j));
                            if (count == rectCnt)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        for (int j = (int)idy; j >= index.y; j--)
                        {
                            count++;
                            roIndex.Add(CBlockResMgr.Instance.NewCIndex(index.x, j));
                            if (count == rectCnt)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            //终点处格子
            int idy1 = index.y;
            // The last column ends at the end point itself rather than at a column edge.
            edgeY = (float)end.y;
            index.y = GetIndexY(edgeY);
            index.x += edx;

            if (edy > 0)
            {
                for (int j = (int)idy1; j <= index.y; j++)
                {
                    count++;
                    roIndex.Add(CBlockResMgr.Instance.NewCIndex(index.x, j));
                    if (count == rectCnt)
                    {
                        return true;
                    }
                }
            }
            else
            {
                for (int j = (int)idy1; j >= index.y; j--)
                {
                    count++;
                    roIndex.Add(CBlockResMgr.Instance.NewCIndex(index.x, j));
                    if (count == rectCnt)
                    {
                        return true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True when every listed cell after the first is crossable in static data and, if
        /// bDynamicBlock is set, free of dynamic blockers. The start cell is not checked, so a line
        /// may begin on a blocked cell.
        /// </summary>
        public bool CheckAbleCross(CPoint start, CPoint end, bool bDynamicBlock)
        {
            //构造直线
            List<CIndex> lineCrossedRect = CBlockResMgr.Instance.NewCIndexList();
            GetCrossRect(start, end, ref lineCrossedRect);
            CIndex startIndex = GetIndex(start);
            CIndex endIndex = GetIndex(end);

            for (int cnt = 1; cnt < lineCrossedRect.Count; cnt++)
            {
                if (m_pBlockInfo.GetCrossable(lineCrossedRect[cnt]) == false)
                {
                    return false;
                }

                if (bDynamicBlock)
                {
                    bool bDynamic = m_pDynBlockProxy.IsOnDynamicBlock(lineCrossedRect[cnt]);
                    if (bDynamic)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 坐标转换成格子index
        /// </summary>
        /// <param name="pts"></param>
        /// <param name="bDynamicBlock"></param>
        /// <returns></returns>
        public CIndex GetIndexIfNoBlock(CPoint pts, bool bDynamicBlock)
        {
            // Checks dynamic blockers first when asked, then static data. Returns null if either
            // blocks the cell, otherwise the point's cell.
            CIndex ctTemp = GetIndex(pts);
            if (bDynamicBlock)
            {
                bool bDynamic = m_pDynBlockProxy.IsOnDynamicBlock(ctTemp);
                if (bDynamic)
                {
                    return null;
                }
            }
            if (m_pBlockInfo.GetCrossable(ctTemp) == false)
            {
                return null;
            }

            return ctTemp;
        }

        private ushort H(CIndex cur, CIndex ed)
        {
            // Straight-line distance in cells, cut to a whole number by the first cast, then
            // scaled by cells per unit and by 10. Example: offsets 3 and 4 give 5, and at 2 cells
            // per unit the estimate is 100. Steps in FindPath cost 10 or 14.
            ushort cost = (ushort)Math.Sqrt((ed.x - cur.x) * (ed.x - cur.x) + (ed.y - cur.y) * (ed.y - cur.y));

            return (ushort)(cost * m_fCoordXiShu * 10);
        }

        private ushort H(int curX, int curY, int edX, int edY)
        {
            ushort cost = (ushort)Math.Sqrt((edX - curX) * (edX - curX) +
                (edY - curY) * (edY - curY));

            return (ushort)(cost * m_fCoordXiShu*10);
        }

        /// <summary>
        /// Follows preNode links back from the goal node, adding each cell centre. The start node,
        /// whose link is null, adds nothing. The list is reversed into start-to-goal order, and
        /// rEndPos is appended when its own cell is open. The path is then shortened: from the
        /// current point, a binary search finds the farthest later point reachable in a straight
        /// line, and the points before it are removed. That point becomes the next start, until the
        /// last point is reached.
        /// </summary>
        public void MakeRoute(CMapNode cur, CPoint rStartPos, CPoint rEndPos, out List<CPoint> rReturnPath, bool bDynamicBlock = true)
        {
            rReturnPath = CBlockResMgr.Instance.NewCPointList();
            List<CPoint> inversePath = CBlockResMgr.Instance.NewCPointList();
            while (cur.preNode != null)
            {
                inversePath.Add(CBlockResMgr.Instance.NewCPoint(GetRealCoordX(cur.PosX), GetRealCoordY(cur.PosY)));
                cur = cur.preNode;
            }
            for (int cnt = inversePath.Count() - 1; cnt >= 0; cnt--)
            {
                rReturnPath.Add(inversePath[cnt]);
            }

            //终点格子可走时,把终点加入到路径里
            if (GetIndexIfNoBlock(rEndPos, bDynamicBlock) != null)
            {
                rReturnPath.Add(rEndPos);
            }

            if (rReturnPath.Count == 0)
            {
                return;
            }

            CPoint newStart = rStartPos;
            int now = -1;
            while (true)
            {
                int left = now + 1;
                int right = rReturnPath.Count() - 1;

                // If no later point is reachable, midle stays at now + 1 and the next point is
                // kept.
                int midle = left;

                while (left <= right)
                {
                    int mid = (left + right) >> 1;
                    if (CheckAbleCross(newStart, rReturnPath[mid], bDynamicBlock))
                    {
                        midle = mid;
                        left = mid + 1;
                    }
                    else
                    {
                        right = mid - 1;
                    }
                }

                // Removes the skipped points from the back. Each removal decrements midle, so it
                // ends at now + 1, where the kept point now sits. Example: with [A,B,C,D], now -1
                // and C the farthest reachable, B and then A are removed, leaving [C,D] with now
                // 0.
                for (; midle > now + 1; midle--)
                {
                    rReturnPath.RemoveAt(midle - 1);
                }

                now = midle;
                newStart = rReturnPath[midle];
                if (now == rReturnPath.Count() - 1)
                {
                    break;
                }

            }

            while (rReturnPath.Count > 0)
            {
                // Drops points within 0.1 of the start from the front of the path.
                if (CGeometry2D.Distance(rStartPos, rReturnPath[0]) < 0.1f) //起点离这个点太近,直接去掉
                {
                    rReturnPath.RemoveAt(0);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Returns ed when the whole segment is open. Otherwise it bisects the fraction along st→ed
        /// to find the farthest point whose straight line from st is open. The loop stops when the
        /// interval is 0.01 or less, which takes seven halvings (1/128 ≈ 0.0078). If no tested
        /// point is open, fin stays 0 and a point equal to st is returned.
        /// </summary>
        public CPoint FindLongestWalkable(CPoint st, CPoint ed, bool bDynamicBlock = true)
        {
            if (CheckAbleCross(st, ed, bDynamicBlock))
            {
                return ed;
            }

            CPoint dir = ed - st;
            double le = 0;
            double ri = 1.0;
            double fin = 0;

            while (ri - le > 0.01)
            {
                double mid = (le + ri) * 0.5;
                CPoint midP = CBlockResMgr.Instance.NewCPoint(st.x + dir.x * mid, st.y + dir.y * mid);
                bool bAble = CheckAbleCross(st, midP, bDynamicBlock);
                if (bAble)
                {
                    fin = mid;
                    le = mid;
                }
                else
                {
                    ri = mid;
                }
            }

            return CBlockResMgr.Instance.NewCPoint(st.x + dir.x * (fin), st.y + dir.y * (fin));
        }

        /// <summary>
        /// Runs a full FindPath and reports whether it produced any point, so each call costs a
        /// whole search.
        /// </summary>
        public bool ReachAble(CPoint rStartPos, CPoint rEndPos, bool bDynamicBlock = true)
        {
            List<CPoint> vecTemp = CBlockResMgr.Instance.NewCPointList();
            FindPath(rStartPos, rEndPos, out vecTemp, bDynamicBlock);

            if (vecTemp == null || vecTemp.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 考察该直线是否受到动态障碍阻挡
        /// 寻路路径为[rStartPos,x,...,hit1]
        /// 能找到最后目的地rEndPos，但是会有动态障碍，理论寻路路径为[rStartPos,...,hit2],
        /// 但是只要所有动态障碍全部移除,里论路径和真实寻路路径一致
        /// 于是判断该直线是否受到动态障碍阻挡 = 动态障碍全部移除时是否能寻路到终点 && 动态障碍存在时是否能寻路到终点
        ///                              = 没有任何一个静态障碍阻挡 && 至少含有一个动态障碍阻挡了路径
        /// 
        /// </summary>
        /// <param name="rStartPos"></param>
        /// <param name="rEndPos"></param>
        /// <returns></returns>
        public bool IsBlockByDynamicBlock(CPoint rStartPos, CPoint rEndPos)
        {
            // Runs two full searches, one ignoring dynamic blockers and one including them.
            // Returns true only when the first succeeds and the second fails.
            bool bReachAbleStatic = ReachAble(rStartPos, rEndPos, false);
            bool bReachAbleDynamic = ReachAble(rStartPos, rEndPos);
            if (bReachAbleStatic && !bReachAbleDynamic)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills rReturnPath with world points from start to goal, or leaves it empty when no path
        /// is found. An open straight line returns rEndPos alone. The start cell must itself be
        /// open in static data, while the goal may shift to an open cell up to 6 cells away.
        /// </summary>
        public void FindPath(CPoint rStartPos, CPoint rEndPos, out List<CPoint> rReturnPath, bool bDynamicBlock = true)
        {
            rReturnPath = CBlockResMgr.Instance.NewCPointList();
            if (CheckAbleCross(rStartPos, rEndPos, bDynamicBlock))
            {
                rReturnPath.Add(rEndPos);
                return;
            }

            CIndex start = GetNoBlockIndex(rStartPos, 0);
            CIndex end = GetNoBlockIndex(rEndPos, 6);
            if (start == null || end == null)
            {
                return;
            }

            // Resets the node pool and the heap. wMinCost and bSearched are not cleared here; the
            // cleanup at both exits of a search resets the cells that search touched.
            ClearFreeMapNode();
            CMapNode begin = GetFreeMapNode();
            begin.SetData((ushort)start.x, (ushort)start.y, 0, H(start, end), null);
            m_oQue.Clear();
            m_oQue.Insert(begin);
            usedIdx.Clear();
            // Cells are stored flat at x*Height + y, and a wMinCost of 0 means no cost is
            // recorded. The start's cost is also 0, but once the start is popped its searched bit
            // stops it from being queued again.
            wMinCost[start.x * Height + start.y] = begin.Cost;
            usedIdx.Add(start.x * Height + start.y);

            while (!m_oQue.Empty())
            {
                // Checks the heap by comparing its top with a linear scan, and logs a critical
                // message on a mismatch. The popped node is used either way.
                ushort minTotal = m_oQue.GetRealMin();
                CMapNode Tp = m_oQue.Pop();
                if (Tp.Total != minTotal)
                {
                    CLogProcessor.Instance().LOG_CRI("CPriorityQueue wrong");
                }

                // Skips a stale entry: a cheaper route to this cell was queued after this copy.
                if (wMinCost[Tp.PosX * Height + Tp.PosY] != Tp.Cost)
                {
                    continue;
                }
                // Marks the cell closed at byte n/8, bit n%8 of the flat index n. Example: n = 21
                // sets bit 5 of byte 2.
                int idx = (Tp.PosX * Height + Tp.PosY) / 8;
                int idxx = (Tp.PosX * Height + Tp.PosY) % 8;
                bSearched[idx] = (byte)(bSearched[idx] | (1 << idxx));
                // On reaching the goal cell, builds the route and resets only the touched cells,
                // which leaves the arrays ready for the next search.
                if (Tp.PosX == end.x && Tp.PosY == end.y)
                {
                    MakeRoute(Tp, rStartPos, rEndPos, out rReturnPath, bDynamicBlock);
                    for (int cnt = 0; cnt < usedIdx.Count; cnt++)
                    {
                        wMinCost[usedIdx[cnt]] = 0;
                        idx = usedIdx[cnt] / 8;
                        idxx = usedIdx[cnt] % 8;
                        bSearched[idx] = (byte)(bSearched[idx] & (~(1 << idxx)));
                    }
                    return;
                }

                // A true entry forbids that diagonal for this expansion.
                for (int cnt = 0; cnt < 8; cnt++)
                {
                    diaWalkable[cnt] = false;
                }
                for (int cnt = 0; cnt < 8; cnt++)
                {
                    int curX = Tp.PosX + blockDir[cnt, 0];
                    int curY = Tp.PosY + blockDir[cnt, 1];

                    if (curX < 0 || curX >= Width || curY < 0 || curY >= Height)
                    {
                        continue;
                    }

                    bool bWalkable = m_pBlockInfo.GetCrossable(curX, curY);
                    if (bWalkable && bDynamicBlock)
                    {
                        bWalkable = !m_pDynBlockProxy.IsOnDynamicBlock(curX, curY);
                    }

                    //四方向格子被挡住时,相邻的两个斜向格子不能走
                    if (cnt < 4)
                    {
                        // A blocked orthogonal neighbour forbids both diagonals beside it, so the
                        // path never cuts a blocked corner. This works only because orthogonals
                        // 0..3 are handled before diagonals 4..7. Neighbours outside the grid are
                        // skipped earlier and forbid nothing.
                        if (!bWalkable)
                        {
                            diaWalkable[blockIdx[cnt, 0]] = true;
                            diaWalkable[blockIdx[cnt, 1]] = true;
                        }
                    }
                    else if (diaWalkable[cnt])
                    {
                        bWalkable = false;
                    }

                    if (!bWalkable)
                    {
                        continue;
                    }

                    idx = (curX * Height + curY) / 8;
                    idxx = (curX * Height + curY) % 8;
                    // Closed cells are never reopened.
                    if ((bSearched[idx] & (1 << idxx)) > 0)
                    {
                        continue;
                    }

                    // A pool slot is taken before the cost test below, even when the candidate is
                    // then discarded. When the pool is exhausted the neighbour is skipped, so a
                    // search that needs more nodes than the pool holds can end without a path.
                    CMapNode TempNode = GetFreeMapNode();
                    if (TempNode == null)
                    {
                        continue;
                    }

                    TempNode.SetData((ushort)curX, (ushort)curY, 0, 0, Tp);
                    TempNode.Cost = Tp.Cost;
                    // Orthogonal steps cost 10 and diagonal steps cost 14, close to ten times the
                    // step length.
                    if (blockDir[cnt, 0] == 0 || blockDir[cnt, 1] == 0)
                    {
                        TempNode.Cost += 10;
                    }
                    else
                    {
                        TempNode.Cost += 14;
                    }

                    TempNode.Remain = H(curX, curY, end.x, end.y);
                    // Queues the cell only when it has no recorded cost or this route is cheaper.
                    // An older copy stays in the heap, and the stale check skips it later.
                    if (wMinCost[curX * Height + curY] == 0 || TempNode.Cost < wMinCost[curX * Height + curY])
                    {
                        m_oQue.Insert(TempNode);
                        wMinCost[curX * Height + curY] = TempNode.Cost;
                        usedIdx.Add(curX * Height + curY);
                    }
                }
            }

            // No path was found: the heap is emptied, the touched cells are reset, and rReturnPath
            // stays empty.
            m_oQue.Clear();
            for (int cnt = 0; cnt < usedIdx.Count; cnt++)
            {
                wMinCost[usedIdx[cnt]] = 0;
                int idx = usedIdx[cnt] / 8;
                int idxx = usedIdx[cnt] % 8;
                bSearched[idx] = (byte)(bSearched[idx] & (~(1 << idxx)));
            }

        }

        /// <summary>
        /// 寻找路径，允许直线移动,[0,2PI)
        /// </summary>
        /// <param name="rStartPos"></param>
        /// <param name="dAngle"></param>
        /// <param name="roVecPathRes"></param>
        /// <returns></returns>
        public bool FindPathByDir(CPoint rStartPos, double dAngle, out List<CPoint> roVecPathRes,
            uint dwMaxMoveBlockNum, uint dwMaxMoveLineBlockNum, bool bDynamicBlock = true)
        {
            // Caps both limits at 5.
            if (dwMaxMoveBlockNum > 5)
            {
                dwMaxMoveBlockNum = 5;
            }
            if (dwMaxMoveLineBlockNum > 5)
            {
                dwMaxMoveLineBlockNum = 5;
            }
            double PI = CGeometry2D.PI;
            // Converts degrees to radians, negates, and adds a quarter turn, so 0 degrees points
            // along +Y and angles run clockwise. Example: 90 gives -PI/2 + PI/2 = 0, along +X. The
            // result is then brought into [0, 2PI).
            dAngle = -dAngle * PI / 180;
            dAngle += PI / 2; //起始位置沿Y轴开始转

            while (dAngle >= 2 * PI)
            {
                dAngle -= 2 * PI;
            }
            while (dAngle < 0)
            {
                dAngle += 2 * PI;
            }

            roVecPathRes = CBlockResMgr.Instance.NewCPointList();
            List<FloatVector3> vRes = CBlockResMgr.Instance.NewFloatVector3List();
            // CBlockInfo.MoveByDirection does the movement. From its result, every vector after
            // the first is kept, with m_fX and m_fZ taken as the point's x and y. Its return value
            // is passed through unchanged.
            bool bResult = m_pBlockInfo.MoveByDirection(rStartPos.x, rStartPos.y, dAngle, out vRes,
                m_pDynBlockProxy, dwMaxMoveBlockNum, dwMaxMoveLineBlockNum);

            for (int i = 1; i < vRes.Count(); i++)
            {
                CPoint oPos = CBlockResMgr.Instance.NewCPoint(vRes[i].m_fX, vRes[i].m_fZ);
                roVecPathRes.Add(oPos);
            }           

            return (bResult);
        }

        /// <summary>
        /// Moves from startPos toward endPos for exactly fLength, not to endPos itself, and returns
        /// at most one point. That point is the full-length target if the straight line is open,
        /// otherwise the farthest open point along it, capped at fLength. Returns nothing if the
        /// start cell and its 8 neighbours are all blocked, or if the direction or the walkable
        /// part is shorter than 0.1.
        /// </summary>
        public void FindDirectPath(CPoint startPos, CPoint endPos, out List<CPoint> oReturnPath, float fLength, bool bDynamicBlock = true) // bDynamicBlock 是否考虑动态障碍
        {
            CPoint maxDis = CBlockResMgr.Instance.NewCPoint(0, 0);
            oReturnPath = CBlockResMgr.Instance.NewCPointList();
            oReturnPath.Clear();
            float dis = fLength;

            //验证两个点的格子能否走到
            CIndex start = GetIndexIfNoBlock(startPos, bDynamicBlock);
            // Only the null result matters here; movement still starts from startPos even when a
            // neighbouring cell was found.
            if (start == null)
            {
                start = GetNoBlockIndex(startPos, 1);
                if (start == null)
                {
                    return;
                }
            }

            //根据起点距离和最远距离，计算出相交点
            maxDis = endPos - startPos;
            if (maxDis.Length() < 0.1f)
            {
                return;
            }

            // Rescales the direction to length fLength. Example: from (0,0) toward (3,4) with
            // fLength 2, the length is 5 and the factor 0.4, so the target is (1.2,1.6).
            maxDis = maxDis * (dis / maxDis.Length());
            endPos = startPos + maxDis;

            double disEnd = CGeometry2D.Distance(startPos, endPos);
            if (CheckAbleCross(startPos, endPos, bDynamicBlock))
            {
                oReturnPath.Add(endPos);
                return;
            }

            endPos = FindLongestWalkable(startPos, endPos, bDynamicBlock);
            maxDis = endPos - startPos;
            if (maxDis.Length() < 0.1f)
            {
                return;
            }

            if (maxDis.Length() > dis)
            {
                maxDis = maxDis * (dis / maxDis.Length());
            }
            endPos = startPos + maxDis;
            oReturnPath.Add(endPos);
        }

        /// <summary>
        /// One closed bit per cell, at flat index x*Height + y.
        /// </summary>
        byte[] bSearched;
        /// <summary>
        /// Best cost found so far for each cell in the current search; 0 means none.
        /// </summary>
        ushort[] wMinCost;

        /// <summary>
        /// Per-expansion flags; a true entry forbids the diagonal with that blockDir index.
        /// </summary>
        private bool[] diaWalkable = new bool[8];
    };
};
