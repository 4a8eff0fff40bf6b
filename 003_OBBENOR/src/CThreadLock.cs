/*
 * A re-entrant Monitor lock on itself; pair each Lock with an UnLock.
 */
using System.Threading;

namespace OBBENOR
{
	public class CThreadLock
	{
		public bool Lock()
		{
			Monitor.Enter(this);
			return true;
		}
		public bool UnLock()
		{
			Monitor.Exit(this);
			return true;
		}
	}
}
