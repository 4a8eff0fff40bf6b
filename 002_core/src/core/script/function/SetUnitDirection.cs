/*
 * Script function that turns a unit to a given facing by asking the core's PathMgr to rotate it,
 * rather than writing the direction to the unit. Nothing is kept between calls besides the
 * argument expressions, and Value is not implemented.
 */
using System;
using core.script.expression;
using GameCore;
using core.process;
using core.unit;
using OBBENOR;

namespace core.script.function
{
	[Document(Name = "SetUnitDirection", Prototype = "SetUnitDirection(var $unit, var $dir)",
		Description = "设置目标的面向",
		Parameters = "unit：要设置的目标，dir：需要的方向",
		Example = "SetUnitDirection($caster, GetUnitDirection($target))")]
	public class SetUnitDirection : IFunction
	{
		#region IExpression 成员

		public object Value
		{
			get { throw new NotImplementedException(); }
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
			CUnit unit;
			rt.GetParam(parameters[0], out unit);

			float dir;
			rt.GetParam(parameters[1], out dir);

			// The direction is read even when the unit is null; only the rotate request is
			// skipped.
			if (unit != null)
                unit.Core.PathMgr.RequestRotate(unit, dir, false);
		}
		#endregion
		private IExpression[] parameters;
	}
}
