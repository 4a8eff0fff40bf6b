/*
 * Builds a BeKilledTrigger watching one unit given as the single script argument. Init rejects any
 * other count. Execute resets the result, evaluates the unit and creates the trigger only when it
 * is non-null, so Value is null for a null unit.
 */
using core.script;
using core.script.expression;
using core.trigger;

namespace core.script.function
{
    /// <summary>
    /// 创建被杀死触发器, 可用数据：$data.Killer，杀手，$data.Body，死者
    /// </summary>
    [Document(Name = "CreateBeKilledTrigger", Prototype = "CreateBeKilledTrigger(var $body)",
        Description = "创建被杀死触发器, 可用数据：$data.Killer，杀手，$data.Body，死者", Return = "触发器对象",
        Parameters = "body: 被杀对象", Example = "CreateBeKilledTrigger($target)")]
    public class CreateBeKilledTrigger : IFunction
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
            trigger = null;

            GameCore.CUnit body;
            rt.GetParam(parameters[0], out body);

            if (body != null)
            {
                // Unlike the healing and damage triggers, this one takes the unit directly rather
                // than its attribute component.
                trigger = new BeKilledTrigger(body);
            }
        }
    }
}
