/*
 * Script function that computes the SP a unit gains when it is hit for a given damage. The SP is
 * damage as a fraction of max HP, multiplied by the unit template's BeHitSP. It is then capped at
 * the unit's current ATTR_SP and cut to a third on arena maps. Value returns the int result as a
 * double.
 */
using core.script.expression;
using core.script.statement;
using core.unit;

namespace core.script.function
{
    [Document(
        Name = "GetUnitBeHitSP",
        Prototype = "GetUnitBeHitSP(var $unit, var $damage)",
        Description = "获得目标被攻击时该获得的SP值",
        Return = "SP数值",
        Parameters = "unit: 被攻击的目标；damage: 受到的伤害",
        Example = "GetUnitBeHitSP($target, 100)")]
    public class GetUnitBeHitSP : IFunction
    {
        private int sp;
        private IExpression[] parameters;

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
                return false;

            this.parameters = parameters;
            return true;
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            double damage;
            rt.GetParam(parameters[1], out damage);
            sp = 0;
            IAttributes attrs = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // No SP is granted without an attribute component, for damage of 0 or less, or when
            // the unit's current SP is not positive.
            if (attrs != null && damage > 0d && attrs[EAttribute.ATTR_SP] > 0)
            {
                int maxHP = attrs[EAttribute.ATTR_MAX_HP];
                int beHitSP = unit.UnitTemplate.BeHitSP;
                // damage is a double, so the division is floating point. For example, damage 500,
                // max HP 2000 and BeHitSP 100 give 500 / 2000 * 100 = 25, and the int cast then
                // truncates.
                sp = (int)(damage / maxHP * beHitSP);
                // Capped at the current SP attribute; for example, 25 becomes 10 when ATTR_SP is
                // 10.
                if (sp > attrs[EAttribute.ATTR_SP])
                    sp = attrs[EAttribute.ATTR_SP];
            }

            switch (GameCore.CSingletonCore.Instance().Core.Scene.MapCfg.MapType)
            {
                case EMapType.EMT_OFFLINE_ARENA:
                case EMapType.EMT_REAL_ARENA:
                    // Integer division, so 25 becomes 8 on either arena map type. All other map
                    // types keep the full amount.
                    sp /= 3;
                    break;
            }
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return (double)sp; }
        }
        #endregion
    }
}
