/*
 * Script function that turns a facing direction by a given angle. Init keeps the two argument
 * expressions, Execute evaluates them and stores the rotated result in a field, and Value returns
 * that field as a double, so Value is only meaningful after Execute has run.
 */
using core.script.expression;
using GameCore;
using core.process;
using core.unit;
using OBBENOR;
using core.skill;
using core.buff;
using System.Xml.Serialization;

namespace core.script.function
{
	[Document(Name = "RotateDirection", Prototype = "RotateDirection(var $dir, var $angle)",
		Description = "旋转角度", Return = "方向float",
		Parameters = "dir：原始方向，angle：角度",
		Example = "RotateDirection(GetUnitDirection($caster), 30)")]
	public class RotateDirection : IFunction
	{
		#region IExpression 成员

		public object Value
		{
			get { return (double)direction; }
		}

		#endregion

		#region IFunction 成员

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			float dir;
			rt.GetParam(parameters[0], out dir);

			int angle;
			rt.GetParam(parameters[1], out angle);

			direction= (float)dir;
			// A zero angle skips the vector round trip, so the input direction is returned as it
			// is.
			if (angle != 0)
			{
				// The direction is turned into a face vector, rotated around the origin, then
				// turned back into an angle.
				CGeometry2D.CPoint vec = CGeometry2D.GetFaceVecByAngle(dir);
				vec = vec.RotateByPoint(CGeometry2D.ZERO, angle);
				direction = CGeometry2D.GetAngleByFaceVec(vec);
			}
		}
		#endregion
		private IExpression[] parameters;
		private float direction;
	}
}
