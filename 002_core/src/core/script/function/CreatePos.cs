/*
 * Builds an absolute position from two script numbers. Execute reads x and y as Double, wraps them
 * in a 2D point and converts that point to a FloatVector3 for Value.
 */
using System;
using core.script.expression;
using GameCore;

namespace core.script.function
{
	[Document(Name = "CreatePos",
	Prototype = "CreatePos(var $x, var $y)",
	Description = "创建绝对位置",
	Return = "位置信息FloatVector3",
	Parameters = "x：x坐标，y：y坐标",
	Example = "CreatePos(123, 456)")]
	public class CreatePos : IFunction
	{
		private IExpression[] parameters;
		private FloatVector3 pos;

		public object Value
		{
			get { return pos; }
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2) return false;
			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			Double x;
			rt.GetParam<Double>(parameters[0], out x);
			Double y;
			rt.GetParam<Double>(parameters[1], out y);
			// Only x and y come from the script; the conversion helper produces the rest of the
			// vector.
			pos = CGeometry2D.Point2ToFloatV3(new CGeometry2D.CPoint(x, y));
		}
	}
}
