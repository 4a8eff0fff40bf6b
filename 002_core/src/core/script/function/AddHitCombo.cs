/*
 * Script function that increments a unit's hit combo counter. Execute reads the unit, credits
 * bullets, followers and traps to their owner when they have one, and calls the combo recorder
 * component if present. A null unit or a missing recorder does nothing. It has no result, so
 * reading Value throws.
 */
using System;

using core.script.statement;
using GameCore;
using core.script.expression;
using core.skill;
using core.unit;

namespace core.script.function
{
    /// <summary>
    /// 增加连击数函数
    /// </summary>
    [Document(Name = "AddHitCombo",
        Prototype = "AddHitCombo(var $unit)",
        Description = "增加目标连击数",
        Parameters = "unit: 要设置的目标",
        Example = "AddHitCombo($caster)")]
    public class AddHitCombo : IFunction, IExpression, IStatement
    {
        IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get { throw new NotImplementedException(); }
        }

        public void Execute(Runtime rt)
        {
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);

            if (unit != null)
            {
                // Bullets, followers and traps count combos for their owner. One without an owner
                // keeps the combo on itself.
                if (unit.NpcType == ENpcType.ENT_BULLET ||
                    unit.NpcType == ENpcType.ENT_FOLLOW ||
                    unit.NpcType == ENpcType.ENT_TRAP)
                {
                    if (unit.Owner != null)
                    {
                        unit = unit.Owner;
                        if (unit == null)
                        {
                            return;
                        }
                    }
                }

                // Units without a HitComboRecorder component are ignored.
                HitComboRecorder recorder = unit.GetComponent(EUnitComponentType.HitComboRecorder) as HitComboRecorder;
                if (recorder != null)
                {
                    recorder.AddCombo();
                }
            }
        }
    }
}
