/*
 * Describes areas as unevaluated string parameters, one subclass per shape, each reporting its
 * EAreaType. Value equality compares only each shape's own strings, ordinally, which lets
 * MultiAreaArg.HasArea find a matching description; CenterCode, DirectionCode and TargetCountCode
 * take no part in equality.
 */
using System;

namespace core.area
{
	/// <summary>
	/// The base holds the code strings common to every shape, and subclasses add their own size
	/// strings.
	/// </summary>
	public abstract class AreaArg
	{
		public abstract EAreaType Type { get; }

		public string CenterCode { get; set; }
		public string DirectionCode { get; set; }
        public string TargetCountCode { get; set; }
	}

	public class RectangleAreaArg : AreaArg
	{
		public override EAreaType Type
		{
			get { return EAreaType.Rectangle; }
		}

		public string Length { get; private set; }
		public string Width { get; private set; }

		public RectangleAreaArg(string length, string width)
        {
            Length = length;
            Width = width;
		}

        /// <summary>
        /// Two rectangles are equal when Length and Width match as strings. For example, ("5","2")
        /// equals ("5","2") even with a different CenterCode, but "5" and "5.0" differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is RectangleAreaArg)
            {
                RectangleAreaArg that = obj as RectangleAreaArg;
                return Length.Equals(that.Length) && Width.Equals(that.Width);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
	}

	public class RingAreaArg : AreaArg
	{
		public override EAreaType Type
		{
			get { return EAreaType.Ring; }
		}

		public string InnerRadius { get; private set; }
		public string OuterRadius { get; private set; }

		public RingAreaArg(string innerRadius, string outerRadius)
		{
			InnerRadius = innerRadius;
			OuterRadius = outerRadius;
		}

        /// <summary>
        /// Equal when both radius strings match ordinally, whatever the code strings hold.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is RingAreaArg)
            {
                RingAreaArg that = obj as RingAreaArg;
                return InnerRadius.Equals(that.InnerRadius) && OuterRadius.Equals(that.OuterRadius);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
	}

	public class SingleUnitAreaArg : AreaArg
	{
		public override EAreaType Type
		{
			get { return EAreaType.SingleUnit; }
		}

		public string Distance { get; private set; }

		public SingleUnitAreaArg(string distance)
		{
			Distance = distance;
		}

        public override bool Equals(object obj)
        {
            // Equal only to another SingleUnitAreaArg with the same Distance string.
            return obj is SingleUnitAreaArg && Distance.Equals((obj as SingleUnitAreaArg).Distance);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
	}

	public class SectorAreaArg : AreaArg
	{
		public override EAreaType Type
		{
			get { return EAreaType.Sector; }
		}

		public string InnerRadius { get; private set; }
		public string OuterRadius { get; private set; }
		public string Angle { get; private set; }

		public SectorAreaArg(string innerRadius, string outerRadius, string angle)
		{
			InnerRadius = innerRadius;
			OuterRadius = outerRadius;
			Angle = angle;
		}

        /// <summary>
        /// All three strings must match, so a sector that differs only in Angle is a different
        /// argument.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SectorAreaArg)
            {
                SectorAreaArg that = obj as SectorAreaArg;
                return InnerRadius.Equals(that.InnerRadius) && OuterRadius.Equals(that.OuterRadius) && Angle.Equals(that.Angle);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
	}
}
