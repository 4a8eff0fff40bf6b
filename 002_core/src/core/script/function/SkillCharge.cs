/*
 * Script function that starts a charge of a caster toward a target by posting a SkillChargeMessage
 * to the core's MessageDispatcher. Execute reads five required and two optional arguments and
 * multiplies time values by 33. It posts only when there is a caster and either a target or the
 * free charge type. Value is not implemented.
 */
using System;
using core.script.expression;
using GameCore;
using core.process;
using core.skill;
using core.unit;

namespace core.script.function
{
	/// <summary>
	/// 技能冲锋
	/// </summary>
	[Document(Name = "SkillCharge", Prototype = "SkillCharge(var $caster, var $target, var $checkBBox, var $timeOrSpeed, var $skillID, var $type, var $maxTime)",
		Description = "技能冲锋",
		Parameters = "caster: 施法者，target: 冲向的目标，checkBBox: 是否冲到边缘，timeOrSpeed: 时间或者速度，skillID: 冲到目标时放的技能，" +
						"type: 冲锋类型（定时或者定速），maxTime: 最大时间",
		Example = "SkillCharge($caster, $target, true, 100, 1001, ESkillChargeType.ESCT_SPEED, 1000)")]
	public class SkillCharge : IFunction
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
			if (parameters.Length < 5 || parameters.Length > 7)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			CUnit caster;
			rt.GetParam(parameters[0], out caster);

			CUnit target;
			rt.GetParam(parameters[1], out target);

			bool checkBBox;
			rt.GetParam(parameters[2], out checkBBox);

			float timeOrSpeed;
			rt.GetParam(parameters[3], out timeOrSpeed);

			ushort skillID;
			rt.GetParam(parameters[4], out skillID);

			// Without a sixth argument the charge is speed based.
			ESkillChargeType type = ESkillChargeType.ESCT_SPEED;
			if (parameters.Length >= 6)
				rt.GetParam(parameters[5], out type);

			// maxTime stays -1 when it is not given; a given value is multiplied by 33, e.g. 30
			// becomes 990.
			float maxTime = -1;
			if (parameters.Length >= 7)
			{
				rt.GetParam(parameters[6], out maxTime);
				maxTime *= 33f;
			}

			// Only the time type scales timeOrSpeed, e.g. 10 becomes 330; speed and free values
			// pass through unchanged.
			if (type == ESkillChargeType.ESCT_TIME)
				timeOrSpeed *= 33f;

			if (caster != null)
			{
				// ESCT_FREE lets the charge be posted with a null target.
				if(target != null || type == ESkillChargeType.ESCT_FREE)
				{
					SkillChargeMessage msg = new SkillChargeMessage(caster, target, skillID, checkBBox, timeOrSpeed, type, maxTime);
					caster.Core.MessageDispatcher.PostMessage(msg);
				}
			}
			 
		}

		#endregion

		private IExpression[] parameters;
	}
}
