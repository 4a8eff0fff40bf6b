/*
 * Keeps one shared pool per temporary type (CIndex, rectangles, vectors, 2D and 3D points, lines,
 * move events and several list types) and hands out recycled objects instead of new ones. Each
 * New* call advances that pool's counter. Below the pool size it overwrites and returns the object
 * at that slot; otherwise it appends a new one. Past its limit the counter wraps to zero. ClearTop
 * rewinds every counter, and ClearAll also empties the pools.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class CBlockResMgr {
        /// <summary>
        /// Each counter is the number of slots handed out since the last wrap or rewind, so the
        /// next object comes from the index equal to the counter. The counter never exceeds its
        /// pool's size.
        /// </summary>
        private int m_nTopCIndex;
        private int m_nTopCRectAngle;
        private int m_nTopFloatVector3;
        private int m_nTopCPoint;
        private int m_nTopCPointList;
        private int m_nTopFloatVector3List;
        private int m_nTopCIndexList;


        private int m_nTopCPoint3;
        private int m_nTopCLine;


        private int m_nTopCMoveToEvent;
        private int m_nTopCEventList;

        /// <summary>
        /// Entries are created on demand and stay referenced here, so every returned object remains
        /// owned by the pool and may be handed out again.
        /// </summary>
        private List<CIndex> m_oCIndex = new List<CIndex>();
        private List<CRectAngle> m_oCRectAngle = new List<CRectAngle>();
        private List<FloatVector3> m_oFloatVector3 = new List<FloatVector3>();
        private List<CGeometry2D.CPoint> m_oCPoint = new List<CGeometry2D.CPoint>();
        private List<List<CGeometry2D.CPoint>> m_oCPointList = new List<List<CGeometry2D.CPoint>>();
        private List<List<FloatVector3>> m_oFloatVector3List = new List<List<FloatVector3>>();
        private List<List<CIndex>> m_oCIndexList = new List<List<CIndex>>();


        private List<CGeometry3D.CPoint3> m_oCPoint3 = new List<CGeometry3D.CPoint3>();
        private List<CGeometry2D.CLine> m_oCLine = new List<CGeometry2D.CLine>();

        private List<CMoveToEvent> m_oCMoveToEvent = new List<CMoveToEvent>();
        private List<List<CEvent>> m_oCEventList = new List<List<CEvent>>();
        private int totoalObject=0;

            /// <summary>
            /// The single shared instance is built when the type is first used, and the private
            /// constructor keeps all callers on these pools.
            /// </summary>
            public static CBlockResMgr Instance = new CBlockResMgr();

        private CBlockResMgr() {
            totoalObject = 0;
            Init();
        }

        /// <summary>
        /// Only rewinds the counters; pooled objects are kept for reuse.
        /// </summary>
        public void Init() {
            ClearTop();    
        }

        public void PrintAllSize() {
        }

        /// <summary>
        /// Rewinds every counter without discarding objects, so the next New* call on each pool
        /// returns its slot 0 with new values. A reference kept from before may change under its
        /// holder.
        /// </summary>
        public void ClearTop() {
            m_nTopCIndex = 0;
            m_nTopCRectAngle = 0;
            m_nTopFloatVector3 = 0;
            m_nTopCPoint = 0;
            m_nTopCPointList = 0;
            m_nTopFloatVector3List = 0;
            m_nTopCIndexList = 0;


            m_nTopCPoint3 = 0;
            m_nTopCLine = 0;

            m_nTopCMoveToEvent = 0;
            m_nTopCEventList = 0;

        }
    

        /// <summary>
        /// Drops every pooled object and rewinds the counters, so later New* calls construct fresh
        /// objects. References already handed out keep their values but are never reused.
        /// </summary>
        public void ClearAll() {
            for (int i = 0; i < m_oCIndex.Count; i++)
            {
                m_oCIndex[i] = null;
            }
            m_oCIndex.Clear();

            for (int i = 0; i < m_oCRectAngle.Count; i++)
            {
                m_oCRectAngle[i] = null;
            }
            m_oCRectAngle.Clear();

            for (int i = 0; i < m_oFloatVector3.Count; i++)
            {
                m_oFloatVector3[i] = null;
            }
            m_oFloatVector3.Clear();

            for (int i = 0; i < m_oCPoint.Count; i++)
            {
                m_oCPoint[i] = null;
            }
            m_oCPoint.Clear();

            for (int i = 0; i < m_oCPointList.Count; i++)
            {
                m_oCPointList[i] = null;
            }
            m_oCPointList.Clear();

            for (int i = 0; i < m_oFloatVector3List.Count; i++)
            {
                m_oFloatVector3List[i] = null;
            }
            m_oFloatVector3List.Clear();

            for (int i = 0; i < m_oCIndexList.Count; i++)
            {
                m_oCIndexList[i] = null;
            }
            m_oCIndexList.Clear();
            
            for (int i = 0; i < m_oCPoint3.Count; i++)
            {
                m_oCPoint3[i] = null;
            }
            m_oCPoint3.Clear();

            for (int i = 0; i < m_oCLine.Count; i++)
            {
                m_oCLine[i] = null;
            }
            m_oCLine.Clear();
            
            for (int i = 0; i < m_oCMoveToEvent.Count; i++)
            {
                m_oCMoveToEvent[i] = null;
            }
            m_oCMoveToEvent.Clear();
            
            for (int i = 0; i < m_oCEventList.Count; i++)
            {
                m_oCEventList[i] = null;
            }
            m_oCEventList.Clear();
            
            ClearTop();
        }

        /// <summary>
        /// For example, with 3 pooled objects and counter 1, a call sets the counter to 2 and
        /// rewrites slot 1; with counter 3, it appends a fourth object and the counter becomes 4.
        /// </summary>
        public CIndex NewCIndex(int a = 0, int b = 0) {
            // The wrap check comes first, so the pool grows to at most 2001 objects. The next call
            // reuses slot 0, so a CIndex stays unshared only across 2001 consecutive calls.
            if (m_nTopCIndex > 2000) {
                m_nTopCIndex = 0;
            }
            totoalObject++;
            if (m_nTopCIndex >= m_oCIndex.Count) {
                m_oCIndex.Add(new CIndex(a, b));
                m_nTopCIndex = m_oCIndex.Count;
                return m_oCIndex[m_nTopCIndex - 1];
            }

            // On reuse, the object keeps its identity and only its coordinates are overwritten.
            m_nTopCIndex++;
            m_oCIndex[m_nTopCIndex - 1].SetValue(a, b);
            return m_oCIndex[m_nTopCIndex - 1];
        }

        /// <summary>
        /// Same scheme with a 2000 limit; a reused rectangle gets all four values rewritten through
        /// SetValue.
        /// </summary>
        public CRectAngle NewCRectAngle(float a = 0, float b = 0, float c = 0, float d = 0) {
            if (m_nTopCRectAngle > 2000) {
                m_nTopCRectAngle = 0;
            }
            totoalObject++;
            if (m_nTopCRectAngle >= m_oCRectAngle.Count) {
                m_oCRectAngle.Add(new CRectAngle(
                    a, b, c, d
                ));
                m_nTopCRectAngle = m_oCRectAngle.Count;
                return m_oCRectAngle[m_nTopCRectAngle - 1];
            }

            m_nTopCRectAngle++;
            m_oCRectAngle[m_nTopCRectAngle - 1].SetValue(a, b, c, d);
            return m_oCRectAngle[m_nTopCRectAngle - 1];
        }

        /// <summary>
        /// Both paths assign X, Y and Z, because new objects come from the parameterless
        /// constructor and reused ones hold old values.
        /// </summary>
        public FloatVector3 NewFloatVector3(float a = 0, float b = 0, float c = 0) {
            if (m_nTopFloatVector3 > 2000) {
                m_nTopFloatVector3 = 0;
            }
            totoalObject++;
            if (m_nTopFloatVector3 >= m_oFloatVector3.Count) {
                m_oFloatVector3.Add(new FloatVector3());
                m_nTopFloatVector3 = m_oFloatVector3.Count;
                m_oFloatVector3[m_nTopFloatVector3 - 1].m_fX = a;
                m_oFloatVector3[m_nTopFloatVector3 - 1].m_fY = b;
                m_oFloatVector3[m_nTopFloatVector3 - 1].m_fZ = c;
                return m_oFloatVector3[m_nTopFloatVector3 - 1];
            }

            m_nTopFloatVector3++;
            m_oFloatVector3[m_nTopFloatVector3 - 1].m_fX = a;
            m_oFloatVector3[m_nTopFloatVector3 - 1].m_fY = b;
            m_oFloatVector3[m_nTopFloatVector3 - 1].m_fZ = c;
            return m_oFloatVector3[m_nTopFloatVector3 - 1];
        }

        /// <summary>
        /// Pooled 2D point with a 2000 limit; on reuse, x and y are assigned in place.
        /// </summary>
        public CGeometry2D.CPoint NewCPoint(double x = 0, double y = 0) {
            if (m_nTopCPoint > 2000) {
                m_nTopCPoint = 0;
            }
            totoalObject++;
            if (m_nTopCPoint >= m_oCPoint.Count) {
                m_oCPoint.Add(new CGeometry2D.CPoint(x, y));
                m_nTopCPoint = m_oCPoint.Count;
                return m_oCPoint[m_nTopCPoint - 1];
            }

            m_nTopCPoint++;
            m_oCPoint[m_nTopCPoint - 1].x = x;
            m_oCPoint[m_nTopCPoint - 1].y = y;
            return m_oCPoint[m_nTopCPoint - 1];
        }

        /// <summary>
        /// List pools wrap after 200 and hold at most 201 lists. A reused list is cleared first, so
        /// whatever an earlier caller added is gone.
        /// </summary>
        public List<CGeometry2D.CPoint> NewCPointList() {
            if (m_nTopCPointList > 200) {
                m_nTopCPointList = 0;
            }
            totoalObject++;
            if (m_nTopCPointList >= m_oCPointList.Count) {
                m_oCPointList.Add(new List<CGeometry2D.CPoint>());
                m_nTopCPointList = m_oCPointList.Count;
                return m_oCPointList[m_nTopCPointList - 1];
            }
            m_nTopCPointList++;
            m_oCPointList[m_nTopCPointList - 1].Clear();
            return m_oCPointList[m_nTopCPointList - 1];
        }

        /// <summary>
        /// Same as NewCPointList: limit 200, cleared on reuse.
        /// </summary>
        public List<FloatVector3> NewFloatVector3List() {
            if (m_nTopFloatVector3List > 200) {
                m_nTopFloatVector3List = 0;
            }
            totoalObject++;
            if (m_nTopFloatVector3List >= m_oFloatVector3List.Count) {
                m_oFloatVector3List.Add(new List<FloatVector3>());
                m_nTopFloatVector3List = m_oFloatVector3List.Count;
                return m_oFloatVector3List[m_nTopFloatVector3List - 1];
            }

            m_nTopFloatVector3List++;
            m_oFloatVector3List[m_nTopFloatVector3List - 1].Clear();
            return m_oFloatVector3List[m_nTopFloatVector3List - 1];
        }

        /// <summary>
        /// Limit 200 and cleared on reuse; the CIndex objects it held go back to no pool.
        /// </summary>
        public List<CIndex> NewCIndexList() {
            if (m_nTopCIndexList > 200) {
                m_nTopCIndexList = 0;
            }
            totoalObject++;
            if (m_nTopCIndexList >= m_oCIndexList.Count) {
                m_oCIndexList.Add(new List<CIndex>());
                m_nTopCIndexList = m_oCIndexList.Count;
                return m_oCIndexList[m_nTopCIndexList - 1];
            }

            m_nTopCIndexList++;
            m_oCIndexList[m_nTopCIndexList - 1].Clear();
            return m_oCIndexList[m_nTopCIndexList - 1];
        }

        /// <summary>
        /// Pooled 3D point with a 2000 limit; on reuse, all three coordinates are overwritten.
        /// </summary>
        public CGeometry3D.CPoint3 NewCPoint3(double x = 0, double y = 0, double z = 0) {
            if (m_nTopCPoint3 > 2000) {
                m_nTopCPoint3 = 0;
            }
            totoalObject++;
            if (m_nTopCPoint3 >= m_oCPoint3.Count) {
                m_oCPoint3.Add(new CGeometry3D.CPoint3(x, y, z));
                m_nTopCPoint3 = m_oCPoint3.Count;
                return m_oCPoint3[m_nTopCPoint3 - 1];
            }

            m_nTopCPoint3++;
            m_oCPoint3[m_nTopCPoint3 - 1].x = x;
            m_oCPoint3[m_nTopCPoint3 - 1].y = y;
            m_oCPoint3[m_nTopCPoint3 - 1].z = z;

            return m_oCPoint3[m_nTopCPoint3 - 1];
        }

        /// <summary>
        /// On reuse, the endpoint objects a and b are written in place rather than replaced, so
        /// anyone holding an earlier line's a or b sees the new values.
        /// </summary>
        public CGeometry2D.CLine NewCLine(double x1 = 0, double y1 = 0, double x2 = 0, double y2 = 0) {
            if (m_nTopCLine > 2000) {
                m_nTopCLine = 0;
            }
            totoalObject++;
            if (m_nTopCLine >= m_oCLine.Count) {
                m_oCLine.Add(new CGeometry2D.CLine(x1, y1, x2, y2));
                m_nTopCLine = m_oCLine.Count;
                return m_oCLine[m_nTopCLine - 1];
            }

            m_nTopCLine++;
            m_oCLine[m_nTopCLine - 1].a.x = x1;
            m_oCLine[m_nTopCLine - 1].a.y = y1;

            m_oCLine[m_nTopCLine - 1].b.x = x2;
            m_oCLine[m_nTopCLine - 1].b.y = y2;
            return m_oCLine[m_nTopCLine - 1];
        }

        /// <summary>
        /// Move events wrap after 500, so at most 501 are pooled. A reused event gets new DuelTime
        /// and Entity values, and ChangeAngle and NoCrash go back to false so a previous user's
        /// flags do not carry over.
        /// </summary>
        public CMoveToEvent NewCMoveToEvent(UInt32 dwDuelTime, CUnit poEntity) {
            if (m_nTopCMoveToEvent > 500) {
                m_nTopCMoveToEvent = 0;
            }
            totoalObject++;
            if (m_nTopCMoveToEvent >= m_oCMoveToEvent.Count) {
                m_oCMoveToEvent.Add(new CMoveToEvent(dwDuelTime, poEntity));
                m_nTopCMoveToEvent = m_oCMoveToEvent.Count;
                return m_oCMoveToEvent[m_nTopCMoveToEvent - 1];
            }

            m_nTopCMoveToEvent++;
            m_oCMoveToEvent[m_nTopCMoveToEvent - 1].DuelTime = dwDuelTime;
            m_oCMoveToEvent[m_nTopCMoveToEvent - 1].Entity = poEntity;
            m_oCMoveToEvent[m_nTopCMoveToEvent - 1].ChangeAngle = false;
            m_oCMoveToEvent[m_nTopCMoveToEvent - 1].NoCrash = false;
            return m_oCMoveToEvent[m_nTopCMoveToEvent - 1];
        }

        /// <summary>
        /// Event lists wrap after 500 and are cleared on reuse.
        /// </summary>
        public List<CEvent> NewCEventList() {
            if (m_nTopCEventList > 500) {
                m_nTopCEventList = 0;
            }
            totoalObject++;
            if (m_nTopCEventList >= m_oCEventList.Count) {
                m_oCEventList.Add(new List<CEvent>());
                m_nTopCEventList = m_oCEventList.Count;
                return m_oCEventList[m_nTopCEventList - 1];
            }

            m_nTopCEventList++;
            m_oCEventList[m_nTopCEventList - 1].Clear();
            return m_oCEventList[m_nTopCEventList - 1];
        }
    }

    /// <summary>
    /// Mutable pair of ints handed out by NewCIndex. Pooled instances are shared, so use DeepCopy
    /// before keeping one past the pool's reuse window.
    /// </summary>
    public class CIndex : IDeepCopy {
        public int x;
        public int y;

        public CIndex() {
        }

        public CIndex(int a, int b) {
            this.x = a;
            this.y = b;
        }

        /// <summary>
        /// 设定坐标
        /// </summary>
        public void SetValue(int a, int b) {
            this.x = a;
            this.y = b;
        }

        /// <summary>
        /// 交换
        /// </summary>
        public static void Swap(ref CIndex a, ref CIndex b) {
            CIndex temp = a;
            a = b;
            b = temp;
        }

        /// <summary>
        /// Compares coordinates, not identity, so two distinct pooled objects with equal x and y
        /// are equal. A null argument throws NullReferenceException.
        /// </summary>
        public bool Equals(CIndex ret) {
            return x == ret.x && y == ret.y;
        }

        /// <summary>
        /// Returns a new, unpooled CIndex with the same x and y, typed as object for IDeepCopy, so
        /// callers cast it back.
        /// </summary>
        public object DeepCopy() {
            return new CIndex(this.x, this.y);
        }

        //覆写ToString方法
        public string ToString() {
            return "[" + x.ToString() + ", " + y.ToString() + "]";
        }
    }

}
