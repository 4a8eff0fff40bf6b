/*
 * Spends a caster's skill energy. Execute reads the caster and a UInt16 id, finds the caster's
 * LearnedSkill component, and has that component consume SP for the id.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.unit;
using core.skill;
using GameCore;

namespace core.script.function
{
	[Document(Name = "ConsumeSP",
	Prototype = "ConsumeSP(var $caster, var $skillID)",
	Description = "消耗技能能量",
	Parameters = "caster: 施法者，skillID: 技能ID",
	Example = "ConsumeSP($caster, 100)")]
	public class ConsumeSP : IFunction
	{
		private IExpression[] parameters;
		
		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2)
			{
				return false;
			}
			
			this.parameters = parameters;
			
			return true;
		}
		
		public void Execute(Runtime rt)
		{
			CUnit caster;
			rt.GetParam(parameters[0], out caster);
			UInt16 skillLvID;
			rt.GetParam(parameters[1], out skillLvID);

            LearnedSkill learnedSkill = caster.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
			// A caster without a LearnedSkill component is left unchanged.
			if (learnedSkill != null)
			{
				learnedSkill.ConsumeSP(skillLvID);
			}
		}

		#region IExpression Members

		/// <summary>
		/// Reading Value throws NotImplementedException, so this call produces no result.
		/// </summary>
		public object Value
		{
			get { throw new NotImplementedException(); }
		}

		#endregion
	}
}
