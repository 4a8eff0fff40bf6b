/*
 * Adds an amount to one attribute of a unit and can reverse that change. Do records the unit,
 * attribute and the change actually stored, Undo subtracts that change, and Clone carries the
 * recorded values so a copy can undo the same change; Value is the attribute after the add.
 */
using System;
using core.unit;
using core.script.expression;
using GameCore;

namespace core.script.function
{
    [Document(
        Name = "RecovableAddAttribute",
        Prototype = "RecovableAddAttribute(var $unit, var $attr, var $addvalue)",
        Description = "增加目标的属性值（可恢复）",
        Return = "修改后的属性值",
        Parameters = "unit: 目标，attr: EAttribute属性枚举，addvalue: 增加值",
        Example = "RecovableAddAttribute($caster, EAttribute.ATTR_HP, 10)")]
    public class RecoverableAddAttribute : UndoableFunction
    {
        #region 成员与实现
        //这几个参数没有表达式求值，不会发生变化，要增加的话记得在Clone中拷贝
        private CUnit unit;
        private EAttribute attribute;
        private int result;
        private int delta;
        private IExpression[] parameters;

        public override void Do(Runtime rt)
        {
            rt.GetParam(parameters[0], out unit);
            rt.GetParam(parameters[1], out attribute);
            int value;
            rt.GetParam(parameters[2], out value);

            IAttributes attrs = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            int originValue = attrs[attribute];
            attrs[attribute] = attrs[attribute] + value;
            result = attrs[attribute];
            // Delta comes from the value read back after the write, so if HP 90 plus 20 reads back
            // as 100, delta is 10 and Undo removes only 10.
            delta = result - originValue;
        }

        public override void Undo(Runtime rt)
        {
            IAttributes attrs = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // Undo subtracts instead of restoring the old value, so changes made between Do and
            // Undo are kept: HP raised from 90 to 100, then dropped to 60, becomes 50 when undone.
            attrs[attribute] = attrs[attribute] - delta;
        }

        public override bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public override object Value
        {
            get { return result; }
        }

        public override object Clone()
        {
            return new RecoverableAddAttribute()
            {
                unit = this.unit,
                attribute = attribute,
                delta = delta,                
                result = result,
            };
        }
        #endregion
    }
}
