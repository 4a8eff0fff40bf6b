/*
 * Exposes one reflected field of a given object as an assignable script expression. Reading Value
 * calls FieldInfo.GetValue on the object and assigning calls FieldInfo.SetValue, so Execute has
 * nothing to do.
 */
using core.script.statement;
using System.Reflection;

namespace core.script.expression
{
    public class FieldWrapper : IExpression, IStatement, ILValueExpr
    {
        FieldInfo field;

        object obj;

        public FieldWrapper(FieldInfo field, object obj)
        {
            this.field = field;
            this.obj = obj;
        }

        public object Value
        {
            get
            {
                return field.GetValue(obj);
            }
            set
            {
                field.SetValue(obj, value);
            }
        }

        public void Execute(Runtime rt)
        {
        }
    }
}
