/*
 * Looks up a buff on a unit by its buff ID and returns the wrapper. It returns null when the unit
 * is null, has no buff list or lacks that buff.
 */
using core.script.expression;
using core.buff;
using core.unit;
using GameCore;

namespace core.script.function
{
    //得到指定unit身上指定ID的buff
    [Document(
         Name = "GetBuffByID",
         Prototype = "GetBuffByID(var $unit, var $buffid)",
         Description = "通过ID获得身上的buff对象",
         Return = "buff对象，身上没有这个buff时，返回null",
         Parameters="unit: 目标，buffid: buff ID",
         Example = "var $b := GetBuffByID($target, 1)"
         )]
    public class GetBuffByID : IFunction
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
                // Units without a BuffList component give null.
                BuffList bl = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (bl != null)
                {
                    ushort buffid;
                    // The ID argument is only evaluated once the unit and its buff list are known
                    // to exist.
                    rt.GetParam(parameters[1], out buffid);
                    result = bl.FindBuffByID(buffid);
                }
            }
        }
        #endregion
    }
}
