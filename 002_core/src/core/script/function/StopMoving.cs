/*
 * Script function that halts a unit's movement by calling StopSkillCharge on its UnitAiMgr, the AI
 * manager's call for ending a skill charge. Value is not implemented.
 */
using System;
using core.script.expression;
using GameCore;
using core.skill;
using core.process;
using core.unit;
using OBBENOR;

namespace core.script.function
{
    [Document(Name = "StopMoving", Prototype = "StopMoving(var $target)",
        Description = "目标停止移动", Parameters = "target: 目标",
		Example = "StopMoving($caster)")]
    public class StopMoving : IFunction
    {
		#region IFunction 成员

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
				return false;

			this.parameters = parameters;
			return true;
		}

        public void Execute(Runtime rt)
        {
            CUnit target = null;
            rt.GetParams(parameters, ref target);

            // A null target, or one without a UnitAiMgr, is ignored.
            if (target == null || target.UnitAiMgr == null)
                return;
            target.UnitAiMgr.StopSkillCharge();
        }

        #endregion
		#region IExpression 成员

		public object Value
		{
			get { throw new NotImplementedException(); }
		}

		#endregion

		private IExpression[] parameters;
    }
}
