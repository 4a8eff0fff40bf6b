/*
 * Script function, used with no arguments, that returns the creation time of the core's current
 * scene as a uint. Init accepts any argument list. Execute reads CreatedTime from the singleton
 * core on each call, so Value reflects the scene that was current at the last Execute.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
    [Document(
        Name = "GetSceneCreatedTime",
        Prototype = "GetSceneCreatedTime()",
        Description = "获得当前场景创建时间，用来计算相对时间，不能用来当作日期的时间",
        Return = "当前当前场景创建时间",
        Example = "GetSceneCreatedTime()")]
    public class GetSceneCreatedTime : IFunction
    {
        private uint time;

        #region IFunction members
        public bool Init(IExpression[] parameters)
        {
            return true;
        }
        #endregion

        #region IExpression members
        public object Value
        {
            get { return time; }
        }
        #endregion

        #region IStatement members
        public void Execute(Runtime rt)
        {
            time = GameCore.CSingletonCore.Instance().Core.Scene.CreatedTime;
        }
        #endregion
    }
}
