/*
 * Builds a BeforeBeDamagedTrigger for the unit about to take damage, given as the one script
 * argument. Execute resets the result, evaluates the unit and hands the trigger that unit's
 * IAttributes component; with a null unit or no such component Value stays null. Clear also drops
 * the result without touching the stored argument expressions, so the same instance can run
 * Execute again.
 */
using core.script;
using core.script.expression;
using core.trigger;

namespace core.script.function
{
    /// <summary>
    /// 创建受到伤害前触发器，触发时的$data数据包含4个内容：$data.DamageValue是伤害值（可修改）$data.Type是伤害类型$data.PresentID是表现id$data.SkillResult是技能结果
    /// </summary>
    [Document(Name = "CreateBeforeBeDamagedTrigger", Prototype = "CreateBeforeBeDamagedTrigger(var $atkee)",
        Description = "创建受到伤害前触发器，触发时的$data数据包含4个内容：$data.DamageValue是伤害值（可修改）$data.Type是伤害类型$data.PresentID是表现id$data.SkillResult是技能结果", Return = "触发器对象",
        Parameters = "atkee: 收到伤害的目标", Example = "CreateBeforeBeDamagedTrigger($target)")]
    public class CreateBeforeBeDamagedTrigger : IFunction
    {
        private IExpression[] parameters;
        private core.trigger.Trigger trigger;

        public void Clear()
        {
            trigger = null;
        }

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
            // Cleared before the lookups so each run reports only its own outcome.
            trigger = null;

            GameCore.CUnit atkee;
            rt.GetParam(parameters[0], out atkee);

            if (atkee != null)
            {
                var attrComp = atkee.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
                if (attrComp != null)
                {
                    trigger = new BeforeBeDamagedTrigger(attrComp);
                }
            }
        }
    }
}
