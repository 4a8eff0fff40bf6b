using core.script.statement;
using System.Reflection;

namespace core.script.expression
{
    /// <summary>
    /// Exposes a reflected property of a given object as an assignable script expression. Value
    /// reads and writes it with no index arguments. GetValue and SetValue pass an index array
    /// through to reflection for indexer properties.
    /// </summary>
    public class PropertyWrapperExpr : IExpression, IStatement, ILValueExpr
    {
        PropertyInfo property;

        object obj;

        /// <summary>
        /// Number of index parameters the property's getter takes; for example, 1 for an indexer
        /// this[int] and 0 for a plain property.
        /// </summary>
        int indexSize;

        public PropertyWrapperExpr(PropertyInfo p, object obj)
        {
            property = p;
            MethodInfo mi = p.GetGetMethod();
            ParameterInfo[] pis = mi.GetParameters();
            this.indexSize = pis.Length;
            this.obj = obj;
        }

        public object Value
        {
            get
            {
                return property.GetValue(obj, null);
            }
            set
            {
                property.SetValue(obj, value, null);
            }
        }

        public object GetValue(object[] index)
        {
            return property.GetValue(obj, index);
        }

        public void SetValue(object value, object[] index)
        {
            property.SetValue(obj, value, index);
        }

        public void Execute(Runtime rt)
        {
        }
    }
}
