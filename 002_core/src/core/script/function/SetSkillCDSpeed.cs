/*
 * Undoable script function that changes how fast a unit's cooldown recovers, for one skill or,
 * with skill ID 0, for all skills. Do records the CoolDownList, the cooldown ID and the speed in
 * fields and calls SpeedCoolDown with false. Undo calls it with the same ID and speed and true.
 * Clone copies these three fields, and Value is not implemented.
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
	/// 设置技能CD恢复速率
	/// </summary>
	[Document(Name = "SetSkillCDSpeed", Prototype = "SetSkillCDSpeed(var $unit, var $skillID, var $speed)",
		Description = "设置目标的技能CD恢复速率", Return = "是否修改成功",
		Parameters = "unit：需要设置的目标；skillID：技能ID，0代表针对所有技能；speed：CD恢复速率，0-1.0减速，1.0-∞加速",
		Example = "SetSkillCDSpeed($caster, 111, 1.6)")]
	public class SetSkillCDSpeed : UndoableFunction
	{
		#region IExpression 成员

		public override bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 3)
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
			// cd and cdID are cleared first, so Undo does nothing when this Do returns before
			// finding a CoolDownList.
			cd = null;
			cdID = 0;

			CUnit unit = null;
			ushort skillID = 0;
			float speed = 1;
			rt.GetParams(parameters, ref unit, ref skillID, ref speed);
            this.speed = speed;
			// A speed of 0 or below is logged and ignored; cd is still null, so Undo has nothing
			// to reverse.
			if (speed <= 0)
			{
				CLogProcessor.Instance().LOG_CRI("SetSkillCDSpeed Skill {0} Speed < 0", skillID);
				return;
			}

			if (unit != null)
			{
				cd = unit.GetComponent(EUnitComponentType.CoolDownList) as CoolDownList;
				if (cd == null)
					return;

				// With skillID 0 no lookup happens and cdID stays 0.
				if (skillID != 0)
				{
					Skill skill = CSingletonCore.Instance().Core.SkillManager.Find(skillID);
					if (skill == null)
					{
						CLogProcessor.Instance().LOG_CRI("Skill {0} not found", skillID);
						return;
					}
					cdID = skill.CoolDownID;
				}

				bool result = cd.SpeedCoolDown(cdID, speed, false);
			}
		}

		public override void Undo(Runtime rt)
		{
			if (cd != null)
				cd.SpeedCoolDown(cdID, speed, true);
		}

		public override object Clone()
		{
			return new SetSkillCDSpeed() { cd = this.cd, cdID = cdID, speed = speed };
		}

		#endregion

		private IExpression[] parameters;
		private float speed = 1.0f;
		private CoolDownList cd;
		private int cdID;
	}
}
