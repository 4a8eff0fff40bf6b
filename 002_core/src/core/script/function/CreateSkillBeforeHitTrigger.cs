/*
 * Builds a SkillBeforeHitTrigger for the attacking caster, given as the single script argument.
 * Init accepts only one argument. Execute evaluates the caster and constructs the trigger only
 * when it is non-null, passing the unit itself. Value returns the trigger, which is null until an
 * Execute sees a non-null caster.
 */
using core.script;
using core.script.expression;
using core.trigger;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 创建攻击前触发器，攻击后会回滚效果
    /// </summary>
    [Document(Name = "CreateSkillBeforeHitTrigger", Prototype = "CreateSkillBeforeHitTrigger(var $caster)",
        Description = "创建攻击前触发器，攻击后会回滚效果", Return = "触发器对象", Parameters = "caster: 施法者", Example = "CreateSkillBeforeHitTrigger($caster)")]
    public class CreateSkillBeforeHitTrigger : IFunction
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
            CUnit unit;
            rt.GetParam(parameters[0], out unit);

            if (unit != null)
            {
                trigger = new SkillBeforeHitTrigger(unit);
            }
        }
    }
}
