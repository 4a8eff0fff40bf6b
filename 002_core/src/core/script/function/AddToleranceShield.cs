/*
 * Undoable script function that adds a tolerance-absorbing shield to a unit and removes it on
 * undo. Do reads all five arguments in one runtime call, then asks the unit's tolerance shield
 * component for a shield. The component and shield are kept so Undo removes exactly that shield.
 * Value returns the shield, or null when the unit or component is missing.
 */
using core.script.statement;
using core.unit;
using core.buff;
using core.script.expression;

namespace core.script.function
{
    /// <summary>
    /// 增加吸收耐受盾函数
    /// </summary>
    [Document(Name = "AddToleranceShield",
        Prototype = "AddToleranceShield(var $unit, var $absortRate, var $maxAbsort, var $maxCount, var $buff)",
        Description = "添加吸收耐受盾",
        Parameters = "unit: 目标， absortRate: 吸收率，maxAbsort: 最大吸收伤害（-1表示无上限），maxCount: 最大吸收次数（-1表示无上限），$buff: 当前buff对象，如果在技能中使用这个函数，可以填写null",
        Example = "AddToleranceShield($caster, 0.2, 10000, 10, $buff)")]
    public class AddToleranceShield : UndoableFunction
    {
        IExpression[] parameters;

        ToleranceShield toleranceShield;
        ToleranceShield.Shield shield;

        public override void Do(Runtime rt)
        {
            // Cleared first so that an early return leaves Value null and Undo does nothing for
            // this call.
            shield = null;
            GameCore.CUnit unit = null;
            double rate = 0;
            int maxAbsort = 0;
            int maxCount = 0;
            IBuffWrapper buffWrapper = null;

            // Fills the five locals in argument order: unit, absorb rate, absorb cap, hit cap and
            // owning buff.
            rt.GetParams<GameCore.CUnit, double, int, int, IBuffWrapper>(
                parameters, ref unit, ref rate, ref maxAbsort, ref maxCount, ref buffWrapper);

            if (unit == null)
            {
                return;
            }

            this.toleranceShield = unit.GetComponent(EUnitComponentType.ToleranceShield) as ToleranceShield;
            if (this.toleranceShield == null)
            {
                return;
            }

            shield = this.toleranceShield.AddShield(rate, maxAbsort, maxCount, buffWrapper);
        }

        public override void Undo(Runtime rt)
        {
            if (this.toleranceShield != null && this.shield != null)
            {
                this.toleranceShield.RemoveShield(shield);
            }
        }        

        public override bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 5)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public override object Value
        {
            get { return shield; }
        }

        /// <summary>
        /// The copy shares the component and shield, so Undo on it removes the same shield.
        /// </summary>
        public override object Clone()
        {
            return new AddToleranceShield()
            {
                toleranceShield = this.toleranceShield,
                shield = this.shield,
            };
        }
    }
}
