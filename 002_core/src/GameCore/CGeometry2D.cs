using System;

namespace GameCore
{
    /// <summary>
    /// 2D geometry on the ground plane: a CPoint (x, y) is the world point (x, z). Facing angles are
    /// degrees as the client turns a unit about its up axis: 0 faces +y, 90 faces +x.
    /// RotateByPoint, GetAngle and GetJiJiaoByFaceAngle use the usual counter-clockwise degrees.
    /// </summary>
    public class CGeometry2D
    {
        public class CPoint : IDeepCopy
        {
            public double x, y;
            public CPoint()
            {
                x = 0; y = 0;
            }
            public CPoint(CPoint arg)
            {
                x = arg.x; y = arg.y;
            }
            public CPoint(double x1, double y1)
            {
                x = x1; y = y1;
            }
            public CPoint(FloatVector3 arg)
            {
                x = arg.m_fX; y = arg.m_fZ;
            }
            public object DeepCopy()
            {
                return new CPoint(x, y);
            }
            public override string ToString()
            {
                return "[" + x.ToString() + ", " + y.ToString() + "]";
            }

            public float Length()
            {
                return (float)Math.Sqrt(Sqr(x) + Sqr(y));
            }

            /// <summary>
            /// A zero vector yields NaN components, as CPoint3.Normalized does.
            /// </summary>
            public CPoint Normalized()
            {
                double num = Math.Sqrt(x * x + y * y);
                return new CPoint(x / num, y / num);
            }

            /// <summary>
            /// Turns this point about roCenter by dAngle degrees, counter-clockwise; this point is
            /// not changed.
            /// </summary>
            public CPoint RotateByPoint(CPoint roCenter, double dAngle)
            {
                double rd = dAngle * PI / 180.0;
                double dx = x - roCenter.x, dy = y - roCenter.y;
                return new CPoint(roCenter.x + dx * Math.Cos(rd) - dy * Math.Sin(rd),
                    roCenter.y + dx * Math.Sin(rd) + dy * Math.Cos(rd));
            }

            public CGeometry3D.CPoint3 ToPoint3()
            {
                return new CGeometry3D.CPoint3(x, 0, y);
            }

            public static CPoint operator +(CPoint argA, CPoint argB)
            {
                return new CPoint(argA.x + argB.x, argA.y + argB.y);
            }

            public static CPoint operator -(CPoint argA, CPoint argB)
            {
                return new CPoint(argA.x - argB.x, argA.y - argB.y);
            }

            public static CPoint operator *(CPoint argA, double argB)
            {
                return new CPoint(argA.x * argB, argA.y * argB);
            }

            public static CPoint operator /(CPoint argA, double argB)
            {
                return new CPoint(argA.x / argB, argA.y / argB);
            }
        };

        /// <summary>
        /// The segment from a to b.
        /// </summary>
        public class CLine
        {
            public CPoint a, b;
            public CLine()
            {
                a = new CPoint(); b = new CPoint();
            }
            public CLine(CPoint argA, CPoint argB)
            {
                a = new CPoint(argA); b = new CPoint(argB);
            }
            public CLine(double x1, double y1, double x2, double y2)
            {
                a = new CPoint(x1, y1); b = new CPoint(x2, y2);
            }

            /// <summary>
            /// True when p lies on the segment, ends included, within eps.
            /// </summary>
            public bool OnSeg(CPoint p)
            {
                return Zero(XMult(p, a, b)) && (a.x - p.x) * (b.x - p.x) < eps && (a.y - p.y) * (b.y - p.y) < eps;
            }

            /// <summary>
            /// Distance from p to the nearest point of the segment.
            /// </summary>
            public double DisPoint2Seg(CPoint p)
            {
                double dx = b.x - a.x, dy = b.y - a.y;
                double len2 = dx * dx + dy * dy;
                double t = len2 > 0 ? ((p.x - a.x) * dx + (p.y - a.y) * dy) / len2 : 0;
                t = Math.Max(0, Math.Min(1, t));
                return Distance(p.x, p.y, a.x + dx * t, a.y + dy * t);
            }
        };

        public const double PI = Math.PI;

        /// <summary>
        /// Tolerance shared by Zero and Sgn, the same as CGeometry3D's.
        /// </summary>
        public static readonly double eps = 0.01;

        public static readonly CPoint ZERO = new CPoint(0, 0);

        public static bool Zero(double x)
        {
            return (x > 0 ? x : -x) < eps;
        }

        public static int Sgn(double x)
        {
            if (x > eps) return 1;
            else return x < -eps ? -1 : 0;
        }

        public static double Sqr(double x)
        {
            return x * x;
        }

        /// <summary>
        /// Cross product of (p1 - p0) and (p2 - p0).
        /// </summary>
        public static double XMult(CPoint p1, CPoint p2, CPoint p0)
        {
            return (p1.x - p0.x) * (p2.y - p0.y) - (p2.x - p0.x) * (p1.y - p0.y);
        }

        public static double Distance(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt(Sqr(x1 - x2) + Sqr(y1 - y2));
        }

        public static double Distance(CPoint argA, CPoint argB)
        {
            return Distance(argA.x, argA.y, argB.x, argB.y);
        }

