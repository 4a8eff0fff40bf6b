/*
 * Provides a double-precision 3D point type with vector arithmetic, plus helpers that compare
 * values against a shared tolerance. The arithmetic operators and Normalized always return new
 * points and leave their operands unchanged. Distance and ToPoint2 both ignore y. The FloatVector3
 * converters move values between this type and single-precision vectors.
 */
using System;

namespace GameCore
{
    public class CGeometry3D
    {
        public class CPoint3:IDeepCopy
        {
            public double x, y,z;//表示2d平面内的点(x,z),y
            public CPoint3() 
            {
                x = 0; y = 0; z = 0;
            }
            public CPoint3(CPoint3 arg)
            {
                x = arg.x; y = arg.y; z = arg.z;
            }
            ~CPoint3()
            {
            }
            public CPoint3(double x1,double y1,double z1)
            {
                x = x1; y = y1; z = z1;
            }
            public object DeepCopy()
            {
                return new CPoint3() { x = this.x, y = this.y, z = this.z };
            }
            public override string ToString()
            {
                return "["+x.ToString()+", "+y.ToString()+", "+z.ToString()+"]";
            }

            public CPoint3 Normalized()
            {
                // For a zero vector this divides 0 by 0, so every component of the result is NaN.
                double num = x * x + y * y + z * z;
                num = Math.Sqrt(num);

                return new CPoint3(x / num, y / num, z / num);
            }

            public float Length()
            {
                return (float)Math.Sqrt(Sqr(x) + Sqr(y) + Sqr(z));
            }

            public CGeometry2D.CPoint ToPoint2()
            {
                return new CGeometry2D.CPoint(x, z);
            }

            public static CPoint3 operator+(CPoint3 argA,CPoint3 argB)
            {
                return new CPoint3(argA.x+argB.x, argA.y + argB.y, argA.z + argB.z);
            }


            public static CPoint3 operator -(CPoint3 argA, CPoint3 argB)
            {
                return new CPoint3(argA.x - argB.x, argA.y - argB.y, argA.z - argB.z);
            }


            public static CPoint3 operator *(CPoint3 argA, double argB)
            {
                return new CPoint3(argA.x * argB, argA.y * argB, argA.z * argB);
            }

            public static CPoint3 operator /(CPoint3 argA, double argB)
            {
                return new CPoint3(argA.x / argB, argA.y / argB, argA.z / argB);
            }
        };

        /// <summary>
        /// Returns true when the absolute value is below eps, so 0.009 counts as zero but 0.01 does
        /// not.
        /// </summary>
        public static bool Zero(double x)
        {
            return (x > 0 ? x : -x) < eps;
        }

        /// <summary>
        /// Gives a three-way sign with a dead zone of eps: 0.005 gives 0, 0.02 gives 1 and -0.02
        /// gives -1.
        /// </summary>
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
        /// Measures horizontal distance only, because y is ignored: (0,0,0) and (3,100,4) are 5
        /// apart.
        /// </summary>
        public static float Distance(CPoint3 argA,CPoint3 argB)
        {
            return (float)Math.Sqrt(Sqr(argA.x - argB.x) + Sqr(argA.z - argB.z));
        }


        public static readonly double eps = 0.01;

        /// <summary>
        /// Narrowing each component to float can lose precision, and converting back with
        /// FloatV3ToPoint3 does not restore it.
        /// </summary>
        public static FloatVector3 Point3ToFloatV3(CPoint3 cp)
        {
            return new FloatVector3() { m_fX = (float)cp.x, m_fY = (float)cp.y, m_fZ = (float)cp.z };
        }

        public static CPoint3 FloatV3ToPoint3(FloatVector3 cp)
        {
            return new CPoint3((double)cp.m_fX, (double)cp.m_fY, (double)cp.m_fZ);
        }
    }
}
