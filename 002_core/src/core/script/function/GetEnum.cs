/*
 * Script function that turns a name string into a member of enum type E through Enum.Parse.
 */
using System;
using core.script.expression;

namespace core.script.function
{
    public class GetEnum<E> : IFunction
    {
        private string enumName;
        private E value;
        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            // 获取参数
            rt.GetParam<string>(parameters[1], out this.enumName);

            value = (E)Enum.Parse(typeof(E), enumName);
        }

        public object Value
        {
            get { return value; }
        }
    }
}
