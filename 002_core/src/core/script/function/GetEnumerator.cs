/*
 * Script function that evaluates a unit array and returns its enumerator, which script variables
 * then pass to MoveNext and Current to walk the units.
 */
using System.Collections.Generic;
using core.script.expression;
using System.Collections;
using GameCore;

namespace core.script.function
{
    public class GetEnumerator : IFunction
    {
        private IEnumerator enumerator;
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
            CUnit[] targets;
            rt.GetParam<CUnit[]>(parameters[0], out targets);

            // Each call makes a fresh enumerator positioned before the first unit.
            enumerator = targets.GetEnumerator();
        }

        public object Value
        {
            get { return enumerator; }
        }
    }
}
