/*
 * Returns a buff's full duration from the wrapper's Duration, or 0 when the buff argument is null;
 * GetBuffLeftTime gives the remaining part.
 */
using core.script.expression;
using core.buff;
using GameCore;

namespace core.script.function
{
    //获得Buff总时间
    [Document(
         Name = "GetBuffTotalTime",
         Prototype = "GetBuffTotalTime(var $buff)",
         Description = "获得Buff对象的总时间",
         Return = "buff总时间",
         Parameters="buff: buff对象",
         Example = "GetBuffTotalTime($buff)"
         )]
    public class GetBuffTotalTime : IFunction
    {
        private IExpression[] parameters;
        /// <summary>
        /// Held as uint, the same type GetBuffLeftTime reports.
        /// </summary>
        private uint time;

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
            get { return time; }
        }

        public void Execute(Runtime rt)
        {
            // Reset first so a null buff argument yields 0 rather than the previous call's
            // duration.
            time = 0;

            IBuffWrapper buff;
            rt.GetParam(parameters[0], out buff);
            if (buff != null)
            {
                time = buff.Duration;
            }
        }
        #endregion
    }
}
