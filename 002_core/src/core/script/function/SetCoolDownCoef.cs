/*
 * Undoable script function that adds a pair of cooldown coefficients to a unit's CoolDownList and
 * removes the same pair on undo. Do stores the list and both coefficients in fields, and Undo
 * passes those same values to RemoveCoolDownCoef, so the pair given to add and remove always
 * matches. Clone copies the list and both values. Value is not implemented.
 */
using System;
using core.script.expression;
using GameCore;
using core.process;
using core.unit;
using OBBENOR;
using core.skill;

namespace core.script.function
{
	/// <summary>
	/// 设置冷却时间系数
	/// </summary>
	[Document(Name = "SetCoolDownCoef", Prototype = "SetCoolDownCoef(var $unit, var $cdCoef, var $minCDCoef)",
		Description = "设置目标的技能CD时间系数", Return = "是否修改成功",
		Parameters = "unit：需要设置的目标；cdCoef：CD总时间系数，1表示不变；minCDCoef：最小CD时间系数，1表示不变",
		Example = "SetCoolDownCoef($caster, 0.5, 1)")]
	public class SetCoolDownCoef : UndoableFunction
	{
		#region IExpression 成员

		public override bool Init(IExpression[] parameters)
		{
			if (parameters.Length < 2 || parameters.Length > 3)
				return false;

			this.parameters = parameters;
			return true;
		}

		public override object Value
		{
			get { throw new NotImplementedException(); }
		}

		#endregion

		#region UndoableFunction 成员

		public override void Do(Runtime rt)
		{
			// cd is cleared first, so Undo does nothing when this Do finds no unit or no
			// CoolDownList.
			cd = null;

			CUnit unit = null;
			// Both coefficients start at 1 on each Do; the Document attribute describes 1 as
			// leaving the cooldown unchanged.
			totalTime = 1;
			minTime = 1;
			rt.GetParams(parameters, ref unit, ref totalTime, ref minTime);
			if (unit != null)
			{
				cd = unit.GetComponent(EUnitComponentType.CoolDownList) as CoolDownList;
				if (cd != null)
					cd.AddCoolDownCoef(totalTime, minTime);
			}
		}

		public override void Undo(Runtime rt)
		{
			if (cd != null)
				cd.RemoveCoolDownCoef(totalTime, minTime);
		}

		public override object Clone()
		{
			return new SetCoolDownCoef() { cd = cd, totalTime = totalTime, minTime = minTime };
		}

		#endregion

		private IExpression[] parameters;
		private CoolDownList cd;
		private float totalTime = 1;
		private float minTime = 1;
	}
}
