/*
 * Registers a script function whose Init accepts any argument list, whose Execute does no work and
 * whose Value always returns 0, so the team ID argument has no effect on the result.
 */
using System;
using core.script.expression;
using core.skill;
using GameCore;
using core.unit;
using core.unit.develop;

namespace core.script.function
{
	/// <summary>
	/// 获得支持率
	/// </summary>
    [Document(
         Name = "GetEliteMatchSupportDegree",
         Prototype = "GetEliteMatchSupportDegree(var $teamID)",
         Description = "获得支持率",
         Return = "支持率",
         Parameters = "teamID: 队伍ID",
         Example = "GetEliteMatchSupportDegree(102)"
         )]
	public class GetEliteMatchSupportDegree: IFunction
	{
		public bool Init(IExpression[] parameters)
		{
			
			return true;
		}

		public Object Value
		{
			get { return 0; }
		}

		public void Execute(Runtime rt)
		{
		}
	}
}
