/*
 * Computes the facing angle from one point to another. Execute reduces both FloatVector3 arguments
 * to 2D points and builds a line from start to end. It moves that line to the origin to get a
 * direction vector and stores the vector's angle for Value.
 */
using core.script.expression;
using GameCore;

namespace core.script.function
{
	[Document(Name = "CalcDirection",
	Prototype = "CalcDirection(var $startPos, var $endPos)",
	Description = "计算从startPos到endPos两个坐标点的连线方向",
	Return = "方向float",
	Parameters = "startPos：开始位置，endPos：结束位置",
	Example = "CalcDirection(GetUnitPos($caster), GetUnitPos($target))")]
	public class CalcDirection : IFunction
	{
		private IExpression[] parameters;
		private float direction;

		public object Value
		{
			// The float angle is boxed as a double, the same type CalcPos reads its dir argument
			// with.
			get { return (double)direction; }
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2) return false;
			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			FloatVector3 startPos;
			rt.GetParam<FloatVector3>(parameters[0], out startPos);
			FloatVector3 endPos;
			rt.GetParam<FloatVector3>(parameters[1], out endPos);
			CGeometry2D.CLine line = new CGeometry2D.CLine(CGeometry2D.FloatV3ToPoint2(startPos), CGeometry2D.FloatV3ToPoint2(endPos));
			CGeometry2D.CPoint targetVec = CGeometry2D.MoveLineToOrig(line);
			direction = CGeometry2D.GetAngleByFaceVec(targetVec);
		}
	}
}
