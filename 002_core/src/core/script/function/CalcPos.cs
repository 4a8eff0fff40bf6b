/*
 * Offsets a position along a direction. Execute reads a start point, an angle and a distance,
 * turns the angle into a face vector, and moves the point along it by the distance. The new
 * FloatVector3 is kept for Value.
 */
using System;
using core.script.expression;
using GameCore;

namespace core.script.function
{
	[Document(Name = "CalcPos", 
    Prototype = "CalcPos(var $pos, var $dir, var $distance)",
	Description = "计算偏移后的位置",
	Return = "位置信息FloatVector3",
	Parameters = "pos：原始位置，dir：方向，distance：偏移距离",
	Example = "CalcPos(GetUnitPos($caster), CalcDirection(GetUnitPos($caster), GetUnitPos($target)), 100)")]
	public class CalcPos : IFunction
	{
		private IExpression[] parameters;
		private FloatVector3 pos;

		public object Value
		{
			get { return pos; }
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 3) return false;
			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			FloatVector3 origPos;
			rt.GetParam<FloatVector3>(parameters[0], out origPos);
			// Angle and distance are read as Double and narrowed to float for the geometry
			// helpers.
			Double dir;
			rt.GetParam<Double>(parameters[1], out dir);
			Double distance;
			rt.GetParam<Double>(parameters[2], out distance);
            pos = CGeometry2D.MoveByVec(origPos, CGeometry2D.GetFaceVecByAngle((float)dir), (float)distance);
		}
	}
}
