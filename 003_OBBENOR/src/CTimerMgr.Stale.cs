// 定时器管理类 
namespace OBBENOR
{
	/// <summary>
	/// Keeps its own clock, advanced only by the amount passed to Update, and hands timer storage
	/// and callbacks to CTimerMgrMin.
	/// </summary>
	public class CTimerMgr
	{

		public bool Init()
		{
			return true;
		}
		
		public void Update( uint dwInterval)
		{
			m_dwCurTime += dwInterval;
		}
		
		public uint GetCurTimeTick()
		{
			return m_dwCurTime;
		}
		
		// 设置定时器 
		public CTimer SetTimer( ITimerFunc func, string rstrDesc, uint dwStart, uint dwInterval, uint dwTimes)
		{
			CTimer pTimer = m_oTimerMgr.NewTimer();
			// The new timer is started against the current tick, so its start time is relative to
			// the manager's clock.
			pTimer.Start( m_dwCurTime, rstrDesc, dwStart, dwInterval, dwTimes);
			m_oTimerMgr.AttachTimerFunc( pTimer, func);
			return pTimer;
		}
		
		
		// 关闭定时器 
		public bool KillTimer( CTimer pTimer )
		{
			// Success is reported only when FreeTimer returns zero.
			return m_oTimerMgr.FreeTimer( pTimer) == 0;
		}
		
		
		private CTimerMgrMin		m_oTimerMgr = new CTimerMgrMin();
		private uint						m_dwCurTime;
	}
}
