/*
 * Builds a KillUnitTrigger for the unit doing the killing, given as the one script argument. Init
 * rejects any other count. Execute clears the previous trigger, evaluates the killer and creates a
 * trigger only for a non-null unit, so Value is null when the killer is null.
 */
using core.script;
using core.script.expression;
using core.trigger;

namespace core.script.function
{
    /// <summary>
    /// 创建杀死单位触发器
    /// </summary>
    [Document(Name = "CreateKillUnitTrigger", Prototype = "CreateKillUnitTrigger(var $killer)", Description = "创建杀死单位触发器",
        Return = "触发器对象", Parameters = "killer: 杀手",
        Example = "CreateKillUnitTrigger($target)")]
    public class CreateKillUnitTrigger : IFunction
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

            GameCore.CUnit killer;
            rt.GetParam(parameters[0], out killer);

            if (killer != null)
            {
                trigger = new KillUnitTrigger(killer);
            }
        }
    }
}
