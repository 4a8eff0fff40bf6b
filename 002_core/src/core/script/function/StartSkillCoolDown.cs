/*
 * Script function that starts a skill's own cooldown and its shared cooldown on a unit's
 * CoolDownList. Execute looks up the skill by ID and calls StartCoolDown twice: once with the
 * cooldown ID and the given times, and once with the shared cooldown ID and its duration. Value
 * and GenericValue are not implemented.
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
    [Document(Name = "StartSkillCoolDown", Prototype = "StartSkillCoolDown(var $caster, var $id, var $leftTime = 0, var $totalTime = 0)",
        Description = "开始目标的技能CD", Parameters = "caster: 目标；id: 技能ID；leftTime: CD剩余时间，0表示和总时间一样；totalTime: CD总时间，0表示读取配置",
        Example = "StartSkillCoolDown($caster, 101)")]
    public class StartSkillCoolDown : IFunction
    {
		public void Clear() { }
		#region IFunction 成员

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length < 2 || parameters.Length > 4)
				return false;

			this.parameters = parameters;
			return true;
		}

        public void Execute(Runtime rt)
        {
			CUnit caster = null;
			ushort id = 0;
			int leftTime = 0;
			int totalTime = 0;
			// leftTime and totalTime start at 0, which the Document attribute describes as the
			// same as the total time and read from configuration.
			rt.GetParams<CUnit, ushort, int, int>(parameters, ref caster, ref id, ref leftTime, ref totalTime);

            Skill skill = caster.Core.SkillManager.Find(id);
			if (skill != null)
			{
				core.skill.CoolDownList cdList = caster.GetComponent(EUnitComponentType.CoolDownList) as core.skill.CoolDownList;
				if (cdList != null)
				{
					cdList.StartCoolDown(skill.CoolDownID, totalTime, leftTime);
					// The shared cooldown receives leftTime only when leftTime is below the shared
					// duration, otherwise 0. For example, shared 5000 with leftTime 2000 passes
					// 2000, and leftTime 8000 passes 0.
					cdList.StartCoolDown(skill.SharedCoolDownID, skill.SharedCoolDown, skill.SharedCoolDown > leftTime ? leftTime : 0);
				}
			}
		}

		#endregion
		#region IExpression 成员

		public object GenericValue
		{
			get { throw new NotImplementedException(); }
		}

		public object Value
		{
			get { throw new NotImplementedException(); }
		}

		#endregion

		private IExpression[] parameters;
    }
}
