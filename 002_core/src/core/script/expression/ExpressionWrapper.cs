using System;

using core.script.statement;

namespace core.script.expression
{
    /// <summary>
    /// 表达式封装类，可以将常量数字/字符串，对象等包装成表达式对象
    /// </summary>
    public class ExpressionWrapper : IExpression, IStatement
    {
        private object value;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="t"></param>
        public ExpressionWrapper(object t)
        {
            value = t;
        }

        /// <summary>
        /// 返回值
        /// </summary>
        public object Value
        {
            get { return value; }
        }

        /// <summary>
        /// 判断相等
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Two wrappers are equal when their wrapped values are equal, so wrappers of equal
            // constants act as one key in a dictionary.
            if (obj is ExpressionWrapper)
            {
                ExpressionWrapper ew = obj as ExpressionWrapper;
                // Throws if this wrapper holds null.
                return Value.Equals(ew.Value);
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// 相等hash
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Matches Equals by hashing the wrapped value; a wrapped null throws here.
            return value.GetHashCode();
        }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="rt"></param>
        public void Execute(Runtime rt)
        {
        }
    }
}
