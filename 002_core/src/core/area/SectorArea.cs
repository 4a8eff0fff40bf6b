/*
 * Sector area: Contains first applies the same widened ring test as RingArea, then checks that the
 * point's bearing from Center lies within half of Angle on either side of the facing direction.
 */
using System;
using GameCore;

namespace core.area
{
    /// <summary>
    /// 扇形
    /// </summary>
    public class SectorArea : Area
    {
        public override EAreaType Type
        {
            get { return EAreaType.Sector; }
        }

        public float InnerRadius { get; private set; }
        public float OuterRadius { get; private set; }
        public int Angle { get; private set; }

        public SectorArea()
        {
        }

        public SectorArea(FloatVector3 center, float direction, float innerRadius, float outerRadius, int angle)
        {
            Center = center;
            InnerRadius = innerRadius;
            OuterRadius = outerRadius;
            Angle = angle;
            Direction = direction;
        }

        public override bool Contains(FloatVector3 pos, float radius)
        {
            double dis = CGeometry2D.Distance(Center, pos);
            if (dis >= InnerRadius - radius && dis <= OuterRadius + radius)
            {
                // The reference point is Center plus the facing vector, so the angle is measured
                // between the facing and the line to the point.
                float angle = CGeometry2D.GetAngle(new CGeometry2D.CLine(Center.m_fX, Center.m_fZ, pos.m_fX, pos.m_fZ),
                    CGeometry2D.GetFaceVecByAngle(Direction) + new CGeometry2D.CPoint(Center.m_fX, Center.m_fZ));
                // Angle/2 is integer division, and the test treats the result as degrees from 0 to
                // 360. Angle 90 accepts ≤45 or ≥315, and Angle 45 accepts ≤22 or ≥338; radius does
                // not widen the angle.
                if (angle <= Angle / 2 || angle >= 360 - Angle / 2)
                {
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return string.Format(
                "Sector(Center=[{0}, {1}], Dir={2}, IR={3}, OR={4}, Angle={5})",
                Center.m_fX, Center.m_fZ, Direction, InnerRadius, OuterRadius, Angle
                );
        }
    }
}
