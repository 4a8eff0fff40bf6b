/*
 * Returns the core's FrameBeginTime as a uint, meant for measuring time differences between calls
 * rather than as a calendar time.
 */
using System;
using core.script.expression;
using core.process;
using GameCore;

namespace core.script.function
{
    [Document(
         Name = "GetCurrentTime",
         Prototype = "GetCurrentTime()",
         Description = "获得当前时间，用来计算相对时间，不能用来当作日期的时间",
         Return = "当前帧的时间",
         Example = "GetCurrentTime()"
         )]
    public class GetCurrentTime : IFunction
    {
		private uint time;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            return true;
        }

        public Object Value
        {
            get { return time; }
        }

        public void Execute(Runtime rt)
        {
            // Read fresh on every Execute; Value only returns the stored copy.
            time = GameCore.CSingletonCore.Instance().Core.FrameBeginTime;
        }

        #endregion
    }
}
