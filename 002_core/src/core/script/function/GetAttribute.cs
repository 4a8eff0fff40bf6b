/*
 * Script function GetAttribute evaluates a unit and an EAttribute, looks up the unit's attribute
 * component and returns that attribute's integer value through Value.
 */
using System;
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;

namespace core.script.function
{
    [Document(Name = "GetAttribute", Prototype = "GetAttribute(var $unit, var $attr)", Description = "获得目标的属性值", Return = "属性值数字", Parameters = "unit：需要获得的目标，attr：需要获得的属性", Example = "GetAttribute($target, Eattribute.ATTR_HP)")]
    public class GetAttribute : IFunction
    {
        private CUnit unit;
        private EAttribute attribute;
        /// <summary>
        /// Holds the result of the last Execute; zero before the first run.
        /// </summary>
        private int value;

        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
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
            // 获取参数
            rt.GetParam<CUnit>(parameters[0], out this.unit);
            rt.GetParam<EAttribute>(parameters[1], out this.attribute);

            // The component is taken with no null check, so the unit must exist and carry an
            // attribute component.
            IAttributes attrCom = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            value = attrCom[attribute];
        }

        public object Value
        {
            get { return value; }
        }
    }
}
