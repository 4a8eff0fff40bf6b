/*
 * Script function that returns the sum of a hero's skill levels from the account's
 * hero-development data. The single argument is read as a HeroInfo, and its m_dwTemplateID is
 * passed to GetTotalSkillLevel. Value returns the int.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetTotalSkillLevel",
        Prototype = "GetTotalSkillLevel(var $templateID)",
        Description = "获得目标的所有技能等级之和",
        Return = "技能等级之和数字",
        Parameters = "templateID: 英雄模板id",
        Example = "GetTotalSkillLevel(1)")]
    public class GetTotalSkillLevel : IFunction
    {
        private int value;
        private IExpression[] parameters;

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;
            return true;
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            // Reset on every call, so a null HeroInfo yields 0.
            value = 0;
            HeroInfo heroInfo = null;
            rt.GetParam(parameters[0], out heroInfo);
            // Casting to object forces a reference null test rather than any == defined on
            // HeroInfo.
            if ((object)heroInfo == null)
                return;

            value = GameCore.CSingletonCore.Instance().Core.Account.HeroDevelop.GetTotalSkillLevel(heroInfo.m_dwTemplateID);
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return value; }
        }
        #endregion
    }
}
