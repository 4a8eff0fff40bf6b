/*
 * A timer that calls RequestIfRobNotZero on its bound YaBiaoProcessor each time it fires. The
 * reference starts out null, so Bind must be called before the first tick.
 */
using System.Security;
using System.Security.Cryptography;
using OBBENOR;

namespace GameCore 
{
	class CYaBiaoRobTimesUpdateTimer : CTimer
	{
		public CYaBiaoRobTimesUpdateTimer()
		{
			m_pYaBiaoProcessor = null;
		}
		public void Bind( YaBiaoProcessor pYaBiaoProcessor)
		{
			m_pYaBiaoProcessor = pYaBiaoProcessor;
		}
		public override void OnTimer( )
		{
			m_pYaBiaoProcessor.RequestIfRobNotZero( );
		}
		private YaBiaoProcessor m_pYaBiaoProcessor;
	}
}
