/*
 * Script function that turns a numeric unit ID into a unit object. Execute first asks the core's
 * UnitFactory for the ID. Only when that returns null does it fall back to the account's battle
 * hero units. Value returns whatever was found, which may be null.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetUnitByID",
        Prototype = "GetUnitByID(var $unitid)",
        Description = "通过ID获得指定的目标",
        Return = "Unit对象",
        Parameters = "unitid：需要获得的目标ID",
        Example = "GetUnitByID(100)")]
    public class GetUnitByID : IFunction
    {
        private IExpression[] parameters;
        private GameCore.CUnit unit;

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
            get { return this.unit; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            uint unitID;
            rt.GetParam(parameters[0], out unitID);
            this.unit = GameCore.CSingletonCore.Instance().Core.UnitFactory.GetUnit(unitID);
            // Because the account lookup is only a fallback, a unit known to the factory wins when
            // both sources hold the same ID.
            if (this.unit == null)
                this.unit = GameCore.CSingletonCore.Instance().Core.Account.GetBattleHeroUnitByUnitID(unitID);
        }
        #endregion
    }
}
