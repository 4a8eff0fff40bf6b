/*
 * Sets one attribute of a unit to a given value and can put the previous value back. Do reads the
 * unit, attribute and value, saves the old value and writes the new one; Undo writes the saved
 * value back; Value is the attribute as read after the write.
 */
using System;
using core.unit;
using core.script.expression;
using GameCore;

namespace core.script.function
{
    [Document(
        Name = "RecovableSetAttribute",
        Prototype = "RecovableSetAttribute(var $unit, var $attr, var $value)",
        Description = "设置目标的属性值（可恢复）",
        Return = "修改后的属性值",
        Parameters = "unit: 目标，attr: EAttribute属性枚举，value: 值",
        Example = "RecovableSetAttribute($caster, EAttribute.ATTR_HP, 10)")]
    public class RecoverableSetAttribute : UndoableFunction
    {
        #region 成员与实现
        //这几个参数没有表达式求值，不会发生变化，要增加的话记得在Clone中拷贝
        private CUnit unit;
        private EAttribute attribute;
        private int oldValue;
        private int result;
        private IExpression[] parameters;

        public override void Do(Runtime rt)
        {
            rt.GetParam(parameters[0], out unit);
            rt.GetParam(parameters[1], out attribute);
            double value;
            rt.GetParam(parameters[2], out value);

            IAttributes attrs = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            oldValue = attrs[attribute];
            // The value arrives as a double and is cast, so 10.9 is stored as 10 and -2.5 as -2.
            attrs[attribute] = (int)value;
            result = attrs[attribute];
        }

        public override void Undo(Runtime rt)
        {
            IAttributes attrs = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // Undo restores the saved value outright, so any change to this attribute between Do
            // and Undo is lost: HP set from 80 to 10, then raised to 30, returns to 80.
            attrs[attribute] = oldValue;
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
            // The clone carries unit, attribute and oldValue so its Undo restores the same
            // attribute on the same unit.
            return new RecoverableSetAttribute()
            {
                unit = this.unit,
                attribute = attribute,
                oldValue = oldValue,                
            };
        }
        #endregion
    }
}
