/*
 * Lists skill sources by position: Client 0, Server 1, ClientOffline 2.
 */
namespace core.skill
{
	public enum SkillSource
	{
		Client,
		Server,
		ClientOffline,
	}
}
