/*
 * Exposes the singleton's core object to scripts: Init accepts any arguments, Execute does
 * nothing, and Value reads CSingletonCore.Instance().Core afresh on each access.
 */
using System;
using core.script.expression;
using GameCore;
using OBBENOR;

namespace core.script.function
{
    //得到客户端逻辑Core对象
    [Document(
         Name = "GetGameCore",
         Prototype="GetGameCore()",
         Description = "只能在客户端运行！得到客户端逻辑Core对象，需要用ImportObject导入",
         Return = "客户端逻辑Core对象",
         Example = "GetGameCore()")]
    class GetGameCore : IFunction
    {

        #region IFunction 成员

        public Object Value
        {
            get { return CSingletonCore.Instance().Core; }
        }

        public void Execute(Runtime rt)
        {
        }

        public bool Init(IExpression[] parameters)
        {
            return true;
        }

        #endregion
    }
}
