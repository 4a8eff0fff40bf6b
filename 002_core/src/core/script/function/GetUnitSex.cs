/*
 * Script function that returns the sex recorded in a unit's template as an ESex. Init requires
 * exactly one argument. Execute reads the unit and copies UnitTemplate.Sex, which Value returns.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetUnitSex",
        Prototype = "GetUnitSex(var $unit)",
        Description = "获得Unit对象的性别",
        Return = "ESex枚举",
        Parameters = "unit: CUnit对象",
        Example = "GetUnitSex($target)")]
    public class GetUnitSex : IFunction
    {
        private IExpression[] parameters;
        private ESex sex;

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;
            return true;
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return sex; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            // The unit is dereferenced without a null check, so the argument must resolve to a
            // unit that has a template.
            sex = unit.UnitTemplate.Sex;
        }
        #endregion
    }
}
