/*
 * Script function returning the coordinate of a unit as a FloatVector3, read from its Position.
 */
using core.script.expression;
using core.unit;
using core.skill;
using static GameCore.CGeometry2D;
using GameCore;

namespace core.script.function
{
    [Document(Name = "GetUnitPos", Prototype = "GetUnitPos(var $unit)", Description = "获得指定目标的位置", Return = "位置信息FloatVector3", Parameters = "unit：需要获得位置的目标", Example = "GetUnitPos($caster)")]
    public class GetUnitPos : IFunction
    {
        private CUnit unit;
        private FloatVector3 pos;

        /// <summary>
        /// Stored by Init after it checks for exactly one argument, and evaluated afresh on every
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

            // A null unit leaves pos untouched, so Value then repeats the last stored position, or
            // the default vector before any call that found a unit.
            if (unit == null)
            {
                return;
            }

            pos = unit.Position.Coordinate;
        }

        public object Value
        {
            get { return pos; }
        }
    }
}
