/*
 * Builds a BeHealedTrigger for one script argument, the unit being healed. Init requires exactly
 * one argument. Execute clears the previous result, evaluates the unit and passes its attribute
 * component, not the unit itself, to the trigger. Value returns that trigger, or null when the
 * unit is null or has no IAttributes component.
 */
using core.script;
using core.script.expression;
using core.trigger;
using core.unit;

namespace core.script.function
{
    /// <summary>
    /// 创建被治疗触发器，触发时的$data数据包含四个内容：$data.Healer是治疗者；$data.HealValue是治疗值；$data.HealSource是治疗来源，可以是技能EHealSource.Skill，或者Buff EHealSource.Buff；$data.SourceID是技能或者Buff的ID
    /// </summary>
    [Document(Name = "CreateBeHealedTrigger", Prototype = "CreateBeHealedTrigger(var $patient)",
        Description = "创建被治疗触发器，触发时的$data数据包含四个内容：$data.Healer是治疗者；$data.HealValue是治疗值；$data.HealSource是治疗来源，可以是技能EHealSource.Skill，或者Buff EHealSource.Buff；$data.SourceID是技能或者Buff的ID",
        Return = "触发器对象", Parameters = "patient: 被治疗的目标", Example = "CreateBeHealedTrigger($target)")]
    public class CreateBeHealedTrigger : IFunction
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
            // Reset first so a failed lookup below leaves Value null rather than the trigger from
            // an earlier Execute.
            trigger = null;

            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);

            if (unit != null)
            {
                // The as-cast yields null when the component is not an IAttributes, which skips
                // creating the trigger.
                var attrComp = unit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
                if (attrComp != null)
                {
                    trigger = new BeHealedTrigger(attrComp);
                }
            }
        }
    }
}
