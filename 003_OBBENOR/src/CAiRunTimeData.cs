/*
 * Runs one AI unit's script at runtime. It holds the current state, the variable storage built
 * from the state machine's declarations, breakpoints, watched variables, pending wait and sleep
 * events, started polls and an error flag. Start resets everything, marks the machine running and
 * switches to the initial state. Each switch runs the old state's exit block, clears timers, polls
 * and queued statements, then runs the new state's init block. BeginExecuteStatement follows a
 * statement chain through each statement's Execute, and queues statements instead of running them
 * while a wait or a breakpoint stop is active. _Resume later replays that queue. Pause only sets a
 * flag that the next executed statement checks.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR 
{
	public class CAiRunTimeData
	{
		/// <summary>
		/// The collection fields are created by their initializers before this body runs, so the
		/// Reset call below can clear them safely. With a null state machine, both the machine and
		/// the variable manager stay null.
		/// </summary>
		public CAiRunTimeData( CAiController pAiController, CAiStateMachine pAiStateMachine, IAiUnit pAiUnit, CTimerMgr pTimerMgr)
		{
			m_pAiController = pAiController;
			m_pTimerMgr = pTimerMgr;
			m_pAiUnit = pAiUnit;
			m_pCurState = null;
			m_bIsWait = false;
			m_bIsDebug = false;
			m_bIsRunning = false;
			m_pVariableMgr = null;
			
			// This must come before Reset, because the variable manager it builds is not touched
			// by Reset and is needed from the first SwitchState onward.
			_SetAiStateMachine( pAiStateMachine);
			
			Reset();
		}

		public CAiState GetCurState()
		{
			return m_pCurState;
		}
		
		
		public void SetID( uint dwID)
		{
			m_dwID = dwID;
		}
		
		public uint GetID()
		{
			return m_dwID;
		}
		
		public CAiStateMachine GetAiStateMachine()
		{
			return m_pAiStateMachine;
		}
		
		public IAiUnit GetAiUnit()
		{
			return m_pAiUnit;
		}
		
		public CAiController AiController 
		{
			get 
			{
				return this.m_pAiController;
			}
		}
		
		public CTimerMgr TimerMgr 
		{
			get 
			{
				return this.m_pTimerMgr;
			}
		}
		
		/// <summary>
		/// While the flag is true, BeginExecuteStatement queues each statement it reaches instead
		/// of running it, one per top sequence block, until a resume replays them.
		/// </summary>
		public void SetIsWait( bool bIsWait)
		{
			if ( m_bIsWait && !bIsWait)
			{
				m_bIsWait = bIsWait;
			}
			
			m_bIsWait = bIsWait;
		}
		
		public bool GetIsWait()
		{
			return m_bIsWait;
		}
		
		public bool ModifyVariable( string rstrVaribaleName, double dValue)
		{
			CStatement pModifyStatement = null;
			
			// Scope choice: when no breakpoint stop is active and a statement is executing, the
			// name is resolved in that statement's block scope. When stopped at a breakpoint or
			// idle, it is resolved in the machine's top-level declarations.
			if ( m_pBreakPointStatement == null)
			{
				pModifyStatement = m_pCurExecuteStatement;
			}

					
			CVariableDeclare pVariableDeclare = null;	
			string strVariableName = rstrVaribaleName.Trim();;
				
			if ( pModifyStatement != null)	
			{	
				// 根据语句块依次找到对应的变量定义,及变量value  					
				pVariableDeclare =  pModifyStatement.GetCurStatementBlock().GetVariableDeclareTree().GetVariableDeclare(strVariableName);														
			}
			else
			{
				pVariableDeclare = m_pAiStateMachine.GetTopVariableDeclareTree().GetVariableDeclare(strVariableName);				
			}
	
			// An undeclared name leaves every variable unchanged and reports false.
			if ( pVariableDeclare == null)
			{
				return false;
			}
		
			// Values live in the variable manager, keyed by declaration, so two blocks declaring
			// the same name map to separate values.
			CVariable pVariable = m_pVariableMgr.GetVariable( pVariableDeclare);
			pVariable.SetVariableValue( dValue);	
			
			return true;
		}
		
		
		/// <summary>
		/// Uses the same scope rules as ModifyVariable. rdValue stays 0 when the name is not
		/// declared in the chosen scope.
		/// </summary>
		public bool WatchVariable( string rstrVaribaleName, out double rdValue)
		{
			rdValue = 0;
			CStatement pModifyStatement = null;
			
			if ( m_pBreakPointStatement == null)
			{
				pModifyStatement = m_pCurExecuteStatement;
			}

					
			CVariableDeclare pVariableDeclare = null;	
			string strVariableName = rstrVaribaleName.Trim();;
				
			if ( pModifyStatement != null)	
			{	
				// 根据语句块依次找到对应的变量定义,及变量value  					
				pVariableDeclare =  pModifyStatement.GetCurStatementBlock().GetVariableDeclareTree().GetVariableDeclare(strVariableName);														
			}
			else
			{
				pVariableDeclare = m_pAiStateMachine.GetTopVariableDeclareTree().GetVariableDeclare(strVariableName);				
			}
	
			if ( pVariableDeclare == null)
			{
				return false;
			}
		
			CVariable pVariable = m_pVariableMgr.GetVariable( pVariableDeclare);
			rdValue = pVariable.GetVariableValue();	
			
			return true;
		}
		
		// 清空等待语句
		public void ClearWaitStatement()
		{
			m_oVecWaitStatement.Clear();
			m_oSetWaitSeqStatementBlock.Clear();
		}
		
		// 清空超时等待时间
		public void ClearWaitEvent()
		{
			// The values are copied first because RemoveWaitSeqStatementBlock deletes from
			// m_oMapWaitEvent, and deleting while enumerating that dictionary would invalidate the
			// enumerator.
			List< CWaitEventInfo> oVecWaitEventInfo = new List< CWaitEventInfo>();
			foreach ( var itWait in m_oMapWaitEvent)
			{
				oVecWaitEventInfo.Add( itWait.Value);
			}
					
			foreach ( var pWaitEventInfo in oVecWaitEventInfo )
			{
				RemoveWaitSeqStatementBlock( pWaitEventInfo.m_pWaitEvent);
			}
						
			m_oMapWaitEvent.Clear();
		}
		
		
		/// <summary>
		/// Wait events are keyed by the ID of the statement's top sequence block, so each block
		/// holds at most one pending wait. A second push for the same block returns false and keeps
		/// the first event.
		/// </summary>
		public bool PushWaitSeqStatementBlock( CWaitEvent pWaitEvent)
		{
			CSeqStatementBlock pSeqStatementBlock = pWaitEvent.m_pWaitStatement.GetTopSeqStatementBlock();
			if ( m_oMapWaitEvent.ContainsKey( pSeqStatementBlock.GetSeqStatementBlockID()))
			{
				return false;
			}
			
			m_oMapWaitEvent[ pSeqStatementBlock.GetSeqStatementBlockID()] = new CWaitEventInfo( pSeqStatementBlock, pWaitEvent);		
			return true;
			
		}

		/// <summary>
		/// Kills the event's timer before dropping the entry, so a removed wait can no longer fire.
		/// An unknown block returns false and leaves the timer running.
		/// </summary>
		public bool RemoveWaitSeqStatementBlock( CWaitEvent pWaitEvent)
		{
			CSeqStatementBlock pSeqStatementBlock = pWaitEvent.m_pWaitStatement.GetTopSeqStatementBlock();
			if ( !m_oMapWaitEvent.ContainsKey( pSeqStatementBlock.GetSeqStatementBlockID()))
			{
				return false;
			}
			
			m_pTimerMgr.KillTimer( pWaitEvent.m_pWaitTime);			
			pWaitEvent.m_pWaitTime = null;
			m_oMapWaitEvent.Remove( pSeqStatementBlock.GetSeqStatementBlockID());
					
			return true;
		}
		
		public void ClearSleepEvent()
		{
			// Copies the values first for the same reason as ClearWaitEvent, since each removal
			// edits the dictionary being cleared.
			List< CSleepEventInfo> oVecSleepEventInfo = new List< CSleepEventInfo>();
			foreach ( var itWait in m_oMapSleepEvent)
			{
				oVecSleepEventInfo.Add( itWait.Value);
			}
					
			foreach ( var pSleepEventInfo in oVecSleepEventInfo )
			{
				RemoveSleepSeqStatementBlock( pSleepEventInfo.m_pSleepEvent);
			}
						
			m_oMapSleepEvent.Clear();
		}
		
		
		// 添加语句块等待标志，执行语句中存在超时等待时使用
		public bool PushSleepSeqStatementBlock( CSleepEvent pSleepEvent)
		{
			CSeqStatementBlock pSeqStatementBlock = pSleepEvent.m_pSleepStatement.GetTopSeqStatementBlock();
			if ( m_oMapSleepEvent.ContainsKey( pSeqStatementBlock.GetSeqStatementBlockID()))
			{
				return false;
			}
			
			m_oMapSleepEvent[ pSeqStatementBlock.GetSeqStatementBlockID()] = new CSleepEventInfo( pSeqStatementBlock, pSleepEvent);		
			return true;
			
		}
		
		// 删除语句块等待标志，执行语句中存在超时等待时使用
		public bool RemoveSleepSeqStatementBlock( CSleepEvent pSleepEvent)
		{
			CSeqStatementBlock pSeqStatementBlock = pSleepEvent.m_pSleepStatement.GetTopSeqStatementBlock();
			if ( !m_oMapSleepEvent.ContainsKey( pSeqStatementBlock.GetSeqStatementBlockID()))
			{
				return false;
			}
			
			m_pTimerMgr.KillTimer( pSleepEvent.m_pSleepTime);			
			pSleepEvent.m_pSleepTime = null;
			m_oMapSleepEvent.Remove( pSeqStatementBlock.GetSeqStatementBlockID());
					
			return true;
		}

		
		// 是否断点语句
		public bool IsBreakPointStatement( CStatement pStatement)
		{
			// Breakpoints are keyed by statement sequence number, not by the statement object.
			if ( m_oSetBreakPoint.ContainsKey( pStatement.GetStatementSeq()))
			{
				return true;
			}	

			return false;
		}
		
		// 是否等待语句块
		public bool IsWaitSeqStatementBlock( CSeqStatementBlock pSeqStatementBlock)
		{
			// A block counts as blocked while it has either a pending wait event or a pending
			// sleep event. BeginExecuteStatement skips statements of such blocks.
			if ( m_oMapWaitEvent.ContainsKey( pSeqStatementBlock.GetSeqStatementBlockID()))
			{
				return true;
			}
			
			if ( m_oMapSleepEvent.ContainsKey( pSeqStatementBlock.GetSeqStatementBlockID()))
			{
				return true;
			}
			
			return false;
		}
		
		// 打印关注的变量	
		public void PrintWatchVariable()
		{
			double value;
			// Reads each watched name through WatchVariable, using the same scope rules. Names no
			// longer declared in the current scope simply report false.
			foreach ( var strWatchVariableName in m_oSetWatchVariable)
			{
				value = 0;
				WatchVariable( strWatchVariableName, out value );
			}	
		}	
		
		// 添加关注的变量	
		public bool AddWatchVariable( string rstrVaribaleName)
		{
			string strVaribaleName = rstrVaribaleName.Trim();
			if ( m_oSetWatchVariable.Contains( strVaribaleName))
			{
				return false;
			}
			
			// Only names the variable manager can resolve by name are accepted. Duplicates after
			// trimming are rejected.
			if ( m_pVariableMgr.GetVariable( strVaribaleName) == null)
			{
				return false;
			}
			
			m_oSetWatchVariable.Add( strVaribaleName);
			return true;
		}
		
		// 删除关注的变量	
		public bool RemoveWatchVariable( string rstrVaribaleName)
		{
			string strVaribaleName = rstrVaribaleName.Trim();
			if ( !m_oSetWatchVariable.Contains( strVaribaleName))
			{
				return false;
			}
			
			m_oSetWatchVariable.Remove( strVaribaleName);		
			return true;
		}

        // 设置显示行断点
		public bool AddBreakPointStatement( uint dwLineNum)
		{
			// Maps a source line to its statement through the state machine. A line with no
			// statement yields false.
			CStatement pStatement = m_pAiStateMachine.GetStatement( dwLineNum);
			if ( pStatement == null)
			{
				return false;
			}
			
			return AddBreakPointStatement( pStatement );
		}
		
		
		// 删除显示行断点
		public bool RemoveBreakPointStatement( uint dwLineNum)
		{
			CStatement pStatement = m_pAiStateMachine.GetStatement( dwLineNum);
			if ( pStatement == null)
			{
				return false;
			}
			
			return RemoveBreakPointStatement( pStatement);
		}

		// 设置断点
		public bool AddBreakPointStatement( CStatement pStatement)
		{
			if ( pStatement == null)
			{
				return false;
			}
			
			// At most one breakpoint per sequence number; re-adding returns false.
			if ( m_oSetBreakPoint.ContainsKey( pStatement.GetStatementSeq()))
			{
				return false;
			}
			
			m_oSetBreakPoint[ pStatement.GetStatementSeq()] = pStatement;
			return true;
		}
		
		// 删除断点
		public bool RemoveBreakPointStatement( CStatement pStatement)
		{	
			if ( pStatement == null)
			{
				return false;
			}
			
			if ( !m_oSetBreakPoint.ContainsKey( pStatement.GetStatementSeq()))
			{
				return false;
			}
			
			m_oSetBreakPoint.Remove( pStatement.GetStatementSeq());
			
			return true;
		}
		
		// 清空断点
		public void ClearBreakPointStatement()
		{
			m_oSetBreakPoint.Clear();	
		}
		
		public bool Pause()
		{
			// The flag is only set here. The stop happens when BeginExecuteStatement next reaches
			// a statement, which is queued and recorded as the breakpoint statement.
			if ( !GetRunning())
			{
				return false;
			}
						
			// 设置外部暂停标志
			m_bExternalPause = true;
			return true;	
		}
		
		public bool Resume()
		{
			// An external resume clears the pause flag. It passes bIsJumpBreak = true, so the
			// statement stopped at a breakpoint runs instead of stopping again on the same
			// breakpoint.
			if ( _Resume( false, true))
			{
				return true;							
			}
			
			return false;
		}
		
		/// <summary>
		/// Used from within execution. It never clears an external pause, so a user pause survives
		/// internal resumes.
		/// </summary>
		public bool InternalResume( bool bIsJumpBreak)
		{
			return _Resume( true, bIsJumpBreak);
		}

		/// <summary>
		/// Replays queued statements in their queued order. Example: stopped at statement S, which
		/// has a breakpoint. Resume sets m_bIsJumpBreak, so S executes, the flag is cleared after
		/// its successful Execute, and the next breakpointed statement stops the run again.
		/// </summary>
		private bool _Resume( bool bInternalResume, bool bIsJumpBreak)
		{	
			if ( !GetRunning())
			{
				return false;
			}
			
			//内部resume的地方不要置，保证暂停之后外部resume能真正的执行	
			if ( !bInternalResume)
			{
				// 设置外部resume标志
				m_bExternalPause = false;		
			}
			 
			
			int nIndex = 0;
			// The queue is copied and then cleared before replaying, because replayed statements
			// may queue themselves again, for example at the next breakpoint or while waiting.
			List< CStatement> oCopyVecWaitStatement = new List<CStatement>();
		    oCopyVecWaitStatement.AddRange( m_oVecWaitStatement );

			//开始一轮执行前先进行清理 否则执行中的resume以及resume中的waitFire会导致wait容器塞入实现清除的数据，造成逻辑混乱
			ClearWaitStatement();
			m_bIsJumpBreak = bIsJumpBreak;

			//清理断点状态，以免resume过程中卡断点			
			m_pBreakPointStatement = null;
			
			//开始依次执行每一句语句，这样可以保证不遗漏断点   add resume time:2014-09-23
			for ( nIndex = 0; nIndex < oCopyVecWaitStatement.Count; ++nIndex )
			{
				// The first failing statement ends the replay with false. Statements after it in
				// the copy are not queued again.
				if( !BeginExecuteStatement( oCopyVecWaitStatement[nIndex]))
				{
					return false;
				}
			}

			oCopyVecWaitStatement.Clear();
			
			return true;
		}
		
		//设置状态机资源
		private void _SetAiStateMachine( CAiStateMachine pAiStateMachine)
		{		
			// A null machine leaves the current machine and variable manager untouched.
			if ( pAiStateMachine == null)
			{
				return;
			}
			
			// 清空以前变量管理器
			if ( m_pVariableMgr != null)
			{
				m_pVariableMgr = null;
			}
			
			m_pAiStateMachine = pAiStateMachine;		
			m_pVariableMgr = new CVariableMgr( m_pAiStateMachine.GetStringTable() );
			
			// Registration stops at the first declaration AddVariable rejects, so later
			// declarations get no storage.
			foreach( CVariableDeclare pVariableDeclare in m_pAiStateMachine.GetAllVariableDeclare())
			{
				if( !m_pVariableMgr.AddVariable( pVariableDeclare))
				{
					return;
				}
			}	
		}
		
		// 切换状态
		public bool SwitchState( string rstrToState)
		{
			// Resolves the state by name in the owning machine. An unknown name returns false
			// without leaving the current state.
			CAiState pToState = m_pAiStateMachine.GetState( rstrToState);
			if ( pToState == null)
			{
				return false;
			}	
			
			return SwitchState( pToState);
		}
		
		public bool SwitchState( CAiState pToState)
		{
			if ( pToState == null)
			{
				return false;
			}
			
			// States from another machine are refused, because the variable manager and
			// breakpoints belong to this machine.
			if ( m_pCurState != null && ( m_pCurState.GetAiStateMachine() != pToState.GetAiStateMachine()))
			{
				CLogProcessor.Instance().LOG_CRI("machine is not same!" );
				return false;
			}
			
			// Switching to the current state succeeds without running its exit or init blocks.
			if ( m_pCurState == pToState)
			{
				return true;
			}
			
			// 执行当前状态退出语句块
			if ( m_pCurState != null && !m_pCurState.ExecuteUnInitStatementBlock( this))
			{
				// If the exit block fails, nothing is cleared and the current state stays.
				return false;	
			}

			ClearSleepEvent(); 
			//状态切换时停掉所有定时器
			ClearWaitEvent(); //状态切换时要清理掉WaitTime
			ClearPoll();
			// 清除等待语句，断点状态
			ClearWaitStatement();
			// Sleep and wait timers, polls, queued statements and the breakpoint stop all belong
			// to the old state and are dropped. The new state is then made current before its init
			// block runs, so that block sees it as the current state. If the init block fails, the
			// switch has still happened.
			m_pBreakPointStatement = null;

			// 切换状态																						
			m_pCurState = pToState;	
			
			// 执行切换状态初始化语句块
			if ( !m_pCurState.ExecuteInitStatementBlock( this))
			{
				return false;					
			}
			return true;
		}
		
		public bool BeginExecuteStatement( CStatement pStatement)
		{
			// Each chain starts as a general statement. Execute may change this type for control
			// statements.
			m_nCtrlStatementType = ECtrlStatementType.ECST_GENERNAL;
			CStatement pNext = null;
			
			// Runs statements one after another. Each Execute hands back the next statement
			// through pNext, and a null next ends the chain.
			while ( pStatement != null)
			{
				// A statement from a different machine sets an error, unless one is already
				// recorded, and stops the chain.
				if ( pStatement.GetCurStatementBlock().GetAiStateMachine() != m_pAiStateMachine)
				{
					if ( !GetError())
					{
						SetError( "not the same ai machine!\n");
					}
					
					return false;
				}
						
				// 检查是否有运行时错误
				if (  m_bError)
				{
					CLogProcessor.Instance().LOG_CRI("AI Error:{0}", m_strError );
					return false;
				}
				
				CSeqStatementBlock pSeqStatementBlock = pStatement.GetTopSeqStatementBlock();
                //10.14将断点卡住增加到sleep waitfire中去 时间误差存在可能出现任务执行两次 （下一个时间执行）
                //当批量判断sleep or waitfire后面的else if不需要再判读断点


                //对于sleep（以及WaitFire） 的执行要考虑断点  否则导致执行会出现
                if (IsWaitSeqStatementBlock(pSeqStatementBlock))
                {
                    // A statement whose block waits on a sleep or wait event is neither run nor
                    // queued. The chain ends here with success.
                    return true;
                }

                //判断是否到达断点
                //第一：当目标语句块不是等待语句块 以及 语句块或者语句被断点影响到即加入wait容器
                //若是wait的容器则先判定wait容器中是否存在先暂不进入此分支
                
                //第二：当目标语句块是等待语句块 而且无法与其中的语句相关联 应该压入wait容器
                //当前语句块是等待语句块,且wait中没有

                if (GetIsWait() || m_pBreakPointStatement != null )
			    {
                    // While the wait flag or a breakpoint stop is active, the statement is queued
                    // for _Resume, but only the first one per top sequence block. Later statements
                    // of an already queued block are dropped.
                    if ( m_oSetWaitSeqStatementBlock.ContainsKey( pSeqStatementBlock.GetSeqStatementBlockID()) )
				    {
					    return true;
				    }
				
				    m_oVecWaitStatement.Add( pStatement);
				    m_oSetWaitSeqStatementBlock[ pSeqStatementBlock.GetSeqStatementBlockID()] = pSeqStatementBlock ;
				    return true;
			    }
			
			
			    // 当前语句块不是等待语句块 而且 语句块或者语句被断点影响到
			    // 设置当前断点 加入wait容器 语句块也加入到容器中 用于判断是否重复
			    // 1.断点阻断语句块流程			
			    if (!m_bIsJumpBreak)
			    {
                    // With m_bIsJumpBreak set, both the external pause and breakpoints are passed
                    // over until a statement executes successfully.
                    if (m_bExternalPause || IsBreakPointStatement(pStatement))
				    {
					    // Records the stop, queues the statement and its block, and prints watched
					    // variables. Returning true means suspended, not failed.
					    m_pBreakPointStatement = pStatement;
					    m_oVecWaitStatement.Add( pStatement);
					    m_oSetWaitSeqStatementBlock[ pSeqStatementBlock.GetSeqStatementBlockID()] = pSeqStatementBlock;
					    PrintWatchVariable();	
					    return true;
				    }
                }	
			
				// 执行语句段
				m_pCurExecuteStatement = pStatement;
				
				// 注意！！ 此时pStatement内部可能会修改其执行上下文！！
				// 所以以上执行环境必须赋值结束
				// 当执行完成后需要重新确定执行的语句，因为pStatement已被修改。
				GetIsDebug();
				// m_pCurExecuteStatement is set before Execute so that variable lookups made
				// during execution use this statement's block scope.
				if ( !pStatement.Execute( this ,ref pNext ))
				{
					m_pCurExecuteStatement = null;
					
					// 检查是否有运行时错误
					CLogProcessor.Instance().LOG_CRI("{0},  error!", pStatement.GetStatementString() );
					if ( !GetError())
					{
						// The first error message is kept. A failure while an error already exists
						// only logs.
						string strError = "LineNum:" +  pStatement.GetLineNum().ToString()+ " error!\n";
						SetError( strError);
					}
					
					return false;
				}
				
				// 继续流程
				m_pCurExecuteStatement = null;
				// The jump past a breakpoint lasts for exactly one successful statement.
				m_bIsJumpBreak = false;
				
				// 检查是否有运行时错误
				if ( m_bError)
				{
					// Execute may record an error through SetError yet still return true, so the
					// flag is checked again here.
					CLogProcessor.Instance().LOG_CRI("AI Error:{0}", m_strError );
					return false;
				}

				m_pCurExecuteStatement = null;
				pStatement = pNext;
			}
			
			return true;
		}
		
		// 启动一个轮循
		public bool StartPoll( string rstrPollName, uint dwIntervalTime)
		{
			string strPollName = rstrPollName.Trim();
			// 不能重复启动一个轮循
			if ( m_oMapStartedPollInfo.ContainsKey( strPollName))
			{
				// An already started poll is not restarted, and its interval stays unchanged. This
				// still counts as success.
				return true;
			}
			
			// Polls are looked up in the current state, so this needs a current state, which
			// exists only after Start.
			CPoll pPoll = m_pCurState.GetPoll( strPollName);
			if ( pPoll == null)
			{
				return false;
			}
			
			CStartedPollInfo pStartedPollInfo = new CStartedPollInfo( pPoll, this );
			// The timer is bound to its poll info before scheduling, so each tick can reach that
			// poll and this runtime.
			pStartedPollInfo.m_oPollTimer.Bind( pStartedPollInfo );
			// The poll timer fires every dwIntervalTime ms until StopPoll kills it.
			m_pTimerMgr.SetTimer( pStartedPollInfo.m_oPollTimer, "CAiRunTimeData::StartPoll, poll timer", dwIntervalTime, uint.MaxValue, 0);
			m_oMapStartedPollInfo[ strPollName] = pStartedPollInfo;
					
			return true;
						
		}
		
		public bool StopPoll( string rstrPollName)
		{
			string strPollName = rstrPollName.Trim();
			CStartedPollInfo pStartedPollInfo;
			// Stopping a poll that was never started returns false.
			if ( !m_oMapStartedPollInfo.TryGetValue( strPollName, out pStartedPollInfo))
			{
				return false;
			}		
			
			m_pTimerMgr.KillTimer( pStartedPollInfo.m_oPollTimer);
			pStartedPollInfo.m_oPollTimer = null;
			m_oMapStartedPollInfo.Remove( strPollName);
			
			return true;
		}
		
		public void ClearPoll()
		{
			// Names are copied first because StopPoll removes entries from the map being walked.
			List< string> oVecClearPollInfoName = new List<string>();
			foreach ( var itStarted in m_oMapStartedPollInfo)
			{
				oVecClearPollInfoName.Add( itStarted.Key);
			}
					
			foreach ( var pClearPollName in oVecClearPollInfoName )
			{
				StopPoll( pClearPollName);
			}
						
			m_oMapStartedPollInfo.Clear();	
		}

		// 启动Ai状态机
		public bool Start()
		{
			if ( GetRunning())
			{
				return false;
			}
			
			// Reset runs before the running flag is set, because Reset clears that flag.
			Reset();
									
			// 将Ai设为启动	
			SetRunning( true);	
			
			// 切换到初始化状态
			CAiState pState = m_pAiStateMachine.GetInitState();
			GetIsDebug();
			
			// 切换到初始状态
			if ( !SwitchState( pState))
			{
				// The running flag stays set even when switching to the initial state fails.
				CLogProcessor.Instance().LOG_CRI("start error!" );
				return false;
			}
			
			return true;
			
		}
		
		public bool Stop()
		{
			if ( !GetRunning())
			{
				CLogProcessor.Instance().LOG_CRI("ai is not running!" );
				return false;				
			}
			
			// 执行当前状态退出语句块
			if ( m_pCurState != null && !m_pCurState.ExecuteUnInitStatementBlock( this))
			{
				// If the exit block fails, the machine keeps running and nothing is reset.
				return false;	
			}
			
			// 清除相关
			Reset();
			GetIsDebug();
			return true;
		}
		
		/// <summary>
		/// Stops all sleep, wait and poll timers and clears run state. Breakpoints, watched
		/// variables, variable values, the ID and the debug flag are kept, so they survive Stop and
		/// Start.
		/// </summary>
		public void Reset()
		{
			
            //状态切换时停掉所有定时器
			ClearSleepEvent();
			ClearWaitEvent(); //状态切换时要清理掉WaitTime
			ClearPoll();
			// 清除等待语句，断点状态
			// 清空相关				
			m_bError = false;
			m_strError = "";
			
			// 此状态机是否运行
			m_bIsRunning = false;
			
			// 是否是外部暂停引起的断点停止
			m_bExternalPause = false;	
			
			// 当前运行状态	
			m_pCurState = null;
			
			// 清空栈
			m_oVecWaitStatement.Clear();
			m_oSetWaitSeqStatementBlock.Clear();
			
			// 断点语句块
			m_pBreakPointStatement = null;
			
							
			// 正在执行的当前语句
			m_pCurExecuteStatement = null;
			
			// 语句超时挂起标志
			m_bIsWait = false;
			
			// 常规语句	
			m_nCtrlStatementType = ECtrlStatementType.ECST_GENERNAL;			
			// 指定启动时是否开启断点，调试相关(waitFire和resume
			m_bIsJumpBreak = false;
				
		}

		// 设置错误信息		
		public void SetError( string rstrError)
		{
			// Overwrites any earlier message. Callers in this class check GetError first to keep
			// the first error.
			m_bError = true;
			m_strError = rstrError;
		}
		
		// 获得错误信息
		public bool GetError()
		{
			return m_bError;	
		}
		
		// 设置运行标志	
		public void SetRunning( bool bRunning)
		{
			m_bIsRunning = bRunning;
		}
		
		// 停止运行标志	
		public bool GetRunning()
		{
			return m_bIsRunning;
		}
		
		// 获得变量管理器
		public CVariableMgr GetVariableMgr()
		{
			return m_pVariableMgr;
		}
		
		// 设置常规语句标志	
		public void SetCtrlStatementType( ECtrlStatementType nCtrlStatementType)
		{
			m_nCtrlStatementType = nCtrlStatementType;
		}
		
		// 获得常规语句属性	
		public ECtrlStatementType GetCtrlStatementType()
		{	
			return m_nCtrlStatementType;
		}
		
		// 获得当前执行语句	
		public CStatement GetCurExecuteStatement()
		{
			return m_pCurExecuteStatement;
		}
		
		// 触发一个事件
		public bool FireEvent( string rstrEvent)
		{
			// Events are ignored when there is no state, when the machine is not running, or while
			// externally paused.
			if ( m_pCurState == null)
			{
				return false;
			}
			
			// 检查是否正在运行
			if ( !GetRunning())
			{
				return false;
			}
			
			// 检查是否是中断状态
			if ( m_bExternalPause)
			{
				return false;
			}
			
			string strEventName = rstrEvent.Trim();
			// 找到对应事件
			CAiEvent pEvent = m_pCurState.GetEvent( strEventName );
			if ( pEvent == null)
			{
				return false;
			}
			
			// 开始执行
			BeginExecuteStatement( pEvent.GetSeqStatementBlock().GetExecuteStatement() );
			
			// True means the event was found and its block started, whatever the execution result.
			return true;
			
		}
		
		public void SetIsDebug( bool bIsDebug)
		{
			m_bIsDebug = bIsDebug;
		}
		
		public bool GetIsDebug()
		{
			return m_bIsDebug;
		}

        private bool m_bIsDebug;
		// 是否运行是否是有错误退出
		private bool m_bError;
		
		//报错信息
		private string m_strError;
		
		// 是否运行标志
		private bool m_bIsRunning;
		
		// 是否是外部暂停
		private bool m_bExternalPause; 
		
		private IAiUnit m_pAiUnit; 
		
		private CAiState m_pCurState;
		
		/// <summary>
		/// Stored and returned as is; nothing in this class reads it.
		/// </summary>
		private uint m_dwID;
		
		// 保存语句块，当等待或断点时执行
		private CStatement m_pBreakPointStatement;
		
		/// <summary>
		/// Built once per state machine by _SetAiStateMachine and holds the values for all declared
		/// variables.
		/// </summary>
		private CVariableMgr m_pVariableMgr;
		private CAiStateMachine m_pAiStateMachine;
		
		// 保存当前语句
		private CStatement m_pCurExecuteStatement;
		
		// 设置此状态机是否已经超时
		private bool m_bIsWait;
		
		// 设置是否跳过断点
		private bool m_bIsJumpBreak;
		
		// 设置是否是特殊语句
		private ECtrlStatementType m_nCtrlStatementType;

        // 设置睡眠信息列表
        private SortedDictionary<uint, CSleepEventInfo> m_oMapSleepEvent = new SortedDictionary<uint, CSleepEventInfo>();
        // 设置等待信息阻塞表
		private SortedDictionary< uint, CWaitEventInfo> m_oMapWaitEvent = new SortedDictionary<uint, CWaitEventInfo>();
		
		// 设置断点信息表
		private SortedDictionary< uint, CStatement> m_oSetBreakPoint = new SortedDictionary<uint, CStatement>();
		
		// 设置 变量监视 表
		private SortedSet< string> m_oSetWatchVariable = new SortedSet<string>();
		
		// 设置 等待语句 表
		private List< CStatement> m_oVecWaitStatement = new List<CStatement>();	
		/// <summary>
		/// IDs of the top sequence blocks that already have a statement in m_oVecWaitStatement.
		/// They keep the queue to one statement per block.
		/// </summary>
		private SortedDictionary< uint, CSeqStatementBlock> m_oSetWaitSeqStatementBlock = new SortedDictionary<uint, CSeqStatementBlock>();
		
		// 每个轮循对应的轮循定时器
		private SortedDictionary< string, CStartedPollInfo > m_oMapStartedPollInfo = new SortedDictionary<string, CStartedPollInfo>();
	
		/// <summary>
		/// Supplied by the caller and used to schedule poll timers and to kill wait and sleep
		/// timers.
		/// </summary>
		private CTimerMgr m_pTimerMgr;

        private CAiController m_pAiController;	
	}
}
