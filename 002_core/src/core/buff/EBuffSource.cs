/*
 * Lists where a buff came from, numbered from Skill at 0, with display text in Description
 * attributes.
 */
using System.ComponentModel;

namespace core.buff
{
	[Description("状态来源")]
	public enum EBuffSource
	{
		[Description("技能")]
		Skill = 0,
		[Description("状态")]
		Buff,
		[Description("被动状态")]
		PassiveBuff,
		[Description("服务器")]
		Server,
		[Description("其他")]
		Other,
	}
}
