/*
 * Holds a walkability grid made by grouping a bool map into MIDU-by-MIDU blocks, and answers
 * movement queries in the ground plane. It reports whether a block can be entered, lists the
 * blocks a segment crosses, finds where a ray leaves a block, and works out how far a unit can
 * walk along a heading while sliding past blocked blocks. Init must run first. It sets the block
 * counts and the coordinate factor, fills the blocked-cell counts, and creates the CNavigate and
 * CDynamicBlockProxy that the queries use for position-to-index conversion and for dynamic
 * blockers. MoveByDirection steps one block at a time through MoveOneRectByDirection, then trims
 * turned-back legs, shortens straight runs and checks every segment again through CheckLineMove,
 * which goes through CheckMovePoint, _CheckMovePoint, CheckMoveOneRect and LineIntersectRect. The
 * scratch lists oVecAngle, oVecLineAngleIndex and oRectLine, and the static MIDU, are shared
 * between calls.
 */
using GameCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameCore
{
    /// <summary>
    /// DeepCopy gives the copy its own block counts and takes its map data from
    /// m_oMapDataInfo.DeepCopy(), but the copy keeps the same CNavigate reference.
    /// </summary>
    public class CBlockInfo : IDeepCopy
    {
        /// <summary>
        /// 剪短大迷宫矩形总个数
        /// </summary>
        private int m_nWidth = 0;
        /// <summary>
        /// Both sizes are the raw mapData dimensions stored by the private Init, not block counts.
        /// InRectRange checks indices against them, while the block counts live in m_nRectNumX and
        /// m_nRectNumY.
        /// </summary>
        private int m_nHeight = 0;

        /// <summary>
        /// 格子数据记录
        /// </summary>
        private CMapDataInfo m_oMapDataInfo = null;

        /// <summary>
        /// 障碍物对格子的遮挡
        /// </summary>
        private ushort[,] m_bCrossable = null;
        /// <summary>
        /// 导航类
        /// </summary>
        private CNavigate m_pNavi = null;

        /// <summary>
        /// 地图 x 坐标 + (mapX,mapY) --> inGameX : inGameX = (float)( m_fGroundStartXPlus + mapX / m_fCoordXiShu )
        /// </summary>
        public float m_fGroundStartX = 0.0f;
        /// <summary>
        /// 地图 y 坐标 + (mapX,mapY) --> inGameZ : inGameZ = (float)( m_fGroundStartZPlus + mapY / m_fCoordXiShu )
        /// </summary>
        public float m_fGroundStartZ = 0.0f;
        /// <summary>
        /// 地图的高度
        /// </summary>
        public float m_fGroundLevelY = 0.0f;


        /// <summary>
        /// 大迷宫宽度
        /// </summary>
        public int Width { get { return m_nWidth; } }
        /// <summary>
        /// 大迷宫高度
        /// </summary>
        public int Height { get { return m_nHeight; } }
        /// <summary>
        /// 迷宫坐标变换系数
        /// </summary>
        private float m_fCoordXiShu = 0;
        /// <summary>
        /// One block is 1 / CoordXiShu world units wide, so with a factor of 2.5 a block spans 0.4
        /// units (see GetRectAngleByIdx).
        /// </summary>
        public float CoordXiShu { get { return m_fCoordXiShu; } }

        /// <summary>
        /// Number of block columns: the ceiling of the mapData width over MIDU. IsLegealX and
        /// GetCrossRect treat 0 to m_nRectNumX - 1 as valid.
        /// </summary>
        private int m_nRectNumX;    // 矩形方块的列数
        /// <summary>
        /// Number of block rows: the ceiling of the mapData height over MIDU. It is the bound used
        /// by IsLegealY.
        /// </summary>
        private int m_nRectNumY;    // 矩形方块的行数
        /// <summary>
        /// Stored as passed to Init and exposed through GridNumPerMeter. CoordXiShu is derived from
        /// the same argument.
        /// </summary>
        private int m_nGridNumPerMeter;		// game xz 平面 每米的坐标 分成的个数
        public int GridNumPerMeter { get { return m_nGridNumPerMeter; } }
        /// <summary>
        /// Needs Init to have run, because m_oMapDataInfo is dereferenced without a null check, so
        /// copying a fresh instance throws NullReferenceException.
        /// </summary>
        public object DeepCopy()
        {
            // Scalars are copied and the block counts are cloned into a new array. m_pNavi is
            // assigned by reference, so the original and the copy query one CNavigate.
            CBlockInfo copy = new CBlockInfo()
            {
                m_oMapDataInfo = (CMapDataInfo)m_oMapDataInfo.DeepCopy(),
                m_nWidth = m_nWidth,
                m_nHeight = m_nHeight,
                m_bCrossable = m_bCrossable == null ? null : (ushort[,])m_bCrossable.Clone(),
                m_pNavi = m_pNavi,
                m_fGroundStartX = m_fGroundStartX,
                m_fGroundStartZ = m_fGroundStartZ,
                m_fGroundLevelY = m_fGroundLevelY,
                m_fCoordXiShu = m_fCoordXiShu,
                m_nRectNumX = m_nRectNumX,
                m_nRectNumY = m_nRectNumY,
                m_nGridNumPerMeter = m_nGridNumPerMeter
            };
            // The copy's oRectLine starts with four null entries from its field initializer. It is
            // refilled here because LineIntersectRect writes into these lines.
            for (int i = 0; i < copy.oRectLine.Length; ++i)
            {
                copy.oRectLine[i] = new CGeometry2D.CLine();
            }
            return copy;
        }
        /// <summary>
        /// 获取当前点是否可以行走
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public bool GetCrossable(CIndex idx)
        {
            // The bounds come from the m_bCrossable array itself, so any index outside the block
            // grid, negative ones included, reads as blocked instead of throwing.
            if (idx.y < 0 || idx.x < 0 || idx.y >= m_bCrossable.GetLength(1) || idx.x >= m_bCrossable.GetLength(0))
            {
                return false;
            }
            // Each entry counts the false mapData cells inside its block, and a block is blocked
            // only when all MIDU*MIDU of them are false. With MIDU 4 a count of 15 is passable and
            // 16 is not. A partial edge block has fewer than 16 cells, so it can never reach 16.
            return m_bCrossable[idx.x, idx.y] < CBlockInfo.MIDU * CBlockInfo.MIDU;
        }
        /// <summary>
        /// The same test as the CIndex overload, with the block column and row passed separately.
        /// </summary>
        public bool GetCrossable(int idx, int idy)
        {
            if (idy < 0 || idx < 0 || idy >= m_bCrossable.GetLength(1) || idx >= m_bCrossable.GetLength(0))
            {
                return false;
            }
            return m_bCrossable[idx, idy] < CBlockInfo.MIDU * CBlockInfo.MIDU;
        }
        /// <summary>
        /// Unlike GetCrossable, this checks against m_nWidth and m_nHeight, the mapData dimensions,
        /// and never reads the block grid.
        /// </summary>
        public bool InRectRange(CIndex idx)
        {
            if (idx.y < 0 || idx.x < 0 || idx.y >= m_nHeight || idx.x >= m_nWidth)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The same range test as the CIndex overload, with the coordinates passed separately.
        /// </summary>
        public bool InRectRange(int idx, int idy)
        {
            if (idy < 0 || idx < 0 || idy >= m_nHeight || idx >= m_nWidth)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="rWidth"></param>
        /// <param name="rHeight"></param>
        /// <param name="mapData"></param>
        /// <param name="rMidu"></param>
        /// <returns></returns>
        public bool Init(CCore poCore, out CDynamicBlockProxy poDyn, out CNavigate poNavi, bool[,] mapData, int gridNumPerMeter, float groundStartX, float groundLevelY, float groundStartZ)
        {
            // MIDU is static, so this assignment affects every CBlockInfo instance and every
            // reader of CBlockInfo.MIDU.
            MIDU = 4;
            // Floating division: gridNumPerMeter 10 with MIDU 4 gives 2.5 cells per metre.
            m_fCoordXiShu = (float)gridNumPerMeter / MIDU;
            m_nGridNumPerMeter = gridNumPerMeter;

            // These ground offsets are added to every block corner in GetRectAngleByIdx. The X and
            // Z offsets are also handed to CNavigate.Init below.
            m_fGroundStartX = groundStartX;
            m_fGroundLevelY = groundLevelY;
            m_fGroundStartZ = groundStartZ;

            int width = 0;
            int height = 0;
            // mapData is indexed [x, y]: dimension 0 is the width and dimension 1 the height, the
            // same order the private Init loops in.
            height = mapData.GetLength(1);
            width = mapData.GetLength(0);
            // Ceiling division: width 10 with MIDU 4 gives 2 remainder 2, so 3 block columns. The
            // same rule sizes m_bCrossable.
            this.m_nRectNumX = width / MIDU;
            if (width % MIDU != 0)
            {
                this.m_nRectNumX++;
            }

            this.m_nRectNumY = height / MIDU;
            if (height % MIDU != 0)
            {
                this.m_nRectNumY++;
            }

            // Loads the map data and builds the blocked-cell counts. On failure the out parameters
            // are still assigned, as C# requires.
            if (!Init(width, height, mapData, CBlockInfo.MIDU))
            {
                // Failure path: the navigator is created but never initialised, m_pNavi is not set
                // and oRectLine keeps null entries. Every query of this instance depends on the
                // success path.
                poNavi = new CNavigate();
                poDyn = new CDynamicBlockProxy(poCore, this, poNavi);
                return false;
            }

            // The proxy is built with the navigator before the navigator is initialised, because
            // CNavigate.Init takes the proxy as an argument.
            poNavi = new CNavigate();
            poDyn = new CDynamicBlockProxy(poCore, this, poNavi);
            poNavi.Init(this, groundStartX, groundStartZ, poDyn);
            // Every position-to-index conversion in this class goes through m_pNavi.GetIndex, so
            // it must be set before any query runs.
            this.m_pNavi = poNavi;
            // Fills the four scratch edges that LineIntersectRect overwrites on each call.
            for (int i = 0; i < oRectLine.Length; ++i)
            {
                oRectLine[i] = new CGeometry2D.CLine();
            }
            return true;
        }

        public int GetRectNumX()
        {
            return m_nRectNumX;
        }
        public int GetRectNumY()
        {
            return m_nRectNumY;
        }

        /// <summary>
        /// 判断是否是合法的idx
        /// </summary>
        /// <param name="dwIdxX"></param>
        public bool IsLegealX(int x)
        {
            // Valid block columns are 0 to m_nRectNumX - 1: with 3 columns, 2 is legal and 3 is
            // not.
            if (0 > x || x > this.m_nRectNumX - 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断是否是合法的idx
        /// </summary>
        /// <param name="dwIdxY"></param>
        public bool IsLegealY(int x)
        {
            // The same rule for rows, checked against m_nRectNumY, even though the parameter is
            // named x.
            if (0 > x || x > this.m_nRectNumY - 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 根据矩形的索引，计算处矩形的四个顶点坐标
        /// </summary>
        /// <param name="dwIdxX"></param>
        /// <param name="dwIdxY"></param>
        /// <param name="rRectAngle"></param>
        public void GetRectAngleByIdx(uint dwIdxX, uint dwIdxY, ref CRectAngle rRectAngle)
        {
            // Out-of-range indices give a zero-sized rectangle instead of throwing. Otherwise left
            // is x / CoordXiShu + m_fGroundStartX and right is one block further: with factor 2.5,
            // start 0 and x 3, the block spans 1.2 to 1.6. Top and bottom follow the same rule on
            // y and m_fGroundStartZ, so top is the smaller value.
            if (dwIdxX >= this.m_nRectNumX || dwIdxY >= this.m_nRectNumY)
            {
                rRectAngle.SetValue(0f, 0f, 0f, 0f);
                return;
            }
            //坐标转换后的在游戏中的游戏坐标
            rRectAngle.SetValue((float)dwIdxX * 1.0f / this.CoordXiShu + m_fGroundStartX,
                            (float)dwIdxY * 1.0f / this.CoordXiShu + m_fGroundStartZ,
                            (float)(dwIdxX + 1.0f) / this.CoordXiShu + m_fGroundStartX,
                            (float)(dwIdxY + 1.0f) / this.CoordXiShu + m_fGroundStartZ);
        }
        /// <summary>
        /// Stores the raw dimensions and loads CMapDataInfo, then counts the false mapData cells in
        /// each block. It returns false only when CMapDataInfo.Init fails.
        /// </summary>
        private bool Init(int rWidth, int rHeight, bool[,] mapData
            , int gridNumPerMeter
            )
        {
            this.m_nWidth = rWidth;
            this.m_nHeight = rHeight;
            this.m_oMapDataInfo = new CMapDataInfo();
            if (!this.m_oMapDataInfo.Init(rWidth, rHeight, mapData))
            {
                return false;
            }

            //对每个格子进行初始化
            m_bCrossable = new ushort[(rWidth + MIDU - 1) / MIDU, (rHeight + MIDU - 1) / MIDU];

            // Cell (x, y) belongs to block (x / MIDU, y / MIDU): with MIDU 4, cell (9, 2) adds to
            // block (2, 0).
            for (var x = 0; x < rWidth; x++)
            {
                for (var y = 0; y < rHeight; y++)
                {
                    if (mapData[x, y] == false)
                    {
                        var tidx = x / MIDU;
                        var tidy = y / MIDU;
                        m_bCrossable[tidx, tidy]++;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Gets the vector from CBlockResMgr.Instance and fills all three parts. Path points keep
        /// the plane's second coordinate in m_fZ and leave m_fY at 0.
        /// </summary>
        private FloatVector3 MakeFloatVector(float a, float b, float c)
        {
            FloatVector3 point = CBlockResMgr.Instance.NewFloatVector3(0, 0, 0);
            point.m_fX = a;
            point.m_fY = b;
            point.m_fZ = c;
            return point;
        }
        /// <summary>
        /// Returns whether the position maps into range, not whether it is blocked. The block index
        /// comes back in rstBlock and the proxy's dynamic-blocker answer in bOnDynamicBlock.
        /// </summary>
        bool IsBlockByDynamicBlock(FloatVector3 roPosFrom, ref CIndex rstBlock, CDynamicBlockProxy poDynamicBlockInfo, ref bool bOnDynamicBlock)
        {
            bOnDynamicBlock = false;

            rstBlock = m_pNavi.GetIndex(roPosFrom.m_fX, roPosFrom.m_fZ);
            // When out of range, bOnDynamicBlock stays false and rstBlock keeps the out-of-range
            // index.
            if (!InRectRange(rstBlock))
            {
                return false;
            }
            bOnDynamicBlock = poDynamicBlockInfo.IsOnDynamicBlock(rstBlock);
            return true;
        }
        /// <summary>
        /// Always returns true; callers read only the flag, which is the proxy's answer for that
        /// block.
        /// </summary>
        bool IsBlockByDynamicBlock(CIndex rstBlock, CDynamicBlockProxy poDynamicBlockInfo, ref bool bOnDynamicBlock)
        {
            bOnDynamicBlock = poDynamicBlockInfo.IsOnDynamicBlock(rstBlock);
            return true;
        }
        /// <summary>
        /// 从当前一点沿着自己的朝向向前移动,s
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="fOriginAngle"></param>
        /// <param name="iTrisNum"></param>
        /// <param name="rfPoint"></param>
        public bool MoveByDirection(double dPosXFrom, double dPosYFrom, double dAngle,
            out List<FloatVector3> roVecPathRes, CDynamicBlockProxy poDynamicBlockInfo, uint dwMaxMoveBlockNum, uint dwMaxMoveLineBlockNum)
        {
            // The result list is created before any early return, so the out parameter is set on
            // every path.
            roVecPathRes = CBlockResMgr.Instance.NewFloatVector3List();
            CIndex rstCurIndex = m_pNavi.GetIndex(dPosXFrom, dPosYFrom);
            bool bDynamicBlock = false;

            // Fails at once when the start lies outside the range. This call also overwrites
            // rstCurIndex with the start's block index.
            if (!IsBlockByDynamicBlock(MakeFloatVector((float)dPosXFrom, 0, (float)dPosYFrom),
                ref rstCurIndex, poDynamicBlockInfo, ref bDynamicBlock))
            {
                return false;
            }

            roVecPathRes.Add(MakeFloatVector((float)dPosXFrom, 0, (float)dPosYFrom)); // 起点总是加进去

            double fPosX0 = dPosXFrom;
            double fPosY0 = dPosYFrom;
            uint dwMoveCount = 0;
            uint dwMoveLineCount = 0;
            double dMoveAngle = dAngle;
            // oVecAngle is instance state holding one heading per appended segment, so
            // oVecAngle[k] belongs to the segment that ends at path point k + 1.
            this.oVecAngle.Clear();
            CIndex rstLastIndex = CBlockResMgr.Instance.NewCIndex(0, 0);
            CIndex rstNextIndex = CBlockResMgr.Instance.NewCIndex(0, 0);
            // rPosTmp keeps the last path point as it was before the latest extension or append,
            // so a turn back can restore it or drop it.
            FloatVector3 rPosTmp = roVecPathRes[0];
            // bFirst stays true until the heading first changes. The loop runs while dwMoveCount
            // is below dwMaxMoveBlockNum. Past that budget it keeps going only while the walk is
            // still on its first straight run, with at most two points on the original heading and
            // dwMoveLineCount below dwMaxMoveLineBlockNum. Both counters grow together, so budgets
            // of 5 and 12 let a straight run reach 12 steps.
            bool bFirst = true;
            bool bWallTrace = false;

            // rstCurIndex 是当前点对应的格子坐标  
            // rstLastIndex 是上一个格子的坐标
            // rstNextIndex 是move后路径对应的格子坐标
            while (dwMoveCount < dwMaxMoveBlockNum || bFirst &&
            dwMoveLineCount < dwMaxMoveLineBlockNum &&
            roVecPathRes.Count() <= 2 && dMoveAngle == dAngle)
            {

                double dNextPosX = 0;
                double dNextPosY = 0;
                double dNextAngle = 0;
                // Every step is asked for along the original dAngle, not the current heading. The
                // helper turns aside by itself when the way is blocked, and a failed step ends the
                // walk.
                if (
                    !MoveOneRectByDirection(rstCurIndex, ref rstNextIndex, fPosX0, fPosY0, dAngle,
                        ref dNextPosX, ref dNextPosY, ref dNextAngle, poDynamicBlockInfo, ref bDynamicBlock))
                {
                    break;
                }

                // 把刚迈出矩形的点加入到路径中
                if (roVecPathRes.Count() > 1 && dNextAngle == dMoveAngle)
                {
                    // Same heading as the current segment: the segment is lengthened by moving its
                    // end point instead of adding a new one.
                    rPosTmp = roVecPathRes[roVecPathRes.Count() - 1];
                    roVecPathRes[roVecPathRes.Count() - 1] = MakeFloatVector((float)dNextPosX, 0, (float)dNextPosY);
                }
                else
                {
                    // iter2准备回溯
                    if (roVecPathRes.Count() >= 2 && rstLastIndex.Equals(rstNextIndex))
                    {
                        // Stepping into the block just left means the walk is turning back. The
                        // original heading and the current segment heading are first normalised
                        // into [0, 2π).
                        double fCurDirection = dAngle;
                        double fPathDirection = dMoveAngle;
                        while (fPathDirection < 0)
                            fPathDirection += 2 * PI;
                        while (fPathDirection >= 2 * PI)
                            fPathDirection -= 2 * PI;
                        while (fCurDirection < 0)
                            fCurDirection += 2 * PI;
                        while (fCurDirection >= 2 * PI)
                            fCurDirection -= 2 * PI;

                        // The absolute difference is folded into [0, π], so headings 0.1 and 6.2
                        // differ by about 0.18, not 6.1.
                        double fOffectAngle = Math.Abs(fCurDirection - fPathDirection);
                        if (fOffectAngle > PI)
                            fOffectAngle = 2 * PI - fOffectAngle;
                        // 与主角原朝向方向比较，如果误差过大则路径必将回溯
                        if (fOffectAngle <= PI / 2)
                            break;
                        // If the saved point equals the point before the last one, the last point
                        // was only just appended and is dropped along with its heading. Otherwise
                        // the last extension is undone by restoring the saved position.
                        if (CGeometry2D.Zero(rPosTmp.m_fX - roVecPathRes[roVecPathRes.Count() - 2].m_fX) &&
                        CGeometry2D.Zero(rPosTmp.m_fY - roVecPathRes[roVecPathRes.Count() - 2].m_fY) &&
                        CGeometry2D.Zero(rPosTmp.m_fZ - roVecPathRes[roVecPathRes.Count() - 2].m_fZ))
                        {
                            roVecPathRes.RemoveAt(roVecPathRes.Count() - 1);
                            this.oVecAngle.RemoveAt(this.oVecAngle.Count() - 1);
                            break;
                        }
                        roVecPathRes[roVecPathRes.Count() - 1] = rPosTmp;
                        break;
                    }
                    else
                    {
                        // A new heading adds a point and its heading only when the step really
                        // moved the position, so zero-length steps leave the path unchanged.
                        if (!CGeometry2D.Zero(fPosX0 - dNextPosX) || !CGeometry2D.Zero(fPosY0 - dNextPosY))
                        {
                            rPosTmp = roVecPathRes[roVecPathRes.Count() - 1];
                            roVecPathRes.Add(MakeFloatVector((float)dNextPosX, 0, (float)dNextPosY));
                            this.oVecAngle.Add(dNextAngle);
                        }
                    }
                }

                // Once the heading differs from the current segment, the walk has left its first
                // straight run and the extended budget in the loop condition no longer applies.
                if (dNextAngle != dMoveAngle)
                    bFirst = false;

                // The step's end becomes the next start, and the block indices shift so that
                // rstLastIndex can detect a return to the previous block.
                fPosX0 = dNextPosX;
                fPosY0 = dNextPosY;
                dMoveAngle = dNextAngle;
                if (this.oVecAngle.Count() > 1 && dMoveAngle == dAngle)
                    bWallTrace = true;
                rstLastIndex = rstCurIndex;
                rstCurIndex = rstNextIndex;
                ++dwMoveCount;
                ++dwMoveLineCount;
            }
            // 没有移动出去，实际上路径中只有一个位置（起点）
            if (roVecPathRes.Count() < 2)
            {
                // Only the start point is in the path, so no step was made.
                return false;
            }
            // 计算完路径后如果发生了回溯，则去除回溯的路径
            for (var i = this.oVecAngle.Count() - 1; i >= 1; --i)
            {
                // Finds the last segment after the first one whose heading equals the requested
                // angle, and cuts both lists back there. With headings [A, B, A, C] for A = dAngle
                // and five points, i is 2, so points 3 and 4 and heading C are removed. Exact
                // equality works because MoveOneRectByDirection returns dAngle itself when it
                // moves straight.
                if (this.oVecAngle[i] == dAngle)
                {
                    roVecPathRes.RemoveRange(i + 1, roVecPathRes.Count() - i - 1);
                    this.oVecAngle.RemoveRange(i + 1, this.oVecAngle.Count() - i - 1);
                    break;
                }
            }

            // 沿直线走的优化
            this.oVecLineAngleIndex.Clear();
            int iIndex = 0;
            for (iIndex = 0; iIndex < this.oVecAngle.Count(); ++iIndex)
            {
                // Collects the indices of segments on the requested heading. The first segment
                // counts only if its squared length in the X-Z plane is at most
                // FIRST_DIRECTION_DISTANCE squared, so a first leg of 1.2 units is left out.
                if (dAngle == this.oVecAngle[iIndex])
                {
                    if (iIndex == 0)
                    {
                        FloatVector3 oPrePos = roVecPathRes[0];
                        FloatVector3 oNowPos = roVecPathRes[1];
                        double fDistance = (oPrePos.m_fX - oNowPos.m_fX) * (oPrePos.m_fX - oNowPos.m_fX) +
                            (oPrePos.m_fZ - oNowPos.m_fZ) * (oPrePos.m_fZ - oNowPos.m_fZ);
                        if (fDistance <= FIRST_DIRECTION_DISTANCE * FIRST_DIRECTION_DISTANCE)
                        {
                            this.oVecLineAngleIndex.Add(iIndex);
                        }

                    }
                    else
                    {
                        this.oVecLineAngleIndex.Add(iIndex);
                    }

                }
            }
            List<FloatVector3> oTmpPathRes = CBlockResMgr.Instance.NewFloatVector3List();
            // With no segment on the requested heading the path is kept as it is, and only the
            // final check below runs.
            if (this.oVecLineAngleIndex.Count() > 0)
            {
                int iVecIndex = 0;
                int iAfterIndex = 0;
                bool bMoveLine = false;
                // Rebuilds the path in oTmpPathRes. Points up to each qualifying segment are
                // copied unchanged, and from there the code tries to jump straight to a later
                // qualifying point.
                while (iVecIndex < roVecPathRes.Count())
                {
                    if (iAfterIndex < this.oVecLineAngleIndex.Count())
                    {
                        if (!bMoveLine)
                        {
                            // Copies every point up to and including the one at the next
                            // qualifying index.
                            while (iVecIndex <= this.oVecLineAngleIndex[iAfterIndex])
                            {
                                oTmpPathRes.Add(roVecPathRes[iVecIndex]);
                                ++iVecIndex;
                            }
                            ++iAfterIndex;
                        }
                        if (iAfterIndex < this.oVecLineAngleIndex.Count())
                        {
                            int iMove = 0;
                            // Tries the farthest candidate first, up to
                            // MOVE_LINE_DIRECTION_OPTIMIZE_NUM entries ahead in
                            // oVecLineAngleIndex, down to the very next one.
                            for (iMove = MOVE_LINE_DIRECTION_OPTIMIZE_NUM;
                                iMove >= 0;
                                --iMove)
                            {
                                if (iAfterIndex + iMove < this.oVecLineAngleIndex.Count())
                                {
                                    FloatVector3 roPosTo = (FloatVector3)roVecPathRes[this.oVecLineAngleIndex[iAfterIndex + iMove]].Clone();
                                    // A jump is taken only if a straight move from the last kept
                                    // point reaches the candidate unchanged, and the candidate's
                                    // index equals the last index of roVecPathRes.
                                    if (CheckLineMove(oTmpPathRes[oTmpPathRes.Count() - 1], roPosTo, poDynamicBlockInfo, ref bDynamicBlock) &&
                                        this.oVecLineAngleIndex[iAfterIndex + iMove] == roVecPathRes.Count() - 1)
                                    {
                                        // The jump drops every point between the last kept point
                                        // and the candidate.
                                        iVecIndex = this.oVecLineAngleIndex[iAfterIndex + iMove];

                                        oTmpPathRes.Add(roVecPathRes[iVecIndex]);
                                        ++iVecIndex;
                                        break;
                                    }
                                }
                            }
                            // When no candidate passes, the loop leaves iMove at -1, so bMoveLine
                            // is false and iAfterIndex does not move. A candidate accepted at
                            // offset 2 moves it on by 3.
                            bMoveLine = (iMove > 0);
                            iAfterIndex = iAfterIndex + iMove + 1;
                        }
                    }
                    else
                    {
                        // Once all qualifying indices are used up, the remaining points are copied
                        // one by one.
                        oTmpPathRes.Add(roVecPathRes[iVecIndex++]);
                    }
                }

                // The rebuilt points end up in roVecPathRes by way of roTmp2, and oTmpPathRes is
                // left holding the old path.
                List<FloatVector3> roTmp2 = CBlockResMgr.Instance.NewFloatVector3List();
                iIndex = 0;
                for (; iIndex < oTmpPathRes.Count(); ++iIndex)
                {
                    roTmp2.Add(oTmpPathRes[iIndex]);
                }
                oTmpPathRes.Clear();
                iIndex = 0;
                for (; iIndex < roVecPathRes.Count(); ++iIndex)
                {
                    oTmpPathRes.Add(roVecPathRes[iIndex]);
                }
                roVecPathRes.Clear();
                iIndex = 0;
                for (; iIndex < roTmp2.Count(); ++iIndex)
                {
                    roVecPathRes.Add(roTmp2[iIndex]);
                }
            }

            // Final pass: each point from the second on must lie in a crossable block with no
            // dynamic blocker, and be reachable in a straight line from the point before it. The
            // path is cut at the first point that fails.
            for (iIndex = 1; iIndex < roVecPathRes.Count(); ++iIndex)
            {
                FloatVector3 roPosTo = (FloatVector3)roVecPathRes[iIndex].Clone();
                CIndex roTo = CBlockResMgr.Instance.NewCIndex(0, 0);
                roTo = m_pNavi.GetIndex(roPosTo.m_fX, roPosTo.m_fZ);
                bDynamicBlock = false;
                IsBlockByDynamicBlock(roTo, poDynamicBlockInfo, ref bDynamicBlock);
                bool bCross = GetCrossable(roTo);
                if (!bCross || bDynamicBlock)
                {
                    break;
                }

                bool bWallTraceOnly = false;
                // CheckLineMove sets bWallTraceOnly to false before it reports, and the extra test
                // applies only to points before the last one.
                if (!CheckLineMove(roVecPathRes[iIndex - 1], roPosTo,
                    poDynamicBlockInfo, ref bWallTraceOnly)
                    || (iIndex < roVecPathRes.Count() - 1 && bWallTraceOnly != false))
                {
                    break;
                }
            }

            // iIndex equals the count only when every point passed; otherwise everything from the
            // failing point on is removed.
            if (iIndex != roVecPathRes.Count())
                roVecPathRes.RemoveRange(iIndex, roVecPathRes.Count() - iIndex);

            // 所有的点都被移除后
            if (roVecPathRes.Count() == 1)
            {
                // Only the start passed the check, so the walk is reported as failed even though a
                // list is returned.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 逐点验证路径的可用性
        /// </summary>
        /// <param name="roPosFrom"></param>
        /// <param name="roPosTo"></param>
        /// <param name="poDynamicBlockInfo"></param>
        /// <param name="rbOnDynamicBlock"></param>
        /// <returns></returns>
        public bool CheckLineMove(FloatVector3 roPosFrom, FloatVector3 roPosTo,
            CDynamicBlockProxy poDynamicBlockInfo, ref bool bOnDynamicBlock)
        {
            bOnDynamicBlock = false;
            FloatVector3 roPos = roPosFrom;
            FloatVector3 oPosTo = roPosTo;
            // Works on a clone because CheckMovePoint may pull the target back to the farthest
            // reachable point. The move succeeds only if CheckMovePoint returns true and the clone
            // still equals the target within CGeometry2D.Zero.
            FloatVector3 roPosNow = (FloatVector3)oPosTo.Clone();
            // Positions are read as (m_fX, m_fZ), the plane coordinates every path point uses.
            if (CheckMovePoint(roPos.m_fX, roPos.m_fZ, ref roPosNow.m_fX,
                ref roPosNow.m_fZ, poDynamicBlockInfo, 0) && EqualFloatVector3(oPosTo, roPosNow))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 给出要移动到的地方，判定是否可以到达
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="rfPoint"></param>
        /// <returns>如果到达不了，也会计算到能到的格子（根据动态阻挡地图进行）</returns>
        public bool CheckMovePoint(double dPosXFrom, double dPosYFrom,
            ref float rfPosXTo, ref float rfPosYTo,
            CDynamicBlockProxy poDynamicBlockInfo, int nFlag)
        {
            // The start is wrapped so the position overload can both check its range and return
            // its block index.
            FloatVector3 roPosFrom = MakeFloatVector((float)dPosXFrom, 0, (float)dPosYFrom);
            bool bDynamicBlock = false;

            CIndex stPosFrom = CBlockResMgr.Instance.NewCIndex(0, 0);
            // A start outside the range reports failure and sets the target to the start, so the
            // caller sees no movement.
            if (!IsBlockByDynamicBlock(roPosFrom, ref stPosFrom, poDynamicBlockInfo, ref bDynamicBlock))
            {
                rfPosXTo = roPosFrom.m_fX;
                rfPosYTo = roPosFrom.m_fZ;
                return false;
            }

            List<CIndex> roRects = CBlockResMgr.Instance.NewCIndexList();
            // Asks the navigator for the blocks crossed on the way to the target with a very large
            // cap, and keeps its boolean result as bTargetInRange.
            bool bTargetInRange = m_pNavi.GetCrossRect(CBlockResMgr.Instance.NewCPoint(dPosXFrom, dPosYFrom),
                CBlockResMgr.Instance.NewCPoint(rfPosXTo, rfPosYTo), ref roRects, 99999);
            // An empty list also leaves the unit at its start.
            if (roRects.Count() == 0)
            {
                rfPosXTo = roPosFrom.m_fX;
                rfPosYTo = roPosFrom.m_fZ;
                return false;
            }
            // The whole crossed list is checked, from index 0 up to its count.
            bool bRes = _CheckMovePoint(stPosFrom, dPosXFrom, dPosYFrom, ref rfPosXTo, ref rfPosYTo, poDynamicBlockInfo, roRects, 0,
                (uint)roRects.Count(), bTargetInRange, nFlag);
            return bRes;
        }
        /// <summary>
        /// Walks the crossed blocks in order. It returns true only if each block can be entered
        /// from the one before and bTargetInRange holds, leaving the target as it was. Otherwise it
        /// tries to pull the target back to where the ray leaves the last reachable block, and
        /// returns false.
        /// </summary>
        bool _CheckMovePoint(CIndex rstBlockIndexFrom, double dPosXFrom, double dPosYFrom,
            ref float rfPosXTo, ref float rfPosYTo, CDynamicBlockProxy poDynamicBlockInfo,
            List<CIndex> roRects, uint dwBegin, uint dwEnd, bool bTargetInRange, int nFlag)
        {
            CIndex stLast = rstBlockIndexFrom;
            int begin = (int)dwBegin;
            int end = (int)dwEnd;
            int Move = 0;
            int i = begin;
            bool b;

            CIndex stTmp = m_pNavi.GetIndex(rfPosXTo, rfPosYTo);
            // With a single block in the range there is nothing to step through, so i stays at
            // begin.
            if (dwEnd - dwBegin != 1)
            {
                Move = begin + 1;
                for (; Move != end; Move++)
                {
                    b = false;
                    // i tracks the last block reached. A blocked step clears bTargetInRange, so
                    // the trimming below always runs.
                    if (CheckMoveOneRect(stLast, roRects[Move], poDynamicBlockInfo, ref b))
                    {
                        stLast = roRects[Move];
                        i = Move;
                    }
                    else
                    {
                        bTargetInRange = false;
                        break;
                    }
                }
            }

            if (bTargetInRange)
            {
                return true;
            }
            // Trimming goes from the last reachable block back toward the start, never testing the
            // start block itself. The first block whose exit point really lies inside it gives the
            // new target.
            while (i != begin)
            {
                double d1 = rfPosXTo;
                double d2 = rfPosYTo;
                // LineIntersectRect resets its outputs to the start on failure, so it works on
                // copies, and a failed block leaves the caller's target unchanged.
                bool bRes = LineIntersectRect(roRects[i], dPosXFrom, dPosYFrom, ref d1, ref d2);
                if (bRes)
                {
                    CIndex tmp = m_pNavi.GetIndex(d1, d2);
                    if (InRectRange(tmp) && tmp.Equals(roRects[i]))
                    {
                        rfPosXTo = (float)d1;
                        rfPosYTo = (float)d2;
                        CIndex tmp1 = m_pNavi.GetIndex(rfPosXTo, rfPosYTo);
                        // The target was moved, so the answer is false even though a reachable
                        // point was found.
                        return false;
                    }
                }
                --i;
            }
            // No block gave a usable exit point, so the target is returned as it was passed in.
            return false;
        }
        /// <summary>
        /// 根据指定的角度方向预测下一个网格及由预测的网格而带来的移位和方向改变
        /// </summary>
        /// <param name="rstCurIndex"></param>
        /// <param name="rstNextIndex"></param>
        /// <param name="dPosXFrom"></param>
        /// <param name="dPosYFrom"></param>
        /// <param name="dAngle"></param>
        /// <param name="rfPosXTo"></param>
        /// <param name="rfPosYTo"></param>
        /// <param name="rdAngleTo"></param>
        /// <param name="poDynamicBlockInfo"></param>
        /// <param name="rbOnDynamicBlock"></param>
        /// <returns></returns>
        public bool MoveOneRectByDirection(CIndex roCurBlockIndex, ref CIndex roNextBlockIndex,
        double dPosXFrom, double dPosYFrom, double dAngle,
        ref double rfPosXTo, ref double rfPosYTo, ref double rdAngleTo,
        CDynamicBlockProxy poDynamicBlockInfo, ref bool rbOnDynamicBlock)
        {
            // 判断角色当前所在的矩形格子是否正确
            CIndex stCurRectIndex = m_pNavi.GetIndex(dPosXFrom, dPosYFrom);
            // The position must map to roCurBlockIndex or the step is refused. MoveByDirection
            // keeps the two in step.
            if (!InRectRange(stCurRectIndex))
            {
                return false;
            }
            if (!stCurRectIndex.Equals(roCurBlockIndex))
            {
                return false;
            }

            bool bIntersect = false;

            // With MIDU 4 the probe reaches 4 * 8 = 32 units along dAngle, far enough to leave the
            // current block. The intersection below clips it back.
            double count = 4 * (CBlockInfo.MIDU + CBlockInfo.MIDU);
            rfPosXTo = dPosXFrom + Math.Cos(dAngle) * count;
            rfPosYTo = dPosYFrom + Math.Sin(dAngle) * count;

            double dTmpPosX = rfPosXTo;
            double dTmpPosY = rfPosYTo;
            // Finds where the ray leaves the current block; a probe end that already lies inside
            // the block is returned unchanged.
            bIntersect = LineIntersectRect(roCurBlockIndex, dPosXFrom, dPosYFrom, ref dTmpPosX, ref dTmpPosY);
            if (!bIntersect)
                return false;

            float r = (float)CGeometry2D.Distance(dPosXFrom, dPosYFrom, dTmpPosX, dTmpPosY);
            CIndex stTmp;
            // When the exit point is more than GET_CROSS_RECT_PRECISION away and still maps to the
            // current block, the unit moves on inside its block without changing heading or block.
            if (r > GET_CROSS_RECT_PRECISION)
            {
                stTmp = m_pNavi.GetIndex(dTmpPosX, dTmpPosY);
                if (InRectRange(stTmp) && stTmp.Equals(roCurBlockIndex))
                {
                    rfPosXTo = dTmpPosX;
                    rfPosYTo = dTmpPosY;
                    rdAngleTo = dAngle;
                    roNextBlockIndex = roCurBlockIndex;
                    return true;
                }
            }

            // Otherwise the navigator lists up to three blocks along the ray. The first block
            // after the current one that can be entered and gives an exit point farther than the
            // precision becomes the next block.
            List<CIndex> roVecRectIndex = CBlockResMgr.Instance.NewCIndexList();
            m_pNavi.GetCrossRect(CBlockResMgr.Instance.NewCPoint(dPosXFrom, dPosYFrom),
                CBlockResMgr.Instance.NewCPoint(rfPosXTo, rfPosYTo), ref roVecRectIndex, 3);
            for (int i = 1; i < 3 && i < roVecRectIndex.Count(); ++i)
            {
                // Stops at the first block that cannot be entered, leaving the wall-tracing search
                // below to find a way around.
                if (!CheckMoveOneRect(roVecRectIndex[i - 1], roVecRectIndex[i], poDynamicBlockInfo, ref rbOnDynamicBlock))
                    break;
                double d1 = rfPosXTo;
                double d2 = rfPosYTo;
                bIntersect = LineIntersectRect(roVecRectIndex[i], dPosXFrom, dPosYFrom, ref d1, ref d2);
                if (!bIntersect)
                    return false;

                CIndex tmp = m_pNavi.GetIndex(d1, d2);
                // The straight step only needs the exit point to be inside the map, not inside the
                // probed block.
                if (InRectRange(tmp))
                {
                    r = (float)CGeometry2D.Distance(dPosXFrom, dPosYFrom, d1, d2);
                    if (r > GET_CROSS_RECT_PRECISION)
                    {

                        rfPosXTo = d1;
                        rfPosYTo = d2;
                        rdAngleTo = dAngle;
                        roNextBlockIndex = roVecRectIndex[i];
                        return true;
                    }
                }
            }





            // rOldBlockIndex holds the neighbour block of the candidate being tested, and bMove
            // records whether any turned heading was accepted.
            CIndex rOldBlockIndex = roCurBlockIndex;
            double dTmpAngle = 0;
            bool bMove = false;

            {
                // Tries the aWallTraceDirection offsets from index 1, alternating ±45°, ±90° and
                // ±135° around dAngle. Index 0, the straight heading, was handled above.
                for (int i = 1; i < 7; ++i)
                {
                    dTmpAngle = dAngle + aWallTraceDirection[i];

                    double dTmpPosX1 = 0;
                    double dTmpPosY1 = 0;
                    double dLength = 0;
                    bool bMoveNow = false;
                    //根据角色坐标计算出对应的格子坐标，做比较
                    dLength = 2 * (CBlockInfo.MIDU + CBlockInfo.MIDU);
                    // The short probe of 2 * (MIDU + MIDU), 16 units with MIDU 4, only needs to
                    // reach the next block.
                    dTmpPosX1 = dPosXFrom + Math.Cos(dTmpAngle) * dLength;
                    dTmpPosY1 = dPosYFrom + Math.Sin(dTmpAngle) * dLength;

                    List<CIndex> oAllCroosRect = CBlockResMgr.Instance.NewCIndexList();
                    m_pNavi.GetCrossRect(CBlockResMgr.Instance.NewCPoint(dPosXFrom, dPosYFrom),
                        CBlockResMgr.Instance.NewCPoint(dTmpPosX1, dTmpPosY1), ref oAllCroosRect, 2);
                    // A candidate counts only if the crossed list starts at the current block and
                    // has a second block, and that block must be enterable.
                    if (oAllCroosRect[0].Equals(roCurBlockIndex))
                    {
                        if (1 < oAllCroosRect.Count())
                        {
                            rOldBlockIndex = oAllCroosRect[1];
                            bMoveNow = true;
                        }

                        if (bMoveNow && (CheckMoveOneRect(roCurBlockIndex, rOldBlockIndex,
                            poDynamicBlockInfo, ref rbOnDynamicBlock)))
                        {
                            if (0 == i)
                            {
                                dTmpAngle = dAngle;
                            }
                            else
                            {
                                // If the entered block is the up, left, right or down neighbour,
                                // the heading snaps to the matching axis angle in aAngleDir, so
                                // the unit slides along the wall. A diagonal neighbour keeps the
                                // offset heading.
                                for (int j = 0; j < 4; ++j)
                                {
                                    CIndex tempIdx = CBlockResMgr.Instance.NewCIndex(0, 0);
                                    tempIdx.x = (ushort)(roCurBlockIndex.x + CBlockInfo.aBlockDir[j, 0]);
                                    tempIdx.y = (ushort)(roCurBlockIndex.y + CBlockInfo.aBlockDir[j, 1]);
                                    if (tempIdx.Equals(rOldBlockIndex))
                                    {
                                        dTmpAngle = aAngleDir[j];
                                        break;
                                    }
                                }
                            }
                            // 与主角原朝向方向比较，如果误差过大则路径必将回溯
                            if (bMove)
                            {
                                // A later candidate replaces an accepted one only if its heading
                                // is strictly closer to dAngle. Both differences are normalised
                                // and folded into [0, π] as in MoveByDirection.
                                double fCurDirection = dAngle;
                                double fPathDirection = rdAngleTo;
                                double fNowDirection = dTmpAngle;
                                while (fNowDirection < 0)
                                    fNowDirection += 2 * PI;
                                while (fNowDirection >= 2 * PI)
                                    fNowDirection -= 2 * PI;
                                while (fCurDirection < 0)
                                    fCurDirection += 2 * PI;
                                while (fCurDirection >= 2 * PI)
                                    fCurDirection -= 2 * PI;
                                while (fPathDirection < 0)
                                    fPathDirection += 2 * PI;
                                while (fPathDirection >= 2 * PI)
                                    fPathDirection -= 2 * PI;
                                double fNowOffectAngle = Math.Abs(fCurDirection - fPathDirection);
                                if (fNowOffectAngle > PI)
                                    fNowOffectAngle = 2 * PI - fNowOffectAngle;
                                double fOffectAngle = Math.Abs(fCurDirection - fNowDirection);
                                if (fOffectAngle > PI)
                                    fOffectAngle = 2 * PI - fOffectAngle;
                                if (fOffectAngle >= fNowOffectAngle)
                                    continue;
                            }

                            // The long probe of 100 * (MIDU + MIDU), 800 units with MIDU 4, is
                            // clipped to the exit point of the neighbour block.
                            dLength = 100 * (CBlockInfo.MIDU + CBlockInfo.MIDU);
                            dTmpPosX = dPosXFrom + Math.Cos(dTmpAngle) * dLength;
                            dTmpPosY = dPosYFrom + Math.Sin(dTmpAngle) * dLength;
                            bIntersect = LineIntersectRect(rOldBlockIndex, dPosXFrom, dPosYFrom, ref dTmpPosX, ref dTmpPosY);

                            CIndex tempIndex = m_pNavi.GetIndex(dTmpPosX, dTmpPosY);
                            //此处判断假如当前角色已经在该矩形方格中了，则不再继续向前预测
                            if (InRectRange(tempIndex) && tempIndex.Equals(rOldBlockIndex))
                            {
                                // Reached only when the clipped point maps to the neighbour block;
                                // if the intersection failed there, the step is refused outright.
                                if (!bIntersect)
                                    return false;
                                rfPosXTo = dTmpPosX;
                                rfPosYTo = dTmpPosY;
                                roNextBlockIndex = rOldBlockIndex;
                                rdAngleTo = dTmpAngle;
                                // The search goes on, so a later offset can still replace this
                                // heading under the closeness test above.
                                bMove = true;
                            }
                        }
                    }
                }
            }
            // False when no offset led into an enterable neighbour block.
            return bMove;
        }
        /// <summary>
        /// 检测密集矩形块间可否直接联通,密集矩形块判断，边界
        ///主要流程： GetCrossRect，判断目标点的格子，调用CheckMoveOneRect判断是否跨格子
        ///LineIntersectRect判断格子是否联通
        /// </summary>
        /// <param name="roRectIndexFrom"></param>
        /// <param name="roRectIndexTo"></param>
        /// <param name="poDynamicBlockInfo"></param>
        /// <param name="rbOnDynamicBlock"></param>
        /// <returns></returns>
        public bool CheckMoveOneRect(CIndex roRectIndexFrom, CIndex roRectIndexTo,
            CDynamicBlockProxy poDynamicBlockInfo, ref bool rbOnDynamicBlock)
        {
            // Passability depends on roRectIndexTo: the block's count must be below MIDU*MIDU, and
            // the proxy must not report a dynamic blocker there. The flag carries the proxy's
            // answer either way.
            rbOnDynamicBlock = false;
            if (!IsBlockByDynamicBlock(roRectIndexTo, poDynamicBlockInfo, ref rbOnDynamicBlock))
            {
                return false;
            }
            bool bCross = GetCrossable(roRectIndexTo);
            if (bCross)
            {
                return !rbOnDynamicBlock;
            }
            return false;
        }
        /// <summary>
        /// 两点之间穿过的矩阵
        /// </summary>
        /// <param name="dPosXFrom"></param>
        /// <param name="dPosYFrom"></param>
        /// <param name="dPosXTo"></param>
        /// <param name="dPosYTo"></param>
        /// <param name="roRectIndices"></param>
        /// <param name="dwMaxRectCount"></param>
        /// <returns></returns>
        public bool GetCrossRect(double dPosXFrom, double dPosYFrom,
            double dPosXTo, double dPosYTo, ref List<CIndex> roRectIndices,
                uint dwMaxRectCount)
        {
            // Positions are scaled to integers by cd, which is (ulong)(1 / 0.03) = 33, so 1.5
            // world units become 49.
            ulong cd = (ulong)(1 / GET_CROSS_RECT_PRECISION);
            roRectIndices.Clear();

            //起始点
            CIndex from = m_pNavi.GetIndex(dPosXFrom, dPosYFrom);
            // A start outside the map returns false with an empty list.
            if (!InRectRange(from))
                return false;
            //终止点
            CIndex to = m_pNavi.GetIndex(dPosXTo, dPosYTo);
            bool bTargetInRange = InRectRange(to);
            // A start and end in the same block give a one-element list.
            if (bTargetInRange && to.Equals(from))
            {
                roRectIndices.Add(from);
                return true;
            }

            // Map extent in scaled units; both dimensions divide by the full CoordXiShu, so a
            // fractional factor is kept.
            long totalWidth = (long)(GetRectNumX() * (long)cd / (double)CoordXiShu);
            long totalHeight = (long)(GetRectNumY() * (long)cd / (double)CoordXiShu);
            // The scaled start is clamped into [0, totalWidth - 1] and [0, totalHeight - 1]. With
            // 3 block columns and factor 2.5, totalWidth is (long)(3 * 33 / 2.5) = 39.
            long sx1 = (long)(cd * dPosXFrom);
            long sy1 = (long)(cd * dPosYFrom);
            if (sx1 < 0)
                sx1 = 0;
            if (sx1 >= totalWidth)
                sx1 = totalWidth - 1;
            if (sy1 < 0)
                sy1 = 0;
            if (sy1 >= totalHeight)
                sy1 = totalHeight - 1;
            // 对转换后的点确保在大地图中
            long sx2 = (long)(cd * dPosXTo);
            long sy2 = (long)(cd * dPosYTo);
            // The end is clamped only when the target block is inside the map. A target outside
            // the map keeps its raw scaled position, and the walk heads toward it until it leaves
            // the grid.
            if (bTargetInRange)
            {
                if (sx2 < 0)
                    sx2 = 0;
                if (sx2 >= totalWidth)
                    sx2 = totalWidth - 1;
                if (sy2 < 0)
                    sy2 = 0;
                if (sy2 >= totalHeight)
                    sy2 = totalHeight - 1;
            }

            long cdGridSize = (long)cd;
            // mygrid is (long)(33 * 0.03), which truncates to 0 with the current constant.
            long mygrid = (long)(cd * GET_CROSS_RECT_PRECISION);
            // minx and miny are the start block's indices times cdGridSize, the corner from which
            // the line-function values below are measured.
            long minx = from.x * cdGridSize;
            long miny = from.y * cdGridSize;

            int absDy = (int)Math.Abs((int)sy2 - sy1);
            int absDx = (int)Math.Abs((int)sx2 - sx1);
            int Move = (int)(2 * (absDx > absDy ? absDx / cdGridSize + 2 : absDy / cdGridSize + 2));
            // 注意：此限制作用远小于外部接口的限制，因为 外部的顶点限制导致这里的顶点数也不超过外部的顶点数
            if ((uint)Move > dwMaxRectCount)
                Move = (int)dwMaxRectCount;

            // 第一个点总是自身
            roRectIndices.Add((CIndex)from.DeepCopy());
            // The start block is always the first entry, and a cap of 0 or 1 returns right after
            // adding it.
            if (dwMaxRectCount <= 1)
                return bTargetInRange;

            // dw * x + dh * y + dc is zero at both scaled end points and so along the whole
            // segment. Its sign tells which side of the line a block corner lies on.
            long dw = sy1 - sy2;
            long dh = sx2 - sx1;
            long dc = sx1 * sy2 - sx2 * sy1;
            // k is the scaled slope. A vertical segment takes double.MaxValue or double.MinValue,
            // which sends it to the row-stepping branch.
            double k = 0.0;
            if (sx2 == sx1)
            {
                if (sy2 > sy1)
                    k = double.MaxValue;
                else
                    k = double.MinValue;
            }
            else
            {
                k = (double)(sy2 - sy1) / (double)(sx2 - sx1);
            }

            // Slopes from -1 to 1 are walked column by column; steeper ones are walked row by row
            // in the mirrored branch below.
            if (-1 <= k && 1 >= k)
            {
                int[] idy = new int[2];
                uint cycle = 0;
                // d1 is the slope's sign and d2 the column direction, so dty = d1 * d2 is the row
                // direction: a positive slope walked leftward moves to lower rows.
                int d1 = 1;
                if (k < 0)
                    d1 = -1;
                int d2 = 1;
                if (sx1 > sx2)
                    d2 = -1;

                // cx is the line function at a start corner one column behind the start block,
                // picked by slope and direction. tx also starts one column behind, so the first
                // pass handles from.x.
                long cx = 0;
                if (1 == d1)
                {
                    if (1 == d2)
                        cx = dw * (minx - cdGridSize + mygrid) + dh * (miny) + dc;
                    else
                        cx = dw * (minx + 2 * cdGridSize - mygrid) +
                            dh * (miny + cdGridSize) + dc;
                }
                else
                {
                    if (1 == d2)
                        cx = dw * (minx - cdGridSize + mygrid) + dh *
                            (miny + cdGridSize) + dc;
                    else
                        cx = dw * (minx + 2 * cdGridSize - mygrid) +
                            dh * (miny) + dc;
                }
                long tmpCx = cx;
                // sx, dx and ddx are the changes in the line function for the corner moves made
                // per column, so each step is an integer addition instead of a fresh line
                // evaluation.
                long sx = d2 * dw * cdGridSize;
                long dx = d2 * (dw + d1 * dh) * cdGridSize;
                long ddx = d2 * (2 * dw * (cdGridSize - mygrid) + d1 * dh * cdGridSize);
                int tx = from.x - d2;
                int ty = from.y;
                int dty = d1 * d2;

                // Each pass moves one column and emits at most two blocks: the current row, the
                // next row in direction dty, or both.
                while (true)
                {
                    cycle = 0;
                    tx += d2;
                    // The walk ends on leaving the block grid or, for a target inside the map, on
                    // passing the target's column.
                    if (false == IsLegealY(ty) ||
                        false == IsLegealX(tx) ||
                        (bTargetInRange && d2 * tx > d2 * to.x))
                        break;

                    long tmp = tmpCx + dx;
                    // When the forward corner is already on the other side of the line, the line
                    // has entered the next row and only that row is emitted. A horizontal line (k
                    // = 0) stays on its row.
                    if (d1 * tmp <= 0)
                    {
                        if (0 != k)
                        {
                            ty += dty;
                            idy[cycle] = ty;
                            ++cycle;
                            tmpCx = tmp;
                        }
                        else
                        {
                            idy[cycle] = ty;
                            ++cycle;
                            tmpCx += sx;
                        }
                    }
                    else if (d1 * tmp > 0)
                    {
                        // Otherwise the current row is emitted, and a second corner test decides
                        // whether the line also enters the next row within this column, in which
                        // case both rows are emitted.
                        idy[cycle] = ty;
                        ++cycle;
                        long tmpCxx = tmpCx + ddx;
                        if (d1 * tmpCxx < 0)
                        {
                            ty += dty;
                            idy[cycle] = ty;
                            ++cycle;
                            tmpCx = tmp;
                        }
                        else
                        {
                            tmpCx += sx;
                        }
                    }
                    uint Count = cycle;
                    // Count is trimmed to the room left under dwMaxRectCount, and the walk stops
                    // once nothing more fits.
                    if ((long)Count > dwMaxRectCount - roRectIndices.Count())
                        Count = dwMaxRectCount - (uint)roRectIndices.Count();
                    if (Count == 0)
                        break;

                    CIndex tmpIdx = CBlockResMgr.Instance.NewCIndex(0, 0);
                    tmpIdx.x = (ushort)tx;
                    uint i;
                    uint a = 0;
                    for (i = 0; i < cycle && a < Count; ++i)
                    {
                        tmpIdx.y = (ushort)idy[i];
                        if (false == IsLegealY(tmpIdx.y))
                            break;
                        // While only the start is in the list, a repeat of the start block is
                        // skipped.
                        if (roRectIndices.Count() == 1)
                        {
                            if (!from.Equals(tmpIdx))
                            {
                                roRectIndices.Add((CIndex)tmpIdx.DeepCopy());
                                ++a;
                            }
                        }
                        else
                        {
                            // In the target's column, only rows up to the target's row in the
                            // walking direction are added, and the column ends after it.
                            if (bTargetInRange)
                            {
                                if (tx != to.x)
                                {
                                    roRectIndices.Add((CIndex)tmpIdx.DeepCopy());
                                    ++a;
                                }
                                else if (dty * tmpIdx.y <= dty * to.y)
                                {
                                    roRectIndices.Add((CIndex)tmpIdx.DeepCopy());
                                    ++a;
                                    break;
                                }
                                else
                                    break;
                            }
                            else
                            {
                                roRectIndices.Add((CIndex)tmpIdx.DeepCopy());
                                ++a;
                            }
                        }
                    }
                }
            }
            else
            {
                // Mirror of the branch above with x and y swapped: rows are walked one by one and
                // up to two columns are emitted per row.
                int[] idx = new int[2];
                uint Count = 0;
                int d1 = 1;
                if (k < 0)
                    d1 = -1;
                int d2 = 1;
                if (sy1 > sy2)
                    d2 = -1;

                long cy = 0;
                if (1 == d1)
                {
                    if (1 == d2)
                        cy = dh * (miny - cdGridSize + mygrid) + dw * (minx) + dc;
                    else
                        cy = dh * (miny + 2 * cdGridSize - mygrid) +
                            dw * (minx + cdGridSize) + dc;
                }
                else
                {
                    if (1 == d2)
                        cy = dh * (miny - cdGridSize + mygrid) +
                            dw * (minx + cdGridSize) + dc;
                    else
                        cy = dh * (miny + 2 * cdGridSize - mygrid) +
                            dw * (minx) + dc;
                }

                long tmpCy = cy;
                long sy = d2 * dh * cdGridSize;
                long dy = d2 * (dh + d1 * dw) * cdGridSize;
                long ddy = d2 * (2 * dh * (cdGridSize - mygrid) + d1 * dw * cdGridSize);
                int ty = from.y - d2;
                int tx = from.x;
                int dtx = d1 * d2;

                while (true)
                {
                    Count = 0;
                    ty += d2;
                    if (false == IsLegealY(ty) ||
                        false == IsLegealX(tx) ||
                        (bTargetInRange && d2 * ty > d2 * to.y))
                        break;

                    long tmp = tmpCy + dy;
                    if (d1 * tmp >= 0)
                    {
                        // A vertical segment stays on its column and adds sy per row.
                        if (double.MaxValue != k && double.MinValue != k)
                        {
                            tx += dtx;
                            idx[Count] = tx;
                            ++Count;
                            tmpCy = tmp;
                        }
                        else
                        {
                            idx[Count] = tx;
                            ++Count;
                            tmpCy += sy;
                        }
                    }
                    else if (d1 * tmp < 0)
                    {
                        idx[Count] = tx;
                        ++Count;
                        long tmpCyy = tmpCy + ddy;
                        if (d1 * tmpCyy > 0)
                        {
                            tx += dtx;
                            idx[Count] = tx;
                            ++Count;
                            tmpCy = tmp;
                        }
                        else
                        {
                            tmpCy += sy;
                        }
                    }
                    uint tmpCount = Count;
                    if ((long)Count > dwMaxRectCount - roRectIndices.Count())
                        tmpCount = dwMaxRectCount - (uint)roRectIndices.Count();
                    if (tmpCount == 0)
                        break;

                    CIndex tmpIdx = new CIndex();
                    tmpIdx.y = (ushort)ty;
                    uint i;
                    uint a = 0;
                    for (i = 0; i < Count && a < tmpCount; ++i)
                    {
                        tmpIdx.x = (ushort)idx[i];
                        if (false == IsLegealX(tmpIdx.x))
                            break;
                        if (roRectIndices.Count() == 1)
                        {
                            if (!from.Equals(tmpIdx))
                            {
                                roRectIndices.Add((CIndex)tmpIdx.DeepCopy());
                                ++a;
                            }
                        }
                        else
                        {
                            if (bTargetInRange)
                            {
                                if (ty != to.y)
                                {
                                    roRectIndices.Add((CIndex)tmpIdx.DeepCopy());
                                    ++a;
                                }
                                else if (dtx * tmpIdx.x <= dtx * to.x)
                                {
                                    roRectIndices.Add((CIndex)tmpIdx.DeepCopy());
                                    ++a;
                                    break;
                                }
                                else
                                    break;
                            }
                            else
                            {
                                roRectIndices.Add((CIndex)tmpIdx.DeepCopy());
                                ++a;
                            }
                        }
                    }
                }
            }
            // For a target inside the map, the list always ends with the target block, even when
            // the walk stopped early.
            if (bTargetInRange && !roRectIndices[roRectIndices.Count() - 1].Equals(to))
                roRectIndices.Add((CIndex)to.DeepCopy());
            // The result tells whether the target block lies inside the map, not whether the
            // segment is free.
            return bTargetInRange;
        }

        /// <summary>
        /// 直线求交点 this矩形，一点是原点，另一点是射线方向直线与矩形边界的交点
        /// </summary>
        /// <param name="curRectIndex"></param>
        /// <param name="dX1"></param>
        /// <param name="dY1"></param>
        /// <param name="dX2"></param>
        /// <param name="dY2"></param>
        /// <returns></returns>
        public bool LineIntersectRect(CIndex curRectIndex,
        double dX1, double dY1, ref double dX2, ref double dY2)
        {

            //当前格子
            CIndex aa = m_pNavi.GetIndex(dX2, dY2);
            // If the end point is already inside the block, it is the answer and the outputs stay
            // unchanged.
            if (InRectRange(aa) && aa.Equals(curRectIndex))
                return true;

            //求交目标的线
            CGeometry2D.CLine l = new CGeometry2D.CLine(dX1, dY1, dX2, dY2);

            CRectAngle rc = CBlockResMgr.Instance.NewCRectAngle(0, 0, 0, 0);
            GetRectAngleByIdx((uint)curRectIndex.x, (uint)curRectIndex.y, ref rc);

            // Edge 0 is the left side, 1 the top, 2 the right and 3 the bottom, written into the
            // shared oRectLine scratch lines.
            oRectLine[0].a.x = rc.m_fLeft; oRectLine[0].a.y = rc.m_fTop;
            oRectLine[0].b.x = rc.m_fLeft; oRectLine[0].b.y = rc.m_fBottom;
            oRectLine[1].a.x = rc.m_fLeft; oRectLine[1].a.y = rc.m_fTop;
            oRectLine[1].b.x = rc.m_fRight; oRectLine[1].b.y = rc.m_fTop;
            oRectLine[2].a.x = rc.m_fRight; oRectLine[2].a.y = rc.m_fBottom;
            oRectLine[2].b.x = rc.m_fRight; oRectLine[2].b.y = rc.m_fTop;
            oRectLine[3].a.x = rc.m_fRight; oRectLine[3].a.y = rc.m_fBottom;
            oRectLine[3].b.x = rc.m_fLeft; oRectLine[3].b.y = rc.m_fBottom;

            // Unit direction of the segment, used below to pull an exit on the far side back along
            // the ray.
            double dDist = CGeometry2D.Distance(dX1, dY1, dX2, dY2);
            //由顶点坐标构建线段
            //算出方向向量
            double dRate1 = (dX2 - dX1) / dDist;
            double dRate2 = (dY2 - dY1) / dDist;

            int i;
            double dMax = 0;
            // The outputs are reset to the start, so a false return, or crossings that are all
            // rejected below, leave them there.
            dX2 = dX1;
            dY2 = dY1;
            bool bInter = false;
            for (i = 0; i < 4; i++)
            {
                // Only non-parallel edges that the segment crosses are considered, and among their
                // crossing points the one farthest from the start wins.
                if (0 != CGeometry2D.SegCrossSeg(l.a, l.b, oRectLine[i].a, oRectLine[i].b) &&
                    !CGeometry2D.Parallel(l, oRectLine[i]))
                {
                    bInter = true;
                    //交点
                    CGeometry2D.CPoint p = CGeometry2D.CrossPoint(l, oRectLine[i]);
                    if (l.OnSeg(p) && oRectLine[i].OnSeg(p))
                    {
                        // Points on the map border are nudged inward by
                        // LINE_INTERSECT_RECTANGLE_EPS, as are points that fall just short of the
                        // block's left or top edge.
                        if (p.x < 0)
                            p.x += LINE_INTERSECT_RECTANGLE_EPS;
                        if (p.x > m_nRectNumX / CoordXiShu)
                            p.x -= LINE_INTERSECT_RECTANGLE_EPS;
                        if (p.y < 0)
                            p.y += LINE_INTERSECT_RECTANGLE_EPS;
                        if (p.y > m_nRectNumY / CoordXiShu)
                            p.y -= LINE_INTERSECT_RECTANGLE_EPS;
                        //保证交点在当前矩形里
                        if (p.x < rc.m_fLeft)
                            p.x += LINE_INTERSECT_RECTANGLE_EPS;
                        if (p.y < rc.m_fTop)
                            p.y += LINE_INTERSECT_RECTANGLE_EPS;
                        // A crossing that is still outside the block after nudging is ignored.
                        if (p.x < rc.m_fLeft || p.x > rc.m_fRight ||
                            p.y < rc.m_fTop || p.y > rc.m_fBottom)
                        {
                            continue;
                        }
                        //拐弯点
                        double dTmp = CGeometry2D.Distance(l.a, p);
                        // 左边与右边矩形需要特殊处理
                        if (i == 2 || i == 3)
                        {
                            // On the right and bottom edges the exit lies on the border shared
                            // with the next block, so it is pulled back GET_CROSS_RECT_PRECISION
                            // along the ray. A crossing within 0.033 of the start is skipped. From
                            // (1.3, 0.2) heading east out of a block spanning x 1.2 to 1.6, the
                            // crossing is 0.3 away and becomes (1.57, 0.2).
                            if (dTmp <= GET_CROSS_RECT_PRECISION * 1.1)
                                continue;

                            dTmp -= GET_CROSS_RECT_PRECISION;
                            p.x = dRate1 * dTmp + dX1;
                            p.y = dRate2 * dTmp + dY1;
                        }
                        if (dTmp > dMax)
                        {
                            dMax = dTmp;
                            dX2 = p.x;
                            dY2 = p.y;
                        }
                    }
                }
            }
            // No edge was crossed at all: the result is false and the outputs are at the start.
            if (!bInter)
                return false;

            // If the chosen point still maps into a neighbouring column or row, it is snapped onto
            // the matching edge of this block.
            CIndex stT = m_pNavi.GetIndex(dX2, dY2);
            if (stT.x < curRectIndex.x)
                dX2 = rc.m_fLeft;
            if (stT.x > curRectIndex.x)
                dX2 = rc.m_fRight;
            if (stT.y < curRectIndex.y)
                dY2 = rc.m_fTop;
            if (stT.y > curRectIndex.y)
                dY2 = rc.m_fBottom;
            return true;
        }

        /// <summary>
        /// Compares each component with CGeometry2D.Zero, so positions that differ only by rounding
        /// count as equal.
        /// </summary>
        public bool EqualFloatVector3(FloatVector3 a, FloatVector3 b)
        {
            return (CGeometry2D.Zero(a.m_fX - b.m_fX) &&
            CGeometry2D.Zero(a.m_fY - b.m_fY) &&
            CGeometry2D.Zero(a.m_fZ - b.m_fZ));
        }

        /// <summary>
        /// 坐标浮点数误差
        /// </summary>
        public static readonly double LINE_INTERSECT_RECTANGLE_EPS = CGeometry2D.eps;

        /// <summary>
        /// 格子精度
        /// </summary>
        public static readonly double GET_CROSS_RECT_PRECISION = 0.03;
        /// <summary>
        /// Squared-distance limit for letting the first path segment take part in the straight-line
        /// jump in MoveByDirection.
        /// </summary>
        public static readonly int FIRST_DIRECTION_DISTANCE = 1;        //第一段方向的优化
        /// <summary>
        /// How many qualifying segments ahead the jump search in MoveByDirection looks, farthest
        /// first.
        /// </summary>
        public static readonly int MOVE_LINE_DIRECTION_OPTIMIZE_NUM = 3;
        /// <summary>
        /// Block edge length in mapData cells. Init assigns 4 to it, and the block counts, probe
        /// lengths and crossable threshold are all derived from it.
        /// </summary>
        public static int MIDU = 4;
        /// <summary>
        /// A literal rather than Math.PI. Headings from aAngleDir are built on it and compared with
        /// ==, so headings built on Math.PI would not compare equal.
        /// </summary>
        public static readonly double PI = 3.1415927;
        /// <summary>
        /// 用于绕行的优先方向
        /// </summary>
        public static readonly double[] aWallTraceDirection = new double[] {
		    0, -1 * PI / 4, PI / 4, -1 * PI / 2, PI / 2, -1 * PI * 3 / 4, PI * 3 / 4
	    };
        /// <summary>
        /// Neighbour offsets as (dx, dy), paired by position with aAngleDir. MoveOneRectByDirection
        /// reads only the first four, the side neighbours.
        /// </summary>
        public static readonly int[,] aBlockDir = new int[,] {
		    {0,-1},		// BD_UP
		    {-1,0},		// BD_LEFT
		    {1,0},		// BD_RIGHT
		    {0,1},		// BD_DOWN
		    {-1,1},		// BD_LEFTDOWN
		    {1,-1},		// BD_RIGHTUP
		    {-1,-1},	// BD_LEFTUP
		    {1,1}	    // BD_RIGHTDOWN
	    };
        /// <summary>
        /// The heading of each aBlockDir offset with x = cos and y = sin, so (0, -1) is 3π/2 and
        /// (1, 1) is π/4.
        /// </summary>
        public static readonly double[] aAngleDir = new double[]
        {
            PI * 3 / 2,
            PI,
            0,
            PI / 2,
            PI * 3 / 4,
            PI * 7 / 4,
            PI * 5 / 4,
            PI / 4,
        };

        /// <summary>
        /// Scratch edges overwritten by every LineIntersectRect call; Init and DeepCopy fill them.
        /// </summary>
        private CGeometry2D.CLine[] oRectLine = new CGeometry2D.CLine[4];
        /// <summary>
        /// Cleared at the start of each MoveByDirection call, so one call must finish before the
        /// next starts on the same instance.
        /// </summary>
        private List<double> oVecAngle = new List<double>();            //路径中每段线段朝向
        /// <summary>
        /// Filled and read only inside MoveByDirection, which clears it before collecting.
        /// </summary>
        private List<int> oVecLineAngleIndex = new List<int>();           //路径中朝向与理想朝向一致的线段的index
    }
}
