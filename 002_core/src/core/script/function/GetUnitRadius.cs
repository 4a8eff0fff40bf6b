/*
 * Script function that returns the bounding-box radius of a unit as a float. Execute reads the
 * unit argument, fetches its BoundingBox component and copies Radius. Value returns the stored
 * radius.
 */
using core.script.expression;
using core.script.statement;
using core.unit;

namespace core.script.function
{
    [Document(
        Name = "GetUnitRadius",
        Prototype = "GetUnitRadius(var $unit)",
        Description = "获得指定目标的包围盒半径",
        Return = "半径float",
        Parameters = "unit：需要获得半径的目标",
        Example = "GetUnitRadius($caster)")]
    public class GetUnitRadius : IFunction
    {
        private float radius;
        private IExpression[] parameters;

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
            // Reset to 0 on every call. That is the result for a null unit or for a unit without a
            // BoundingBox component.
            radius = 0f;
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            if (unit == null)
                return;

            BoundingBox box = unit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
            if (box != null)
                radius = box.Radius;
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return radius; }
        }
        #endregion
    }
}
