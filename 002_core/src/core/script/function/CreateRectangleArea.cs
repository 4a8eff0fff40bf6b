/*
 * Builds a rectangular area from a center, a direction angle, a length and a width. Execute reads
 * all four as script values and constructs a RectangleArea, which Value returns.
 */
using System;
using core.script.expression;
using core.script.statement;
using OBBENOR;
using core.unit;
using core.skill;
using core.trigger;
using core.area;

namespace core.script.function
{
	[Document(Name = "CreateRectangleArea", Prototype = "CreateRectangleArea(var $center, var $dir, var $length, var $width)",
		Description = "创建矩形区域",	Return = "区域对象",
		Parameters = "center: 圆心(在长边中间)，dir: 方向，length: 长，width: 宽",
		Example = "CreateRectangleArea(GetUnitPos($caster), GetUnitDirection($caster), 10, 20)")]
	public class CreateRectangleArea : IFunction
	{
		/// <summary>
		/// This field is public, so the last area built can also be read directly from the object.
		/// </summary>
		public IArea area;

		private IExpression[] parameters;

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 4)
			{
                return false;
            }
            this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			FloatVector3 center;
			rt.GetParam(parameters[0], out center);

			Double dir;
			rt.GetParam(parameters[1], out dir);

			Double length;
			rt.GetParam(parameters[2], out length);

			Double width;
			rt.GetParam(parameters[3], out width);

			// The width is truncated to int while the length stays float; for example, a width of
			// 20.7 becomes 20.
			this.area = new RectangleArea(center, (float)dir, (float)length, (int)width);
		}

		#region IExpression Members

		public object Value
		{
			get { return this.area; }
		}

		#endregion
	}
}
