/*
 * Script function that wraps an arbitrary object so scripts can call its members. Execute reads
 * the single argument and registers it with ScriptParser.RegisterObject as a local-scope table
 * expression. It then runs that expression and exposes the expression's value through Value.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "ImportObject",
        Prototype = "ImportObject($obj)",
        Description = "只能在客户端运行！导入对象，可以调用对象的方法",
        Parameters = "obj：需要导入的对象",
        Return = "导入后的对象，可以调用对象的所有成员",
        Example = "ImportObject($caster)")]
    internal class ImportObject : IFunction
    {
        private IExpression[] parameters;
        private object table;

        #region IExpression members
        public object Value
        {
            get { return table; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            object obj;
            rt.GetParam(parameters[0], out obj);
            TableExpr tableExpr = ScriptParser.RegisterObject(null, obj, Runtime.EVarScope.Local);
            // When registration yields no table expression, this call leaves table unchanged.
            if (tableExpr != null)
            {
                tableExpr.Execute(rt);
                table = tableExpr.Value;
            }
        }
        #endregion

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            // Any number of arguments is accepted, but Execute reads only the first one.
            this.parameters = parameters;
            return true;
        }
        #endregion
    }
}
