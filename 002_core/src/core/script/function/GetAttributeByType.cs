/*
 * Returns one attribute value from the account's hero development data, chosen by an EAttribute
 * argument. No unit is involved, so the result does not depend on which target the script is
 * working with.
 */
using System;
using core.script.expression;
using core.unit;
using GameCore;

namespace core.script.function
{
    //GetAttributeByType
    [Document(
        Name = "GetAttributeByType",
        Prototype="GetAttributeByType(var $attr)",
        Description = "获得目标的属性值，仅用于战斗力计算",
        Return="属性值数字",
        Parameters="attr：需要获得的属性",
        Example = "GetAttributeByType(EAttribute.ATTR_HP)")]
    public class GetAttributeByType : IFunction
    {
        /// <summary>
        /// Starts at 0, so Value reads 0 until Execute first runs.
        /// </summary>
        private int value = 0;
        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            EAttribute eAttr;
            rt.GetParam(parameters[0], out eAttr);

            value = GameCore.CSingletonCore.Instance().Core.Account.HeroDevelop.GetSingleAttrValue(eAttr);
        }

        public Object Value
        {
            get { return value; }
        }
    }

}
