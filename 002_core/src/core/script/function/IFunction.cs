/*
 * Lists heal sources, Skill at 0 and Buff at 1, and declares IFunction, an expression that Init
 * sets up from parameter expressions.
 */
using System.ComponentModel;

namespace core.script.function
{
	[Description("治疗来源")]
	public enum EHealSource
	{
		[Description("技能")]
		Skill = 0,
		[Description("状态")]
		Buff,
	}

	/// <summary>
	/// 最基础的脚本函数。参数和返回值全部为IExpression，可以嵌套。
	/// </summary>
	public interface IFunction :
		expression.IExpression
	{
		bool Init(expression.IExpression[] parameters);
	}
}
