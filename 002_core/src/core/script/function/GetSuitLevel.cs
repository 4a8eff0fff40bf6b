/*
 * Script function that returns a hero's current suit level. Init requires exactly one argument.
 * Execute reads the argument as a uint hero ID through GetParams and asks the account's
 * hero-development data for GetCurrentSuitLevel. Value returns the result as a ushort.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetSuitLevel",
        Prototype = "GetSuitLevel(var $heroID)",
        Description = "获得境界等级",
        Return = "境界等级",
        Parameters = "$heroID: 要获取的英雄ID",
        Example = "GetSuitLevel(1)")]
    public class GetSuitLevel : IFunction
    {
        private IExpression[] parameters;
        private ushort level;

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;
            return true;
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return level; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            level = 0;
            // heroID is passed by ref, so it stays 0 unless GetParams assigns it.
            uint heroID = 0;
            rt.GetParams<uint>(parameters, ref heroID);
            level = GameCore.CSingletonCore.Instance().Core.Account.HeroDevelop.GetCurrentSuitLevel(heroID);
        }
        #endregion
    }
}
