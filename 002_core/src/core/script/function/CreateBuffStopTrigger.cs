/*
 * Builds a BuffStoppedTrigger for a unit's BuffList, filtered by buff id and type. Init accepts
 * only three arguments. Execute resets the result, evaluates the unit, and reads id and type only
 * after the BuffList component is found. A null unit or a missing component leaves Value null and
 * the last two arguments unevaluated.
 */
using core.buff;
using core.script;
using core.script.expression;
using core.trigger;

namespace core.script.function
{
    /// <summary>
    /// 创建buff结束（不存在）触发器
    /// </summary>
    [Document(Name = "CreateBuffStopTrigger", Prototype = "CreateBuffStopTrigger(var $unit, var $id, var $type)",
        Description = "创建buff结束（不存在）触发器", Return = "触发器对象", Parameters = "unit: 目标，id: buff的id（0表示所有）；type: buff的类型（0表示所有）",
        Example = "CreateBuffStopTrigger($target, 0, 1)")]
    public class CreateBuffStopTrigger : IFunction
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
                    // The type is read as a ushort here; per the documented arguments, 0 for id or
                    // type matches every buff.
                    ushort type;
                    rt.GetParam(parameters[2], out type);

                    trigger = new BuffStoppedTrigger(buffcomp, id, type);
                }
            }
        }
    }
}
