/*
 * A timer callback that polls a wait event's condition. On each tick it either finishes the wait
 * or, when a finite timeout still has time left, subtracts the poll interval and returns to wait
 * for the next tick. Finishing clears the wait flag and unregisters the event. It then optionally
 * stores 1 for condition met or 0 for timeout in the action's result variable, and resumes
 * execution at the action's next statement.
 */
namespace OBBENOR
{
	public class CWaitTimer : CTimer
	{
		private CWaitEvent m_pWaitEvent;
		public CWaitTimer(CWaitEvent pWaitEvent)
		{
			m_pWaitEvent = pWaitEvent;
		}
		public override void OnTimer()
		{
			CActionStatement pAction = m_pWaitEvent.m_pWaitStatement as CActionStatement;
			CAiRunTimeData pRuntimeData = m_pWaitEvent.m_pAiRunTimeData;
			bool bResult = false;
			if (m_pWaitEvent.m_pWaitConditionExpression.Check(m_pWaitEvent.m_pAiRunTimeData))
			{
				bResult = true;
			}
			else
			{
				// A timeout of uint.MaxValue means waiting with no limit, so the timer only
				// finishes once the condition holds.
				if (m_pWaitEvent.m_dwTimeOut != uint.MaxValue)
				{
					// Example: with 250 remaining and a poll time of 100, ticks leave 150 and then
					// 50. On the third tick 50 is not greater than 100, so the wait finishes with
					// bResult false.
					if (m_pWaitEvent.m_dwRemainTime > m_pWaitEvent.m_dwPollTime)
					{
						m_pWaitEvent.m_dwRemainTime = m_pWaitEvent.m_dwRemainTime - m_pWaitEvent.m_dwPollTime;
						return;
					}
				}
				else
				{
					return;
				}
			}
			if (m_pWaitEvent.m_bIsWait)
			{
				m_pWaitEvent.m_pAiRunTimeData.SetIsWait(false);
			}
			pRuntimeData.RemoveWaitSeqStatementBlock(m_pWaitEvent);
			if (pAction.GetNeedReturnResult())
			{
				CVariableDeclare returnVarDeclare = pAction.GetResultVariableDeclare();
				if (returnVarDeclare == null)
				{
					// Without a declared result variable, or when the variable is not found, the
					// method returns here. The next statement then does not run.
					return;
				}
				CVariable pResultVariable = pRuntimeData.GetVariableMgr().GetVariable(returnVarDeclare);
				if (pResultVariable == null)
				{
					return;
				}
				pResultVariable.SetVariableValue(bResult ? 1 : 0);
			}
			var pNextStatement = pAction.GetNextExecuteStatement(false);
			pRuntimeData.BeginExecuteStatement(pNextStatement);
			pRuntimeData.InternalResume(false);
			return;
		}
	}
}
