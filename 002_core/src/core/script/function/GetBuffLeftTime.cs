/*
 * Returns how much time a buff has left, read from the wrapper's LeftTime.
 */
using core.script.expression;
using core.buff;
using GameCore;

namespace core.script.function
{
    //获得Buff剩余时间
    [Document(
         Name = "GetBuffLeftTime",
         Prototype = "GetBuffLeftTime(var $buff)",
         Description = "获得Buff对象的剩余时间",
         Return = "buff剩余时间",
         Parameters="buff: buff对象",
         Example = "GetBuffLeftTime($buff)"
         )]
    public class GetBuffLeftTime : IFunction
    {
        private IExpression[] parameters;
        /// <summary>
        /// Held as uint and boxed as uint by Value, the same type GetBuffTotalTime reports.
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
            // Reset first so a null buff argument yields 0 rather than the previous call's time.
            time = 0;

            IBuffWrapper buff;
            rt.GetParam(parameters[0], out buff);
            if (buff != null)
            {
                time = buff.LeftTime;
            }
        }
        #endregion
    }
}
