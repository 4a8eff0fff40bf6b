/*
 * Script predicate that tells whether the script runs on the client. Here Value is the constant
 * true, Execute does nothing and Init accepts any arguments, so the answer never depends on the
 * call.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "IsClient",
        Prototype = "IsClient()",
        Description = "脚本是否在客户端运行",
        Return = "在客户端运行返回true，否则返回false",
        Example = "IsClient()")]
    public class IsClient : IFunction
    {
        #region IExpression members
        public object Value
        {
            get { return true; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
        }
        #endregion

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            return true;
        }
        #endregion
    }
}
