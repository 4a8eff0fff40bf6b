/*
 * Returns the unit that carries a buff, read from the wrapper's Owner, or null when the buff
 * argument is null.
 */
using core.script.expression;
using core.buff;
using GameCore;

namespace core.script.function
{
    //得到Buff的拥有者
    [Document(
         Name = "GetBuffOwner",
         Prototype = "GetBuffOwner(var $buff)",
         Description = "获得Buff对象的拥有者",
         Return = "unit对象",
         Parameters="buff: buff对象",
         Example = "GetBuffOwner($buff)"
         )]
    public class GetBuffOwner : IFunction
    {
        private IExpression[] parameters;
        private CUnit owner;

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
            get { return owner; }
        }

        public void Execute(Runtime rt)
        {
            // Reset first so a null buff argument gives null instead of the previous call's unit.
            owner = null;

            IBuffWrapper buff;
            rt.GetParam(parameters[0], out buff);
            if (buff != null)
            {
                // This is the carrier, not the adder; GetBuffCasterID gives the adder's ID.
                owner = buff.Owner;
            }
        }
        #endregion
    }
}
