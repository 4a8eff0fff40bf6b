/*
 * Script function that hands a unit's storage dictionary to the script. Execute reads the unit
 * argument, finds its Storage component and keeps the IDictionary returned by GetInternalStorage,
 * which Value returns. A null unit, or a unit without that component, gives null.
 */
using System.Collections;
using core.script.expression;
using core.script.statement;
using core.unit;

namespace core.script.function
{
    [Document(
        Name = "GetStorage",
        Prototype = "GetStorage(var $unit)",
        Description = "获取目标身上的存储空间",
        Return = "存储空间",
        Parameters = "unit: 目标",
        Example = "var $storage := GetStorage($caster); var $id := $storage.ID")]
    public class GetStorage : IFunction
    {
        private IExpression[] parameters;
        private IDictionary storage;

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;
            return true;
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            // Cleared on every call, so a failed lookup never returns the dictionary from an
            // earlier call.
            storage = null;
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            if (unit == null)
                return;

            Storage component = unit.GetComponent(EUnitComponentType.Storage) as Storage;
            if (component != null)
                storage = component.GetInternalStorage();
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return storage; }
        }
        #endregion
    }
}
