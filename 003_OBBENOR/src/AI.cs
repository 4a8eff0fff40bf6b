/*
 * Shared AI constants and a factory that returns a new CAiController.
 */
namespace OBBENOR
{
	public class AI
	{
		public const double AI_EPS = 0.001;
		public const string COND_EXP_RES = "$$CondExpRes";

		public static IAiController CreateAiController()
		{
			return new CAiController();
		}
	}
}
