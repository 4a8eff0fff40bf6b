/*
 * Script function that looks up a hero's initial attribute value through the account's
 * hero-development data. It takes exactly two arguments, a HeroInfo and an EAttribute. Execute
 * passes the hero's m_dwTemplateID and the attribute to GetInitAttrValue, and Value returns the
 * int result.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetInitAttrValue",
        Prototype = "GetInitAttrValue(var $heroInfo, var $attr)",
        Description = "获得role.txt中的初始属性值",
        Return = "初始属性值",
        Parameters = "$heroInfo：需要获得的目标, $attr: 属性枚举",
        Example = "GetInitAttrValue($heroInfo, var $attr)")]
    public class GetInitAttrValue : IFunction
    {
        private IExpression[] parameters;
        private int result;

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
                return false;

            this.parameters = parameters;
            return true;
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return result; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            // The result stays 0 when the HeroInfo argument is null, and in that case the
            // attribute argument is never read.
            result = 0;
            HeroInfo heroInfo;
            rt.GetParam(parameters[0], out heroInfo);
            // Casting to object makes this a reference null test rather than a user-defined == on
            // HeroInfo.
            if ((object)heroInfo == null)
                return;

            EAttribute attr;
            rt.GetParam(parameters[1], out attr);
            result = GameCore.CSingletonCore.Instance().Core.Account.HeroDevelop.GetInitAttrValue(heroInfo.m_dwTemplateID, attr);
        }
        #endregion
    }
}
