/*
 * Looks up a buff on a unit by its buff type and returns the wrapper. It returns null when the
 * unit is null, has no buff list or carries no buff of that type.
 */
using core.script.expression;
using core.buff;
using core.unit;
using GameCore;

namespace core.script.function
{
    //得到指定unit身上指定类型的buff
    [Document(
         Name = "GetBuffByType",
         Prototype = "GetBuffByType(var $unit, var $bufftype)",
         Description = "通过类型获得身上的buff对象",
         Return = "buff对象，身上没有这个buff时，返回null",
         Parameters="unit: 目标，bufftype: buff类型",
         Example = "var $b := GetBuffByType($target, 1)"
         )]
    public class GetBuffByType : IFunction
    {
        private IExpression[] parameters;
        private IBuffWrapper result;

        #region IFunction
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
                return false;

            this.parameters = parameters;

            return true;
        }

        public object Value
        {
            get { return result; }
        }

        public void Execute(Runtime rt)
        {
            // Cleared first so a failed lookup never returns the previous call's buff.
            result = null;
            CUnit unit;
            rt.GetParam(parameters[0], out unit);
            if (unit != null)
            {
                BuffList bl = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (bl != null)
                {
                    ushort buffid;
                    // The second argument is a type, read as ushort into buffid, and is only
                    // evaluated once the buff list exists.
                    rt.GetParam(parameters[1], out buffid);
                    result = bl.FindBuffByType(buffid);
                }
            }
        }
        #endregion
    }
}
