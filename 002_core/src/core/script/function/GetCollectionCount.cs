/*
 * Script function that returns how many members a collection holds. Init accepts exactly one
 * argument and returns false for any other count. Execute reads that argument as an ICollection
 * through the runtime and stores its Count, which Value returns as an int.
 */
using System.Collections;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    /// <summary>
    /// 获得集合中的成员数量，function name = "GetCollectionCount"
    /// parameter[0] is collection, others are ignored
    /// return number
    /// </summary>
    [Document(
        Name = "GetCollectionCount",
        Prototype = "GetCollectionCount(var $collection)",
        Description = "获得集合成员数量",
        Return = "数量",
        Parameters = "collection: 集合对象",
        Example = "GetCollectionCount(GetBattleRoles())")]
    public class GetCollectionCount : IFunction
    {
        private IExpression[] parameters;
        private int count;

        #region IExpression members
        public object Value
        {
            get { return count; }
        }
        #endregion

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
            ICollection ic;
            rt.GetParam(parameters[0], out ic);
            // Count at the moment of this call; for example, a collection of three roles gives 3.
            count = ic.Count;
        }
        #endregion
    }
}
