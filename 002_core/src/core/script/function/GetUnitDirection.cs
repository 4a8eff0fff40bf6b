/*
 * Script function returning the facing angle of a unit, read from its Position.FaceTo.
 */
using core.script.expression;
using core.unit;
using core.skill;
using static GameCore.CGeometry2D;
using GameCore;

namespace core.script.function
{
    [Document(Name = "GetUnitDirection", Prototype = "GetUnitDirection(var $unit)", Description = "获得指定目标的面向", Return = "方向float", Parameters = "unit：需要获得面向的目标", Example = "GetUnitDirection($caster)")]
    public class GetUnitDirection : IFunction
    {
        private CUnit unit;
        private float dir;

        /// <summary>
        /// Stored by Init after it checks for exactly one argument, and evaluated again on each
        /// Execute.
        /// </summary>
        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            // 获取参数
            rt.GetParam<CUnit>(parameters[0], out this.unit);

            // A null unit returns without touching dir, so Value then holds the direction from the
            // last call that found a unit, or zero before any.
            if (unit == null)
            {
                return;
            }

            dir = unit.Position.FaceTo;
        }

        public object Value
        {
            get { return dir; }
        }
    }
}
