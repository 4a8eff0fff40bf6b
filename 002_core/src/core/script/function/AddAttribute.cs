/*
 * Script function that adds a signed amount to one attribute of a unit and keeps the new total as
 * its value. Init accepts exactly three argument expressions. Execute skips all work while the
 * current process is a skill cast in its server stage. Otherwise it reads the unit, attribute and
 * amount through the runtime and updates the unit's attribute component.
 */
using System;

using core.script.statement;
using core.script.expression;
using core.unit;
using core.process;
using core.skill;

namespace core.script.function
{
    /// <summary>
    /// 增加属性值
    /// </summary>
    [Document(Name = "AddAttribute",
        Prototype = "AddAttribute(var $unit, var $attr, var $value)",
        Description = "增加目标的属性值",
        Parameters = "unit：需要设置的目标，attr：需要设置的属性，value：属性值",
        Example = "AddAttribute($target, Eattribute.ATTR_HP, 100)")]
    public class AddAttribute : IFunction, IExpression, IStatement
    {
        GameCore.CUnit unit;
        EAttribute attribute;
        int result;

        IExpression[] parameters;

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
            // 判断技能的状态，如果是施法中，就等执行完成才处理，否则不给处理加法
            Process p = GameCore.CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (p is CastSkillProcess)
            {
                if ((p as CastSkillProcess).Stage == SkillSource.Server) // 战斗阶段不执行加血
                {
                    return;
                }
            }

            // Arguments are evaluated only after the stage check, so skipped calls never run their
            // argument expressions.
            rt.GetParam<GameCore.CUnit>(parameters[0], out unit);
            rt.GetParam<EAttribute>(parameters[1], out attribute);

            int value;
            rt.GetParam<int>(parameters[2], out value);

            IAttributes att = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // This is a read-modify-write, so a negative amount lowers the attribute; for example,
            // 80 with -30 becomes 50.
            att[attribute] = att[attribute] + value;

            // The attribute is re-read after the write, so Value reports what the component
            // actually stored. A skipped call leaves the previous result in place.
            result = att[attribute];
        }

        public object Value
        {
            get { return result; }
        }
    }
}
