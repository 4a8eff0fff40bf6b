/*
 * Undoable script function that overrides the total and minimum time of one skill's cooldown on a
 * unit. Do looks up the skill to get its cooldown ID, stores the CoolDownList and that ID, and
 * calls SetCoolDown. Undo calls SetCoolDown again with -1 and 1, the same values Do starts from.
 * Clone copies only the list and the ID, and Value is not implemented.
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
	/// 设置技能冷却时间
	/// </summary>
	[Document(Name = "SetSkillCoolDown", Prototype = "SetSkillCoolDown(var $unit, var $skillID, var $totalTime, var $minTime)",
		Description = "设置目标的技能CD时间", Return = "是否修改成功",
		Parameters = "unit：需要设置的目标；skillID：技能ID；totalTime：CD总时间，小于0表示不变；minTime：最小CD时间，大于0表示不变",
		Example = "SetSkillCoolDown($caster, 111, -1, -5000)")]
	public class SetSkillCoolDown : UndoableFunction
	{
		#region IExpression 成员

		public override bool Init(IExpression[] parameters)
		{
			// skillID is required; totalTime and minTime are optional.
			if (parameters.Length < 2 || parameters.Length > 4)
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
			// cd and cdID are cleared first, so Undo does nothing when this Do stops early.
			cd = null;
			cdID = 0;

			CUnit unit = null;
			ushort skillID = 0;
			int totalTime = -1;
			int minTime = 1;
			rt.GetParams<CUnit, ushort, int, int>(parameters, ref unit, ref skillID, ref totalTime, ref minTime);
			if (unit != null)
			{
				// Unlike SetSkillCDSpeed, skillID 0 is looked up like any other ID; a skill that
				// is not found is logged and nothing is changed.
				Skill skill = CSingletonCore.Instance().Core.SkillManager.Find(skillID);
				if (skill == null)
				{
					CLogProcessor.Instance().LOG_CRI("Skill {0} not found", skillID);
					return;
				}
				cdID = skill.CoolDownID;

				cd = unit.GetComponent(EUnitComponentType.CoolDownList) as CoolDownList;
				if (cd != null)
					cd.SetCoolDown(cdID, totalTime, minTime);
			}
		}

		public override void Undo(Runtime rt)
		{
			if (cd != null)
				cd.SetCoolDown(cdID, -1, 1);
		}

		public override object Clone()
		{
			return new SetSkillCoolDown() { cd = this.cd, cdID = cdID };
		}
		#endregion

		private IExpression[] parameters;
		private CoolDownList cd;
		private int cdID;
	}
}
