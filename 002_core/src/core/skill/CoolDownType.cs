/*
 * Lists cooldown kinds; Count, at 3, equals the number of kinds before it.
 */
namespace core.skill
{
	public enum CoolDownType
	{
		Shared,
		Custom,
		Skill,
		Count,
	}
}
