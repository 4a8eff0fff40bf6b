/*
 * Builds an AttributeChangingTrigger whose condition is a script function given the old and new
 * attribute values. Init checks for exactly three arguments. Execute reads unit, attribute and
 * comparer in one GetParams call, and creates a trigger only for a non-null unit and an attribute
 * below ATTR_END. Each trigger's callback goes through Condition, which forwards to the buff
 * manager's CallFunction with the buff captured when that trigger was made. Clear drops the last
 * trigger so Value returns null.
 */
using core.script;
using core.script.expression;
using core.trigger;
using System;

namespace core.script.function
{
    /// <summary>
    /// 创建属性改变前触发器，$data可选数据：$data.Unit属性拥有者，$data.AttribyteType属性类型，$data.OldValue属性修改前值，$data.NewValue属性修改后值（可修改），$data.Cancel是否取消改变（可修改）
    /// </summary>
    [Document(Name = "CreateAttributeChangingTrigger", Prototype = "CreateAttributeChangingTrigger(var $unit, var $attr, var $comparer)",
        Description = "创建属性改变前触发器，$data可选数据：$data.Unit属性拥有者，$data.AttribyteType属性类型，$data.OldValue属性修改前值，$data.NewValue属性修改后值（可修改），$data.Cancel是否取消改变（可修改）",
        Return = "触发器对象", Parameters = "unit: 目标，attr: EAttribute属性枚举, comparer: 比较函数",
        Example = "CreateAttributeChangingTrigger($caster, EAttribute.ATTR_HP, <>(var $old, var $new){ return $new <= 100; })")]
    public class CreateAttributeChangingTrigger : IFunction
    {
        private core.trigger.Trigger trigger;
        private IExpression[] parameters;
        /// <summary>
        /// Hold the latest Execute's values; each trigger's callback keeps its own copy.
        /// </summary>
        private IFunction comparer;
        private core.buff.IBuffWrapper buff;

        public void Clear()
        {
            trigger = null;
        }

        public bool Init(IExpression[] parameters)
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

        public void Execute(Runtime rt)
        {
            GameCore.CUnit unit = null;
            // Starting at ATTR_END makes the range check below fail if GetParams does not assign
            // the attribute.
            EAttribute attr = EAttribute.ATTR_END;
            rt.GetParams(parameters, ref unit, ref attr, ref comparer);

            if (unit != null && attr < EAttribute.ATTR_END)
            {
                buff = unit.Core.BuffManager.CurrentBuff;
                IFunction triggerComparer = comparer;
                core.buff.IBuffWrapper triggerBuff = buff;
                trigger = new AttributeChangingTrigger(unit, attr, (oldValue, newValue) => Condition(triggerComparer, triggerBuff, oldValue, newValue));
            }
        }

        /// <summary>
        /// A null comparer makes Condition return true for any old and new values; otherwise the
        /// comparer's bool result, called with the captured buff and both values, decides.
        /// </summary>
        private bool Condition(IFunction comparer, core.buff.IBuffWrapper buff, int oldValue, int newValue)
        {
            if (comparer == null)
            {
                return true;
            }

            return GameCore.CSingletonCore.Instance().Core.BuffManager.CallFunction<bool>(buff, comparer, oldValue, newValue);
        }
    }
}
