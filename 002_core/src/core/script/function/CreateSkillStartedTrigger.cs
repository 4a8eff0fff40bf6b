/*
 * Builds a SkillStartedTrigger for one caster given as the script argument. Init accepts only a
 * single argument. Execute evaluates the caster and creates a trigger only for a non-null unit, so
 * Value stays null until an Execute receives a non-null caster.
 */
using core.script;
using core.script.expression;
using core.trigger;

namespace core.script.function
{
    /// <summary>
    /// 创建技能开始触发器
    /// </summary>
    [Document(Name = "CreateSkillStartedTrigger", Prototype = "CreateSkillStartedTrigger(var $caster)",
        Description = "创建技能开始触发器", Return = "触发器对象", Parameters = "caster: 施法者",
        Example = "CreateSkillStartedTrigger($caster)")]
    public class CreateSkillStartedTrigger : IFunction
    {
        private IExpression[] parameters;
        private core.trigger.Trigger trigger;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public object Value
        {
            get { return trigger; }
        }

        public void Execute(Runtime rt)
        {
            GameCore.CUnit caster;
            rt.GetParam(parameters[0], out caster);

            if (caster != null)
            {
                trigger = new SkillStartedTrigger(caster);
            }
        }
    }
}
