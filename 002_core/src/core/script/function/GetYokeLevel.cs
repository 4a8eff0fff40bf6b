/*
 * Script function that returns the yoke level between two heroes given as uint IDs. Init requires
 * exactly two arguments. Execute reads both through GetParams and asks the account's
 * hero-development data for GetYokeLevel(heroID, friendID). Value returns the level as a ushort.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetYokeLevel",
        Prototype = "GetYokeLevel(var $heroID, var $friendID)",
        Description = "获得情缘等级",
        Return = "情缘等级",
        Parameters = "$heroID: 要获取的英雄ID, $friendID: 情缘英雄ID",
        Example = "GetYokeLevel(1, 2)")]
    public class GetYokeLevel : IFunction
    {
        private IExpression[] parameters;
        private ushort level;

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
            get { return level; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            level = 0;
            uint heroID = 0;
            uint friendID = 0;
            // Both IDs start at 0 and are passed by ref, so each stays 0 unless GetParams assigns
            // it.
            rt.GetParams<uint, uint>(parameters, ref heroID, ref friendID);
            level = GameCore.CSingletonCore.Instance().Core.Account.HeroDevelop.GetYokeLevel(heroID, friendID);
        }
        #endregion
    }
}
