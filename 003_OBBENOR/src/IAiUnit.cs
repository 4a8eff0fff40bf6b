namespace OBBENOR
{
	/// <summary>
	/// The unit an AI script runs for; the AI layer only passes it on to actions and conditions.
	/// </summary>
	public interface IAiUnit
	{
	}
}
