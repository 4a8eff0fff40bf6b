/*
 * Script function that advances an enumerator held in its single argument and returns MoveNext's
 * boolean, which lets scripts loop until it turns false.
 */
using System.Collections.Generic;
using System.Collections;
using core.script.expression;

namespace core.script.function
{
    public class MoveNext : IFunction
    {
        bool result;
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
            IEnumerator enumerator;
            rt.GetParam<IEnumerator>(parameters[0], out enumerator);

            // A set Restart flag on the runtime is cleared before the enumerator moves on.
            if (rt.Restart)
            {
                rt.Restart = false;
            }

            result = enumerator.MoveNext();
        }

        public object Value
        {
            get { return result; }
        }
    }
}
