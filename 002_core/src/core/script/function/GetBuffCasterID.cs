/*
 * Returns the ID of the unit that added a given buff, taken from the wrapper's AddByUnitID.
 */
using core.script.expression;
using core.buff;
using GameCore;

namespace core.script.function
{
    //得到Buff加载者ID
    [Document(
         Name = "GetBuffCasterID",
         Prototype = "GetBuffCasterID(var $buff)",
         Description = "获得添加Buff对象的UnitID",
         Return = "unit ID",
         Parameters="buff: buff对象",
         Example = "GetBuffCasterID($buff)"
         )]
    public class GetBuffCasterID : IFunction
    {
        private IExpression[] parameters;
        /// <summary>
        /// Held as uint and boxed as uint by Value, the same type as the casterid arguments of
        /// DOTBuffOwner and GetUnitsByBuffID.
        /// </summary>
        private uint result;

        #region IFunction
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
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
            // Reset first so a null buff argument yields 0 instead of the previous call's ID.
            result = 0;

            IBuffWrapper buff;
            rt.GetParam(parameters[0], out buff);
            if (buff != null)
            {
                result = buff.AddByUnitID;
            }
        }
        #endregion
    }
}
