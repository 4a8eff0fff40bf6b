/*
 * Script function that reports the hero type of the unit passed as its single argument. Init
 * requires exactly one argument. Execute fetches the unit through the runtime and stores its
 * HeroType, which Value returns.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetHeroType",
        Prototype = "GetHeroType(var $unit)",
        Description = "获得目标英雄的类型",
        Return = "EUnitType枚举",
        Parameters = "$unit: 要获取的目标",
        Example = "GetHeroType($target)")]
    public class GetHeroType : IFunction
    {
        private IExpression[] parameters;
        private EHeroType type;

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
            get { return type; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            // Reset first, so a null unit yields EHERO_TYPE_INVALIDE instead of a result from an
            // earlier call.
            type = EHeroType.EHERO_TYPE_INVALIDE;
            GameCore.CUnit unit = null;
            rt.GetParam(parameters[0], out unit);
            if (unit != null)
                type = unit.HeroType;
        }
        #endregion
    }
}
