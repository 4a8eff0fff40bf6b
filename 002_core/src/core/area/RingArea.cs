/*
 * Ring area: a point passes when its distance from Center lies between the radii, with the band
 * widened by the point's radius on both sides.
 */
using System;
using GameCore;

namespace core.area
{
	/// <summary>
	/// 环
	/// </summary>
	public class RingArea : Area
	{
		public override EAreaType Type
		{
			get { return EAreaType.Ring; }
		}

		public float InnerRadius { get; private set; }
		public float OuterRadius { get; private set; }

		public RingArea()
		{
		}

		public RingArea(FloatVector3 center, float innerRadius, float outerRadius)
		{
			Center = center;
			InnerRadius = innerRadius;
			OuterRadius = outerRadius;
		}

		public override bool Contains(FloatVector3 pos, float radius)
		{
			double dis = CGeometry2D.Distance(Center, pos);
			// For example, IR 2, OR 5 and radius 0.5 accept distances from 1.5 to 5.5; a radius
			// above IR makes the lower bound negative.
			if (dis >= InnerRadius - radius && dis <= OuterRadius + radius)
			{
				return true;
			}
			else 
			{
				return false;
			}
		}

		public override string ToString()
		{
			return string.Format("Ring(Center=[{0}, {1}], IR={2}, OR={3})", Center.m_fX, Center.m_fZ, InnerRadius, OuterRadius);
		}
	}
}
