/*
 * Script function that computes the SP gained when a unit takes damage. Execute scales the unit's
 * template SP by the share of max HP the damage stands for, caps it at the unit's current SP, then
 * cuts it on arena maps; Value returns it as a double.
 */
using System;
using GameCore;
using core.unit;

namespace core.script.function
{
    [Document(
        Name = "GetUnitHitSP",
        Prototype = "GetUnitHitSP(var $unit, var $damage)",
        Description = "获得目标攻击时该获得的SP值",
        Return = "SP数值",
        Parameters = "unit: 攻击的目标；damage: 伤害",
        Example = "GetUnitHitSP($target, 100)")]
    public class GetUnitHitSP : IFunction
    {
        private int sp;
        private expression.IExpression[] parameters;

        #region IFunction 成员

        public bool Init(expression.IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            CUnit target;
            rt.GetParam(parameters[0], out target);
            double delta;
            rt.GetParam(parameters[1], out delta);

            // Starting at 0 means a missing attribute component, non-positive damage or zero
            // current SP all yield 0.
            sp = 0;

            //生命总值与实际LOSE之比
            IAttributes attrs = target.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attrs != null && delta > 0 && attrs[EAttribute.ATTR_SP] > 0)
            {
                int maxhp = attrs[EAttribute.ATTR_MAX_HP];
                int masp = target.UnitTemplate.SP;
                // The division is done in double: 250 damage on 1000 max HP with template SP 40
                // gives 0.25 * 40 = 10, and a current SP of 6 then caps it at 6.
                sp = (int)(delta / maxhp * masp);

                if (sp > attrs[EAttribute.ATTR_SP])
                {
                    sp = attrs[EAttribute.ATTR_SP];
                }
            }

            switch (CSingletonCore.Instance().Core.Scene.MapCfg.MapType)
            {
                case EMapType.EMT_OFFLINE_ARENA:
                case EMapType.EMT_REAL_ARENA:
                    // Arena maps keep two thirds with integer arithmetic: 6 * 2 / 3 = 4, and 1
                    // becomes 0.
                    sp = sp * 2 / 3;
                    break;
                default:
                    break;
            }
        }

        public object Value
        {
            get { return (double)sp; }
        }

        #endregion
    }
}
