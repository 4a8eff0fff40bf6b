/*
 * Describes a pie area by radius and angle kept as text. Two arguments are equal only when both
 * strings match exactly.
 */
using System;

namespace core.area
{
    public class PieAreaArg : AreaArg
    {
        public override EAreaType Type
        {
            get
            {
                return EAreaType.Pie;
            }
        }

        public String Radius
        {
            get;
            private set;
        }

        public String Angle
        {
            get;
            private set;
        }

        public PieAreaArg(String radius, String angle)
        {
            this.Radius = radius;
            this.Angle = angle;
        }

        /// <summary>
        /// Any object that is not a PieAreaArg compares unequal, so a CircleAreaArg with the same
        /// radius text never matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PieAreaArg)
            {
                PieAreaArg arg = (PieAreaArg)obj;
                return this.Radius.Equals(arg.Radius) && this.Angle.Equals(arg.Angle);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

}	// namespace core.area
