/*
 * Script function that adjusts the remaining time of one skill's cooldown, or of every cooldown
 * when the skill ID is 0, on a unit's CoolDownList, and returns whether that worked. Execute turns
 * the skill ID into a cooldown ID through SkillManager and passes the add and multiply values to
 * ModifyLeftTime.
 */
using core.script.expression;
using GameCore;
using core.process;
using core.unit;
using OBBENOR;
using core.skill;

namespace core.script.function
{
	/// <summary>
	/// 设置技能CD剩余时间
	/// </summary>
	[Document(Name = "SetSkillCDLeftTime", Prototype = "SetSkillCDLeftTime(var $unit, var $skillID, var $addTime, var $mulTime)",
		Description = "设置目标的技能CD剩余时间，最终CD = (当前CD + addTime) * mulTime",
		Return = "是否修改成功",
		Parameters = "unit：需要设置的目标；skillID：技能ID，0表示所有技能；addTime：增加的时间，0表示不变；mulTime：系数，1表示不变",
		Example = "SetSkillCDLeftTime($caster, 111, -1000, 1)")]
	public class SetSkillCDLeftTime : IFunction
	{
		#region IExpression 成员

		public object Value
		{
			get { return success; }
		}

		#endregion

		#region IFunction 成员

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length < 3 || parameters.Length > 4)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			success = false;

			CUnit unit = null;
			ushort skillID = 0;
			int addTime = 0;
			// Defaults of 0 and 1 leave the time unchanged under (current + addTime) * mulTime.
			// For example, 3000 with addTime -1000 and mulTime 1 gives 2000.
			float mulTime = 1;
			rt.GetParams<CUnit, ushort, int, float>(parameters, ref unit, ref skillID, ref addTime, ref mulTime);
			if (unit != null)
			{

				// cdID stays 0 when skillID is 0, which the Document attribute describes as all
				// skills.
				int cdID = 0;
				if (skillID != 0)
				{
					Skill skill = CSingletonCore.Instance().Core.SkillManager.Find(skillID);
					// An unknown skill ID is logged and ends the call with success still false.
					if (skill == null)
					{
						CLogProcessor.Instance().LOG_CRI("Skill {0} not found", skillID);
						return;
					}
					cdID = skill.CoolDownID;
				}

				CoolDownList cdList = unit.GetComponent(EUnitComponentType.CoolDownList) as CoolDownList;
				if (cdList != null)
					success = cdList.ModifyLeftTime(cdID, addTime, mulTime);
			}
		}

		#endregion


		private IExpression[] parameters;
		private bool success;
	}
}
