/*
 * Rectangle area whose Contains test moves the point into a local frame, shifted so Center is the
 * origin and then rotated back by the facing angle.
 */
using System;
using GameCore;

namespace core.area
{
	/// <summary>
	/// 矩形(原点为矩形短边中心点)
	/// </summary>
	public class RectangleArea : Area
	{
		public override EAreaType Type
		{
			get { return EAreaType.Rectangle; }
		}

		public float Length { get; private set; }
		public float Width { get; private set; }

		public RectangleArea(FloatVector3 center, float direction, float length, float width)
		{
			Center = center;
			Direction = direction;
			Length = length;
			Width = width;
		}

		public override bool Contains(FloatVector3 pos, float radius)
		{
			CGeometry2D.CPoint center = CGeometry2D.FloatV3ToPoint2(Center), p = CGeometry2D.FloatV3ToPoint2(pos);
			CGeometry2D.CPoint pp = CGeometry2D.MoveLineToOrig(new CGeometry2D.CLine(center, p));
			pp = pp.RotateByPoint(CGeometry2D.ZERO, -CGeometry2D.GetJiJiaoByFaceAngle(Direction));
			// In that frame x must lie in 0..Width+2*radius and y within ±(Length/2+radius). For
			// example, Length 4, Width 10 and radius 0.5 accept x from 0 to 11 and y from -2.5 to
			// 2.5.
			if (pp.x >= 0 && pp.x <= Width + radius * 2 && pp.y >= -Length / 2 - radius && pp.y <= Length / 2 + radius)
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
			// The extra point printed as RC lies Width/2 along the facing vector from Center.
			FloatVector3 endCenter = CGeometry2D.MoveByVec(Center, CGeometry2D.GetFaceVecByAngle(Direction), Width / 2);
			return string.Format(
				"Rectangle(Center=[{0}, {1}], RC=[{5}, {6}], Dir={2}, L={3}, W={4}]", 
				Center.m_fX, Center.m_fZ, 
				Direction, 
				Length, Width,
				endCenter.m_fX, endCenter.m_fZ);
		}
	}
}
