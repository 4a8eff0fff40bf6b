/*
 * Builds an AttributeChangedTrigger from three script arguments: a unit, an EAttribute and a
 * script comparer function. Init only checks the count and keeps the expressions. Execute
 * evaluates them through the Runtime and wraps the comparer in a lambda. Value returns the trigger
 * built by the last Execute, or null before the first.
 */
using core.trigger;
using core.script.expression;
using core.buff;

namespace core.script.function
{
    /// <summary>
    /// 创建属性改变触发器，可以SkillFunction里面的辅助函数CreateAttributeTrigger(unit, attr, op, value)，其中op是比较操作符字符串
    /// </summary>
    [Document(Name = "CreateAttributeChangedTrigger", Prototype = "CreateAttributeChangedTrigger(var $unit, var $attr, var $comparer)",
        Description = "创建属性改变触发器，可以SkillFunction里面的辅助函数CreateAttributeTrigger(unit, attr, op, value)，其中op是比较操作符字符串",
        Return = "触发器对象", Parameters = "unit: 目标，attr: EAttribute属性枚举, comparer: 比较函数",
        Example = "CreateAttributeChangedTrigger($caster, EAttribute.ATTR_HP, <>(var $value){ return $value > 100; })")]
    public class CreateAttributeChangedTrigger : IFunction
    {
        private core.trigger.Trigger trigger;
        private IExpression[] parameters;


        public bool Init(core.script.expression.IExpression[] parameters)
        {
            if (parameters.Length != 3)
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

        public void Execute(core.script.Runtime rt)
        {
            GameCore.CUnit unit = null;
            rt.GetParam(parameters[0], out unit);

            EAttribute attr;
            rt.GetParam(parameters[1], out attr);

            IFunction comparer;
            rt.GetParam(parameters[2], out comparer);

            // The buff that is current when Execute runs is captured here, so every later comparer
            // call made by this trigger is passed that same buff, even after the manager's current
            // buff changes.
            IBuffWrapper buff = unit.Core.BuffManager.CurrentBuff;
            trigger = new AttributeChangedTrigger(unit, attr, value => unit.Core.BuffManager.CallFunction<bool>(buff, comparer, value));
        }
    }
}
