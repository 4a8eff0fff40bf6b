/*
 * Script function that returns the ID carried by a unit's UnitTemplate, as a uint. Execute resets
 * tid, reads the single unit argument and, when the unit is non-null, copies UnitTemplate.ID.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetUnitTemplateID",
        Prototype = "GetUnitTemplateID(var $unit)",
        Description = "获得指定目标的模板ID，即Role.txt表格里面的ID",
        Return = "Unit模板ID",
        Parameters = "unit：需要获得的目标",
        Example = "GetUnitTemplateID($caster)")]
    public class GetUnitTemplateID : IFunction
    {
        private IExpression[] parameters;
        private uint tid;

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
            get { return tid; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            // 0 is the result for a null unit.
            tid = 0;
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            if (unit != null)
                tid = unit.UnitTemplate.ID;
        }
        #endregion
    }
}
