/*
 * Script function whose Init accepts any argument list and returns true, whose Execute does
 * nothing, and whose Value throws NotImplementedException. A script can therefore call it only as
 * a statement.
 */
using System;

using core.script.statement;
using core.script.expression;
using core.unit;

namespace core.script.function
{
    [Document(Name = "AddEliteMatchScore",
        Prototype = "AddEliteMatchScore(var $score)",
        Description = "增加Buff拥有者的精英战分数",
        Parameters = "score：分数",
        Example = "AddEliteMatchScore(2)")]
    public class AddEliteMatchScore : IFunction, IExpression, IStatement
    {
        IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            return true;
        }

        public void Execute(Runtime rt)
        {
        }

        public object Value
        {
            get { throw new NotImplementedException(); }
        }
    }
}
