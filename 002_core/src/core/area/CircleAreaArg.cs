/*
 * Describes a circle area by its radius kept as text, and Type always reports Circle. Equals
 * compares that text exactly, so "5" and "5.0" are different arguments.
 */
using System;

namespace core.area
{
    public class CircleAreaArg : AreaArg
    {
        public override EAreaType Type
        {
            get
            {
                return EAreaType.Circle;
            }
        }

        public String Radius
        {
            get;
            set;
        }

        public CircleAreaArg(String radius)
        {
            this.Radius = radius;
        }

        public override bool Equals(object obj)
        {
            return obj is CircleAreaArg && ((CircleAreaArg)obj).Radius.Equals(this.Radius);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
