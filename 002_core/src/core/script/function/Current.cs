/*
 * Script function that reads the current element of an enumerator held in its single argument and
 * casts it to T, for loops built with GetEnumerator and MoveNext.
 */
using System.Collections.Generic;
using System.Collections;
using core.script.expression;

namespace core.script.function
{
    public class Current<T> : IFunction
    {
        private T value;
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

            // The cast throws if the element is not a T; array enumerators also throw here unless
            // MoveNext has just returned true.
            value = (T)enumerator.Current;
        }

        public object Value
        {
            get { return value; }
        }
    }
}
