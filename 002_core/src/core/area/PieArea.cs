/*
 * Sector area on the X-Z plane, defined by a radius, a facing Direction and an opening Angle in
 * degrees. Contains checks a probe circle in three steps: an early accept when the sector's center
 * lies inside the probe, a distance reject, then an angle test against the facing.
 */
using System;
using GameCore;

namespace core.area
{
    public class PieArea : Area
    {
        public override EAreaType Type
        {
            get
            {
                return EAreaType.Pie;
            }
        }

        public float Radius
        {
            get;
            private set;
        }

        public int Angle
        {
            get;
            private set;
        }

        public PieArea()
            : base()
        {
        }

        public PieArea(FloatVector3 center, float direction, float radius, int angle)
        {
            this.Center = center;
            this.Radius = radius;
            this.Angle = angle;
            this.Direction = direction;
        }

        public override bool Contains(FloatVector3 pos, float radius)
        {
            double distance = CGeometry2D.Distance(this.Center.m_fX, this.Center.m_fZ, pos.m_fX, pos.m_fZ);
            if (distance < radius)
            {
                return true;
            }

            // Reject only when the distance left after subtracting the probe radius exceeds the
            // sector radius. For example, Radius 5, probe radius 1 and distance 7 give 6 > 5.
            if ((distance - radius) > this.Radius)
            {
                return false;
            }

            // The facing vector is shifted by the center so both lines start at the center before
            // the angle between them is measured.
            float angle
                = CGeometry2D.GetAngle(
                    new CGeometry2D.CLine(this.Center.m_fX, this.Center.m_fZ, pos.m_fX, pos.m_fZ),
                    CGeometry2D.GetFaceVecByAngle(this.Direction)
                        + new CGeometry2D.CPoint(this.Center.m_fX, this.Center.m_fZ));
            // Angle / 2 is integer division, so 91 behaves as 45. With Angle 90, a measured 30
            // passes the first test, 330 passes the second (330 >= 315) and 200 fails both. The
            // probe radius plays no part in this step.
            if (angle <= (this.Angle / 2) || angle >= (360 - this.Angle / 2))
            {
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return String.Format("Pie(Center=[{0}, {1}], Dir={2}, R={3}, Angle={4}]", this.Center.m_fX, this.Center.m_fZ, this.Direction, this.Radius, this.Angle);
        }
    }

}	// namespace core.area
