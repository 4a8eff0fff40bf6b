/*
 * Builds a BuffStartingTrigger that watches a unit's BuffList for buffs about to take effect,
 * filtered by id and type. Init requires three arguments. Execute clears the previous result, then
 * evaluates the unit. Id and type are read only once the BuffList component is found, so with a
 * null unit or no component they go unevaluated and Value is null.
 */
using core.buff;
using core.script;
using core.script.expression;
using core.trigger;

namespace core.script.function
{
    /// <summary>
    /// 创建buff开始效果前触发器
    /// </summary>
    [Document(Name = "CreateBuffStartingTrigger", Prototype = "CreateBuffStartingTrigger(var $unit, var $id, var $type)",
        Description = "创建buff开始效果前触发器", Return = "触发器对象", Parameters = "unit: 目标，id: buff的id（0表示所有）；type: buff的类型（0表示所有）",
        Example = "CreateBuffStartingTrigger($target, 0, 1)")]
    public class CreateBuffStartingTrigger : IFunction
    {
        private IExpression[] parameters;
        private core.trigger.Trigger trigger;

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
            trigger = null;

            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);

            if (unit != null)
            {
                var buffcomp = unit.GetComponent(core.unit.EUnitComponentType.BuffList) as BuffList;
                if (buffcomp != null)
                {
                    ushort id;
                    rt.GetParam(parameters[1], out id);
                    uint type;
                    rt.GetParam(parameters[2], out type);

                    // The id is read as a ushort and the type as a uint; per the documented
                    // arguments, 0 for either matches all buffs.
                    trigger = new BuffStartingTrigger(buffcomp, id, type);
                }
            }
        }
    }
}
