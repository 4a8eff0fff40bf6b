/*
 * Script function GetAttributeSegment evaluates a unit and an attribute and returns, through
 * Value, the current segment number that the unit's attribute component reports for that
 * attribute.
 */
using System;
using core.script.expression;
using core.unit;
using core.skill;
using GameCore;

namespace core.script.function
{
    [Document(Name = "GetAttributeSegment", Prototype = "GetAttributeSegment(var $unit, var $attr)", Description = "获得目标可分段属性的当前阶段（目前只有耐受值可分段）", Return = "属性当前阶段数字", Parameters = "unit：需要获得的目标，attr：需要获得的属性（当前只有耐受值：EAttribute.ATTR_TOLERANCE）", Example = "GetAttributeSegment($target, Eattribute.ATTR_TOLERANCE)")]
    public class GetAttributeSegment : IFunction
    {
        private IExpression[] parameters;
        /// <summary>
        /// Kept between calls, so Value reports the segment found by the latest Execute.
        /// </summary>
        private int segment;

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
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            EAttribute attribute;
            rt.GetParam<EAttribute>(parameters[1], out attribute);

            IAttributes attrCom = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // The index comes from IAttributes.GetCurrentSegment; unit and component must both be
            // present, as neither is checked for null.
            segment = attrCom.GetCurrentSegment(attribute);
        }

        public object Value
        {
            get { return segment; }
        }
    }
}