        /// <summary>
        /// Ground-plane distance; the height m_fY is ignored.
        /// </summary>
        public static double Distance(FloatVector3 argA, FloatVector3 argB)
        {
            return Distance(argA.m_fX, argA.m_fZ, argB.m_fX, argB.m_fZ);
        }

        public static CPoint FloatV3ToPoint2(FloatVector3 cp)
        {
            return new CPoint(cp.m_fX, cp.m_fZ);
        }

        /// <summary>
        /// The height comes back as 0.
        /// </summary>
        public static FloatVector3 Point2ToFloatV3(CPoint cp)
        {
            return new FloatVector3() { m_fX = (float)cp.x, m_fY = 0, m_fZ = (float)cp.y };
        }

        /// <summary>
        /// Unit vector of a facing angle: 0 gives (0, 1), 90 gives (1, 0).
        /// </summary>
        public static CPoint GetFaceVecByAngle(float fAngle)
        {
            double rd = fAngle * PI / 180.0;
            return new CPoint(Math.Sin(rd), Math.Cos(rd));
        }

        /// <summary>
        /// Facing angle of a vector in [0, 360), the inverse of GetFaceVecByAngle.
        /// </summary>
        public static float GetAngleByFaceVec(CPoint vec)
        {
            double angle = Math.Atan2(vec.x, vec.y) * 180.0 / PI;
            if (angle < 0)
            {
                angle += 360;
            }
            return (float)angle;
        }

        /// <summary>
        /// Counter-clockwise angle from the x axis, in degrees, of the facing fFaceAngle.
        /// </summary>
        public static double GetJiJiaoByFaceAngle(float fFaceAngle)
        {
            return 90.0 - fFaceAngle;
        }

        /// <summary>
        /// Angle in [0, 360) from the direction a->b of line to the direction a->p, counter-clockwise.
        /// </summary>
        public static float GetAngle(CLine line, CPoint p)
        {
            double a1 = Math.Atan2(line.b.y - line.a.y, line.b.x - line.a.x);
            double a2 = Math.Atan2(p.y - line.a.y, p.x - line.a.x);
            double angle = (a2 - a1) * 180.0 / PI;
            while (angle < 0)
            {
                angle += 360;
            }
            while (angle >= 360)
            {
                angle -= 360;
            }
            return (float)angle;
        }

        /// <summary>
        /// Moves pos fDistance along the direction vec; the height is kept.
        /// </summary>
        public static FloatVector3 MoveByVec(FloatVector3 pos, CPoint vec, float fDistance)
        {
            CPoint dir = vec.Normalized();
            return new FloatVector3() { m_fX = (float)(pos.m_fX + dir.x * fDistance), m_fY = pos.m_fY, m_fZ = (float)(pos.m_fZ + dir.y * fDistance) };
        }

        /// <summary>
        /// The line moved so that a is at the origin, i.e. the vector b - a.
        /// </summary>
        public static CPoint MoveLineToOrig(CLine line)
        {
            return line.b - line.a;
        }

        /// <summary>
        /// True when q is inside the convex polygon p[0..n-1] or on its edge; the vertices may run
        /// either way round.
        /// </summary>
        public static bool InsideConvex(CPoint q, int n, CPoint[] p)
        {
            bool bLeft = false, bRight = false;
            for (int i = 0; i < n; i++)
            {
                int s = Sgn(XMult(p[(i + 1) % n], q, p[i]));
                if (s > 0) bLeft = true;
                else if (s < 0) bRight = true;
            }
            return !(bLeft && bRight);
        }

        /// <summary>
        /// 0 when the segments u1-u2 and v1-v2 do not meet, 1 when they cross properly, 2 when they
        /// only touch (an end on the other segment, or overlapping collinear segments).
        /// </summary>
        public static int SegCrossSeg(CPoint u1, CPoint u2, CPoint v1, CPoint v2)
        {
            int d1 = Sgn(XMult(v1, u2, u1)), d2 = Sgn(XMult(v2, u2, u1));
            int d3 = Sgn(XMult(u1, v2, v1)), d4 = Sgn(XMult(u2, v2, v1));
            if (d1 * d2 < 0 && d3 * d4 < 0)
            {
                return 1;
            }
            CLine u = new CLine(u1, u2), v = new CLine(v1, v2);
            if ((d1 == 0 && u.OnSeg(v1)) || (d2 == 0 && u.OnSeg(v2)) || (d3 == 0 && v.OnSeg(u1)) || (d4 == 0 && v.OnSeg(u2)))
            {
                return 2;
            }
            return 0;
        }

        public static bool Parallel(CLine u, CLine v)
        {
            return Zero((u.a.x - u.b.x) * (v.a.y - v.b.y) - (v.a.x - v.b.x) * (u.a.y - u.b.y));
        }

        /// <summary>
        /// Where the lines through u and v meet; they must not be parallel.
        /// </summary>
        public static CPoint CrossPoint(CLine u, CLine v)
        {
            double t = ((u.a.x - v.a.x) * (v.a.y - v.b.y) - (u.a.y - v.a.y) * (v.a.x - v.b.x))
                / ((u.a.x - u.b.x) * (v.a.y - v.b.y) - (u.a.y - u.b.y) * (v.a.x - v.b.x));
            return new CPoint(u.a.x + (u.b.x - u.a.x) * t, u.a.y + (u.b.y - u.a.y) * t);
        }
    }
}
