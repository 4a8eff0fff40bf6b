/*
 * Script function that heals a target through its IAttributes.Heal and returns the HP change
 * through Value. Execute resets that change to 0 first and does nothing during the server stage of
 * a skill cast. It then picks the heal source, where a current buff takes precedence over the
 * skill being cast.
 */
using System;
using core.script.expression;
using GameCore;
using core.process;
using core.unit;
using OBBENOR;
using core.skill;
using core.buff;

namespace core.script.function
{
	/// <summary>
	/// 治疗目标
	/// </summary>
	[Document(Name = "SkillHeal", Prototype = "SkillHeal(var $caster, var $target, var $healValue, var $presentID)",
		Description = "治疗目标", Return = "目标的HP变化",
		Parameters = "caster: 施法者，target: 被治疗目标，healValue: 治疗值，presentID: 表现ID",
		Example = "SkillHeal($caster, $target, 100, 110)")]
	public class SkillHeal : IFunction
	{
		#region IFunction 成员

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 4)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			// Reset before any early return, so Value is 0 whenever no heal is applied.
			hpChanged = 0;

			core.process.Process cur = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			if (cur is CastSkillProcess && (cur as CastSkillProcess).Stage == SkillSource.Server)
				return;

			CUnit caster = null;
			CUnit target = null;
			int healValue = 0;
			int presentID = 0;
			rt.GetParams<CUnit, CUnit, int, int>(parameters, ref caster, ref target, ref healValue, ref presentID);
			// Both caster and target are needed; the caster is passed on to Heal.
			if (caster == null || target == null)
				return;

			core.unit.IAttributes attrs = target.GetComponent(EUnitComponentType.Attribute) as core.unit.IAttributes;
			if (attrs == null)
				return;

			// The source defaults to Skill with ID 0. A current buff switches it to Buff with the
			// buff's ID; otherwise a running skill cast supplies its skill ID.
			EHealSource source = EHealSource.Skill;
			ushort sourceID = 0;
			IBuffWrapper buffWrapper = CSingletonCore.Instance().Core.BuffManager.CurrentBuff;
			if (buffWrapper != null)
			{
				source = EHealSource.Buff;
				sourceID = buffWrapper.Buff.ID;
			}
			else if (cur is CastSkillProcess)
			{
				sourceID = (cur as CastSkillProcess).Skill.ID;
			}

			hpChanged = attrs.Heal(healValue, caster, source, sourceID, presentID);
		}

		#endregion

		#region IExpression 成员

		public object Value
		{
			get { return hpChanged; }
		}

		#endregion

		private int hpChanged;
		private IExpression[] parameters;
	}
}
