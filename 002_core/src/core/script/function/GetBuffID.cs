/*
 * Returns the ID of the buff behind a wrapper, read through the wrapper's Buff object.
 */
using core.script.expression;
using core.buff;
using GameCore;

namespace core.script.function
{
    //获得buff的ID
    [Document(
         Name = "GetBuffID",
         Prototype = "GetBuffID(var $buff)",
         Description = "获得Buff对象的ID",
         Return = "buff ID",
         Parameters="buff: buff对象",
         Example = "GetBuffID($buff)"
         )]
    public class GetBuffID : IFunction
    {
        private IExpression[] parameters;
        /// <summary>
        /// Kept as ushort, the same width that GetBuffByID and DOTBuffOwner read their buff ID
        /// argument as.
        /// </summary>
        private ushort id;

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
            get { return id; }
        }

        public void Execute(Runtime rt)
        {
            IBuffWrapper owner;
            // Every run overwrites id, whether or not the argument is null.
            rt.GetParam(parameters[0], out owner);
            // A null buff argument yields 0, like the other buff getters.
            id = owner == null ? (ushort)0 : owner.Buff.ID;
        }
        #endregion
    }
}
