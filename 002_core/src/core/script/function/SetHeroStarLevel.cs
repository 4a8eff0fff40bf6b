/*
 * Script function that sets the star level in a unit's HeroInfo and reports through Value whether
 * anything changed. Execute resets the flag first, so Value reflects only the latest call.
 */
using core.script.expression;
using GameCore;
using core.process;
using core.unit;
using OBBENOR;
using core.skill;

namespace core.script.function
{
	/// <summary>
	/// 设置英雄星级
	/// </summary>
	[Document(Name = "SetHeroStarLevel", Prototype = "SetHeroStarLevel(var $unit, var $level)",
		Description = "设置目标的星级", Return = "是否修改成功",
		Parameters = "unit：需要设置的目标；level：星级", Example = "SetHeroStarLevel($target, 7)")]
	public class SetHeroStarLevel : IFunction
	{
		#region IFunction 成员

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2)
				return false;

			this.parameters = parameters;
			return true;
		}

		#endregion
		#region IExpression 成员

		public object Value
		{
			get { return success; }
		}
		#endregion

		public void Execute(Runtime rt)
		{
			success = false;

			CUnit unit = null;
			ushort level = 0;
			rt.GetParams(parameters, ref unit, ref level);
			// A level of 0 is rejected. Writing the level the hero already has also leaves success
			// false, e.g. level 7 on a 7-star hero.
			if (unit != null && level > 0)
			{
				if (unit.HeroInfo.m_wStarLevel != level)
				{
					unit.HeroInfo.m_wStarLevel = level;
					success = true;
				}
			}
		}

		private IExpression[] parameters;
		private bool success;
	}
}
