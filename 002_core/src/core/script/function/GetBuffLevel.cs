/*
 * Returns the level of a buff from the wrapper's Level, or 0 when the buff argument is null.
 */
using core.script.expression;
using core.buff;
using GameCore;

namespace core.script.function
{
    //得到Buff的等级
    [Document(
         Name = "GetBuffLevel",
         Prototype = "GetBuffLevel(var $buff)",
         Description = "获得Buff对象的等级",
         Return = "buff等级",
         Parameters="buff: buff对象",
         Example = "GetBuffLevel($buff)"
         )]
    public class GetBuffLevel : IFunction
    {
        private IExpression[] parameters;
        /// <summary>
        /// Value boxes this as a ushort.
        /// </summary>
        private ushort level;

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
            get { return level; }
        }

        public void Execute(Runtime rt)
        {
            // Reset before reading so a null argument cannot leave the previous call's level in
            // Value.
            level = 0;
            IBuffWrapper buff;
            rt.GetParam(parameters[0], out buff);
            if (buff != null)
            {
                level = buff.Level;
            }
        }
        #endregion
    }
}
