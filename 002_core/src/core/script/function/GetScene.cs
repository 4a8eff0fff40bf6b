/*
 * Script function that returns the scene object a unit is in. Execute clears the stored scene,
 * reads the single unit argument and copies its Scene. Value returns the stored scene.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetScene",
        Prototype = "GetScene(var $unit)",
        Description = "获得目标所在的场景",
        Return = "场景对象",
        Parameters = "unit: 目标",
        Example = "GetScene($target)")]
    public class GetScene : IFunction
    {
        private IExpression[] parameters;
        private GameCore.CScene scene;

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
            get { return this.scene; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            // Cleared first, so a null unit gives a null scene.
            this.scene = null;
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            if (unit != null)
                this.scene = unit.Scene;
        }
        #endregion
    }
}
