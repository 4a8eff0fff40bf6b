/*
 * Script function SetAttribute writes a number into one attribute of a unit's attribute component
 * and returns the stored value through Value. During the server stage of a cast-skill process it
 * returns before evaluating any argument.
 */
using System;
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;
using core.process;

namespace core.script.function
{
    [Document(Name = "SetAttribute", Prototype = "SetAttribute(var $unit, var $attr, var $value)", Description = "设置目标的属性值", Parameters = "unit：需要设置的目标，attr：需要设置的属性，value：属性值", Example = "SetAttribute($target, Eattribute.ATTR_HP, 100)")]
    public class SetAttribute : IFunction
    {
        private CUnit unit;
        private EAttribute attribute;
        private int result;

        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            Process curProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (curProcess is CastSkillProcess && (curProcess as CastSkillProcess).Stage == SkillSource.Server)
            {
                return;
            }

            // 获取参数
            rt.GetParam<CUnit>(parameters[0], out this.unit);
            rt.GetParam<EAttribute>(parameters[1], out this.attribute);
            double value;
            rt.GetParam<double>(parameters[2], out value);

            IAttributes attrCom = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // The double is truncated toward zero, so 99.9 stores 99 and -1.5 stores -1.
            attrCom[attribute] = (int)value;
            // Read back from the component rather than reusing the written number, so Value
            // reflects what the component holds after the write.
            result = attrCom[attribute];
        }

        public object Value
        {
            get { return result; }
        }
    }
}
