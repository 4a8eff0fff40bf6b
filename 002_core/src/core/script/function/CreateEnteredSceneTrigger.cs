/*
 * Builds an EnteredSceneTrigger from a unit and an optional map id. Init accepts one or two
 * arguments. Execute evaluates the unit, reads the map id only when a second argument exists, and
 * always constructs a new trigger, so Value is non-null after any Execute.
 */
using core.script;
using core.script.expression;
using core.trigger;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 创建进入场景触发器
    /// </summary>
    [Document(Name = "CreateEnteredSceneTrigger", Prototype = "CreateEnteredSceneTrigger(var $unit, [mapid])", Description = "创建进入场景触发器",
        Return = "触发器对象", Parameters = "unit: 目标，mapid: 可选，目标地图ID", Example = "CreateEnteredSceneTrigger($target)")]
    public class CreateEnteredSceneTrigger : IFunction
    {
        private IExpression[] parameters;
        private core.trigger.Trigger trigger;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1 && parameters.Length != 2)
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
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);

            // With only the unit given the map id stays 0, e.g. CreateEnteredSceneTrigger($target)
            // passes mapid 0.
            ushort mapid = 0;
            if (parameters.Length >= 2)
            {
                rt.GetParam(parameters[1], out mapid);
            }

            trigger = new EnteredSceneTrigger(unit, mapid);
        }
    }
}
