/*
 * Circle area on the X-Z plane that ignores Y. Contains treats the probe as a circle and accepts
 * it when the two circles touch or overlap.
 */
using System;
using GameCore;

namespace core.area
{
    public class CircleArea : Area
    {
        public override EAreaType Type
        {
            get
            {
                return EAreaType.Circle;
            }
        }

        public float Radius
        {
            get;
            private set;
        }

        public CircleArea()
            : base()
        {
        }

        public CircleArea(FloatVector3 center, float radius)
        {
            this.Center = center;
            this.Radius = radius;
        }

        public override bool Contains(FloatVector3 pos, float radius)
        {
            // Example: Radius 5 at the origin and a probe at (8, 0) with radius 3 give 8 - 3 = 5
            // <= 5, so the probe counts as inside.
            return (CGeometry2D.Distance(this.Center.m_fX, this.Center.m_fZ, pos.m_fX, pos.m_fZ) - radius) <= this.Radius;
        }

        public override string ToString()
        {
            return String.Format("Circle(Center=[{0}, {1}], R={2}]", this.Center.m_fX, this.Center.m_fZ, this.Radius);
        }
    }   // class CircleArea

}	// namespace core.area
