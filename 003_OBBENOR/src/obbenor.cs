/*
 * Holds a string table that assigns each distinct string an index, the built-in script actions of
 * an AI runtime, and helpers that list variable declarations and read their values through a
 * variable manager. Each action reports itself as a system action, exposes a script name, and
 * CreateCopy returns a fresh instance. Parameters are read in order by _DefineParam, and _Execute
 * does the work against the shared CAiRunTimeData. Sleep and wait actions build an event, push it
 * onto the runtime data, then arm a timer for it. Control-flow actions only record a statement
 * type for the code that runs the statements.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UInt32 = System.UInt32;
using Int64 = System.Int64;
using Int32 = System.Int32;
using Byte = System.Byte;
using UInt16 = System.UInt16;

namespace OBBENOR
{
	/// <summary>
	/// Interns strings into a growing list, with a sorted map from each string back to its
	/// position, so every stored string has exactly one index.
	/// </summary>
	public class CStringTable
	{
		/// <summary>
		/// Index 0 is reserved for the empty string before anything else is added, so lookups can
		/// use 0 as their fallback result.
		/// </summary>
		public CStringTable()
		{
			m_oVecStringTable.Add("");
			m_oMapString2Index[""] = (UInt32)0;
		}

		/// <summary>
		/// Appends a new string and returns its index (the first added string gets 1). A string
		/// that is already present is not added again, and the call returns 0 instead of its
		/// existing index; GetIndex gives the real position.
		/// </summary>
		public UInt32 AddString( string roString )
		{
			UInt32 index = (UInt32)0;
			if ( m_oMapString2Index.TryGetValue( roString, out index ) )
			{
				return (UInt32)0;
			}
			m_oVecStringTable.Add( roString );
			// The new entry is the last list element, so its index is Count - 1. For example, with
			// "" and "a" stored, adding "b" gives 2.
			index = (UInt32)m_oVecStringTable.Count - 1;
			m_oMapString2Index[roString] = index;
			return index;
		}

		/// <summary>
		/// Returns 0 for a string that is not stored, which cannot be told apart from the reserved
		/// empty string.
		/// </summary>
		public UInt32 GetIndex( string roString )
		{
			UInt32 index = (UInt32)0;
			if ( m_oMapString2Index.TryGetValue( roString, out index ) )
			{
				return index;
			}
			return (UInt32)0;
		}
		/// <summary>
		/// An index past the end of the list falls back to entry 0, so the result is the empty
		/// string rather than an exception.
		/// </summary>
		public string GetString( UInt32 dwIndex )
		{
			if ( (int)dwIndex < m_oVecStringTable.Count )
			{
				return m_oVecStringTable[(int)dwIndex];
			}
			return m_oVecStringTable[0];
		}

		/// <summary>
		/// Map and list are filled together in AddString and must stay in step: the map value is
		/// always the list position of its key.
		/// </summary>
		private SortedDictionary<string, UInt32> m_oMapString2Index = new SortedDictionary<string, UInt32>();
		private List<string> m_oVecStringTable = new List<string>();
	}

	//【系统内嵌】打印
	class CPrintAction : CActionBase
	{
		public CPrintAction()
		{
		}

		public override bool IsSystemAction()
		{
			return true;
		}

		public override string GetActionName()
		{
			return "Print";
		}

		public override CActionBase CreateCopy()
		{
			return new CPrintAction();
		}

		/// <summary>
		/// Scans the text once, left to right. It replaces $name tokens with variable values and
		/// turns the escapes \n, \t and \\ into their characters. Everything else is copied
		/// unchanged, and the result is logged at critical level.
		/// </summary>
		protected override bool _Execute( CAiRunTimeData roAiRunTimeData )
		{
			StringBuilder pStr = new StringBuilder();
			int dwIndex = 0;
			for ( ; dwIndex < m_strText.Length; )
			{
				if ( m_strText[dwIndex] == '$' )
				{
					// The token starts at the '$' itself and continues over letters, digits and
					// underscores. For example, "hp=$hp1!" gives the key "$hp1", so variable
					// declarations are looked up with the '$' included.
					int nStart = dwIndex;
					dwIndex++;
					for ( ; dwIndex < m_strText.Length; dwIndex++ )
					{
						if ( m_strText[dwIndex] == '_' || ( m_strText[dwIndex] >= 'A' && m_strText[dwIndex] <= 'Z' ) || ( m_strText[dwIndex] >= '0' && m_strText[dwIndex] <= '9' ) || ( m_strText[dwIndex] >= 'a' && m_strText[dwIndex] <= 'z' ) )
						{
							continue;
						}
						break;
					}
					string strKey = m_strText.Substring( nStart, dwIndex - nStart );
					CVariableDeclare pVariableDeclare = roAiRunTimeData.GetCurExecuteStatement().GetCurStatementBlock().GetVariableDeclareTree().GetVariableDeclare( strKey );
					// An unknown name is written out as it appears, '$' included. The index
					// already points past the token, so continue resumes scanning there.
					if ( pVariableDeclare == null )
					{
						pStr.Append( strKey );
						continue;
					}
					// The variable is looked up through the current statement block's declaration
					// tree, so the name resolves within the block that is running now.
					CVariable pVariable = roAiRunTimeData.GetVariableMgr().GetVariable( pVariableDeclare );
					pStr.Append( pVariable.GetVariableValue() );
				}
				else if ( m_strText[dwIndex] == '\\' && dwIndex + 1 < m_strText.Length )
				{
					if ( m_strText[dwIndex + 1] == 'n' )
					{
						pStr.Append( "\n" );
						dwIndex += 2;
						continue;
					}
					if ( m_strText[dwIndex + 1] == 't' )
					{
						pStr.Append( "\t" );
						dwIndex += 2;
						continue;
					}
					if ( m_strText[dwIndex + 1] == '\\' )
					{
						pStr.Append( "\\" );
						dwIndex += 2;
						continue;
					}
					// A backslash followed by any other character is copied as a plain backslash,
					// and the next character is handled on the next pass.
					pStr.Append( m_strText[dwIndex++] );
				}
				else
				{
					pStr.Append( m_strText[dwIndex++] );
				}
			}

			CLogProcessor.Instance().LOG_CRI( "{0}", pStr.ToString() );
			return true;
		}

		protected override bool _DefineParam( CStringTable roStringTable )
		{
			return true;
		}

		/// <summary>
		/// Raw print text, including $ tokens and escapes. _DefineParam reads nothing, so this
		/// field must be filled in some other way.
		/// </summary>
		public string m_strText;
	};

	//【系统内嵌】得到时间
	class CGetTickCountAction : CActionBase
	{
		public CGetTickCountAction()
		{
		}

		public override bool IsSystemAction()
		{
			return true;
		}

		public override string GetActionName()
		{
			return "GetTickCount";
		}

		public override CActionBase CreateCopy()
		{
			return new CGetTickCountAction();
		}

		protected override bool _Execute( CAiRunTimeData roAiRunTimeData )
		{
			// Stores the callback's tick count in m_dReturn, the value the action returns to the
			// script.
			m_dReturn = roAiRunTimeData.AiController.AiCallBack.GetTickCount();
			return true;
		}

		protected override bool _DefineParam( CStringTable roStringTable )
		{
			return true;
		}
	}

	//【系统内嵌】Lua
	class CLuaAction : CActionBase
	{
		public CLuaAction()
		{
		}

		public override bool IsSystemAction()
		{
			return true;
		}

		public override string GetActionName()
		{
			return "lua";
		}

		public override CActionBase CreateCopy()
		{
			return new CLuaAction();
		}

		/// <summary>
		/// Splits m_strLua into a function name and its argument strings, then calls that Lua
		/// function with the AI unit first and the arguments after it. The first returned value
		/// becomes m_dReturn.
		/// </summary>
		protected override bool _Execute( CAiRunTimeData roAiRunTimeData )
		{
			string strFuncName = "";
			string[] strVecParam;
			// If the call text cannot be parsed, the action fails before any Lua code runs.
			if ( !StringUtility.ParseFunc( m_strLua, out strFuncName, out strVecParam ) )
			{
				return false;
			}

			object[] customReturn = null;
			// Each count from 0 to 15 gets its own call with the arguments spread out. With more
			// than 15 arguments no case matches, nothing is called, and the result stays 0.
			switch ( strVecParam.Length )
			{
				case 0:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit() );
					break;
				case 1:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0] );
					break;
				case 2:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1] );
					break;
				case 3:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2] );
					break;
				case 4:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3] );
					break;
				case 5:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3], strVecParam[4] );
					break;
				case 6:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3], strVecParam[4], strVecParam[5] );
					break;
				case 7:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3], strVecParam[4], strVecParam[5], strVecParam[6] );
					break;
				case 8:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3], strVecParam[4], strVecParam[5], strVecParam[6], strVecParam[7] );
					break;
				case 9:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3], strVecParam[4], strVecParam[5], strVecParam[6], strVecParam[7], strVecParam[8] );
					break;
				case 10:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3], strVecParam[4], strVecParam[5], strVecParam[6], strVecParam[7], strVecParam[8], strVecParam[9] );
					break;
				case 11:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3], strVecParam[4], strVecParam[5], strVecParam[6], strVecParam[7], strVecParam[8], strVecParam[9], strVecParam[10] );
					break;
				case 12:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3], strVecParam[4], strVecParam[5], strVecParam[6], strVecParam[7], strVecParam[8], strVecParam[9], strVecParam[10], strVecParam[11] );
					break;
				case 13:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3], strVecParam[4], strVecParam[5], strVecParam[6], strVecParam[7], strVecParam[8], strVecParam[9], strVecParam[10], strVecParam[11], strVecParam[12] );
					break;
				case 14:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3], strVecParam[4], strVecParam[5], strVecParam[6], strVecParam[7], strVecParam[8], strVecParam[9], strVecParam[10], strVecParam[11], strVecParam[12], strVecParam[13] );
					break;
				case 15:
					customReturn = roAiRunTimeData.AiController.LuaCallBack.CallLuaFunction( strFuncName, roAiRunTimeData.GetAiUnit(), strVecParam[0], strVecParam[1], strVecParam[2], strVecParam[3], strVecParam[4], strVecParam[5], strVecParam[6], strVecParam[7], strVecParam[8], strVecParam[9], strVecParam[10], strVecParam[11], strVecParam[12], strVecParam[13], strVecParam[14] );
					break;
			}
			// The default is 0, kept when the Lua function returns nothing or an empty array.
			m_dReturn = 0.0;
			if ( customReturn != null && customReturn.Length >= 1 )
			{
				m_dReturn = (double)customReturn[0];
			}
			return true;
		}

		protected override bool _DefineParam( CStringTable roStringTable )
		{
			// The single parameter is a string resolved through the string table, holding the
			// whole call text.
			if ( !DEFINE_STRING_PARAM( out m_strLua, roStringTable ) )
			{
				return false;
			}
			return true;
		}

		protected string m_strLua;
	};

	//【系统内嵌】return
	class CReturnAction : CActionBase
	{
		public CReturnAction()
		{
		}

		public override bool IsSystemAction()
		{
			return true;
		}

		public override string GetActionName()
		{
			return "return";
		}

		public override CActionBase CreateCopy()
		{
			return new CReturnAction();
		}

		protected override bool _Execute( CAiRunTimeData roAiRunTimeData )
		{
			// Does not leave anything itself; it marks the runtime data so the statement runner
			// stops the current sequence as a return.
			roAiRunTimeData.SetCtrlStatementType( ECtrlStatementType.ECST_RETURN );
			return true;
		}

		protected override bool _DefineParam( CStringTable roStringTable )
		{
			return true;
		}
	}

	//【系统内嵌】continue
	class CContinueAction : CActionBase
	{
		public CContinueAction()
		{
		}

		public override bool IsSystemAction()
		{
			return true;
		}

		public override string GetActionName()
		{
			return "continue";
		}

		public override CActionBase CreateCopy()
		{
			return new CContinueAction();
		}

		protected override bool _Execute( CAiRunTimeData roAiRunTimeData )
		{
			// Only records a continue request; the enclosing loop logic reads it from the runtime
			// data.
			roAiRunTimeData.SetCtrlStatementType( ECtrlStatementType.ECST_CONTINUE );
			return true;
		}

		protected override bool _DefineParam( CStringTable roStringTable )
		{
			return true;
		}
	}

	//【系统内嵌】break
	class CBreakAction : CActionBase
	{
		public CBreakAction()
		{
		}

		public override bool IsSystemAction()
		{
			return true;
		}

		public override string GetActionName()
		{
			return "break";
		}

		public override CActionBase CreateCopy()
		{
			return new CBreakAction();
		}

		protected override bool _Execute( CAiRunTimeData roAiRunTimeData )
		{
			// Only records a break request for the enclosing loop logic to act on.
			roAiRunTimeData.SetCtrlStatementType( ECtrlStatementType.ECST_BREAK );
			return true;
		}

		protected override bool _DefineParam( CStringTable roStringTable )
		{
			return true;
		}
	}

	//【系统内嵌】等待
	class CSyncRandSleepAction : CActionBase
	{
		public CSyncRandSleepAction()
		{
		}

		public override bool IsSystemAction()
		{
			return true;
		}

		public override string GetActionName()
		{
			return "SyncRandSleep";
		}

		public override CActionBase CreateCopy()
		{
			return new CSyncRandSleepAction();
		}

		/// <summary>
		/// Pauses the current sequence for a random time. It sets the wait flag, pushes a sleep
		/// event tied to the current statement, and starts that event's timer.
		/// </summary>
		protected override bool _Execute( CAiRunTimeData roAiRunTimeData )
		{
			roAiRunTimeData.SetIsWait( true );
			// Swapped bounds are corrected in the fields themselves, so later runs see them
			// already in order.
			if ( m_dwMaxSleepTime < m_dwMinSleepTime )
			{
				UInt32 dwTemp = m_dwMaxSleepTime;
				m_dwMaxSleepTime = m_dwMinSleepTime;
				m_dwMinSleepTime = dwTemp;
			}
			Random rd = new Random();
			// Random.Next excludes the upper bound, so the delay falls in [min, max). For example,
			// min 100 and max 300 gives 100 to 299, and equal bounds give exactly that value.
			UInt32 dwSleepTime = (UInt32)rd.Next( (Int32)m_dwMinSleepTime, (Int32)m_dwMaxSleepTime );
			CSleepEvent pSleepEvent = new CSleepEvent( roAiRunTimeData, roAiRunTimeData.GetCurExecuteStatement(), this, true, roAiRunTimeData.GetID(), dwSleepTime );
			// The event is pushed before its timer is armed, so it is already registered when the
			// timer is set.
			roAiRunTimeData.PushSleepSeqStatementBlock( pSleepEvent );
			roAiRunTimeData.TimerMgr.SetTimer( pSleepEvent.m_pSleepTime, "CSyncRandSleepAction::Do, SleepEvent timer", dwSleepTime, UInt32.MaxValue, 0 );
			return true;
		}

		protected override bool _DefineParam( CStringTable roStringTable )
		{
			// Parameters are read in script order, minimum first and then maximum. If either read
			// fails, the whole definition fails.
			if ( !DEFINE_NUMBER_PARAM( out m_dwMinSleepTime ) )
			{
				return false;
			}
			if ( !DEFINE_NUMBER_PARAM( out m_dwMaxSleepTime ) )
			{
				return false;
			}
			return true;
		}

		protected UInt32 m_dwMinSleepTime;
		protected UInt32 m_dwMaxSleepTime;
	}

	//【系统内嵌】等待
	class CAsyncRandSleepAction : CActionBase
	{
		public CAsyncRandSleepAction()
		{
		}

		public override bool IsSystemAction()
		{
			return true;
		}

		public override string GetActionName()
		{
			return "AsyncRandSleep";
		}

		public override CActionBase CreateCopy()
		{
			return new CAsyncRandSleepAction();
		}

		/// <summary>
		/// Works like SyncRandSleep, with two differences: the wait flag is never set, and the
		/// event is created with false for the argument where the sync version passes true.
		/// </summary>
		protected override bool _Execute( CAiRunTimeData roAiRunTimeData )
		{
			if ( m_dwMaxSleepTime < m_dwMinSleepTime )
			{
				UInt32 dwTemp = m_dwMaxSleepTime;
				m_dwMaxSleepTime = m_dwMinSleepTime;
				m_dwMinSleepTime = dwTemp;
			}			
			Random rd = new Random();
			// The range is half-open here as well: [min, max).
			UInt32 dwSleepTime = (UInt32)rd.Next( (Int32)m_dwMinSleepTime, (Int32)m_dwMaxSleepTime );
			CSleepEvent pSleepEvent = new CSleepEvent( roAiRunTimeData, roAiRunTimeData.GetCurExecuteStatement(), this, false, roAiRunTimeData.GetID(), dwSleepTime );
			roAiRunTimeData.PushSleepSeqStatementBlock( pSleepEvent );
			roAiRunTimeData.TimerMgr.SetTimer( pSleepEvent.m_pSleepTime, "CSyncRandSleepAction::Do, SleepEvent timer", dwSleepTime, UInt32.MaxValue, 0 );
			return true;
		}

		protected override bool _DefineParam( CStringTable roStringTable )
		{
			if ( !DEFINE_NUMBER_PARAM( out m_dwMinSleepTime ) )
			{
				return false;
			}
			if ( !DEFINE_NUMBER_PARAM( out m_dwMaxSleepTime ) )
			{
				return false;
			}
			return true;
		}

		private UInt32 m_dwMinSleepTime;
		private UInt32 m_dwMaxSleepTime;
	}

	//【系统内嵌】条件等待
	class CSyncWaitAction : CActionBase
	{
		public CSyncWaitAction()
		{
		}

		public override bool IsSystemAction()
		{
			return true;
		}

		public override string GetActionName()
		{
			return "SyncWait";
		}

		/// <summary>
		/// The condition is set through this method, because _DefineParam only reads the two
		/// numbers.
		/// </summary>
		public void SetWaitCondition( CConditionExpression pConditionExpression )
		{
			m_pWaitConditionExpression = pConditionExpression;
		}

		public void SetPollTime( UInt32 dwPollTime )
		{
			m_dwPollTime = dwPollTime;
		}

		public void SetTimeOut( UInt32 dwTimeOut )
		{
			m_dwTimeOut = dwTimeOut;
		}

		public override CActionBase CreateCopy()
		{
			return new CSyncWaitAction();
		}

		/// <summary>
		/// Sets the wait flag, then registers a wait event with the poll interval, timeout and
		/// condition. The timer is armed to fire first after one poll interval.
		/// </summary>
		protected override bool _Execute( CAiRunTimeData roAiRunTimeData )
		{
			roAiRunTimeData.SetIsWait( true );
			CWaitEvent pWaitEvent = new CWaitEvent( roAiRunTimeData, roAiRunTimeData.GetCurExecuteStatement(), this, true, roAiRunTimeData.GetID(), m_dwPollTime, m_dwTimeOut, m_pWaitConditionExpression );
			roAiRunTimeData.PushWaitSeqStatementBlock( pWaitEvent );
			roAiRunTimeData.TimerMgr.SetTimer( pWaitEvent.m_pWaitTime, "CSyncWaitAction::Do, WaitEvent timer", m_dwPollTime, UInt32.MaxValue, 0 );
			return true;
		}

		/// <summary>
		/// Reads the poll interval first and the timeout second.
		/// </summary>
		protected override bool _DefineParam( CStringTable roStringTable )
		{
			if ( !DEFINE_NUMBER_PARAM( out m_dwPollTime ) )
			{
				return false;
			}
			if ( !DEFINE_NUMBER_PARAM( out m_dwTimeOut ) )
			{
				return false;
			}
			return true;
		}
		protected UInt32 m_dwPollTime;
		protected UInt32 m_dwTimeOut;
		protected CConditionExpression m_pWaitConditionExpression;
	}

	//【系统内嵌】条件等待
	class CAsyncWaitAction : CActionBase
	{
		public CAsyncWaitAction()
		{
		}

		public override bool IsSystemAction()
		{
			return true;
		}

		public override string GetActionName()
		{
			return "AsyncWait";
		}

		public void SetWaitCondition( CConditionExpression pConditionExpression )
		{
			m_pWaitConditionExpression = pConditionExpression;
		}

		public override CActionBase CreateCopy()
		{
			return new CAsyncWaitAction();
		}

		protected override bool _Execute( CAiRunTimeData roAiRunTimeData )
		{
			// Registers the same kind of wait event as SyncWait, but leaves the wait flag alone
			// and passes false for the sync argument.
			CWaitEvent pWaitEvent = new CWaitEvent( roAiRunTimeData, roAiRunTimeData.GetCurExecuteStatement(), this, false, roAiRunTimeData.GetID(), m_dwPollTime, m_dwTimeOut, m_pWaitConditionExpression );
			roAiRunTimeData.PushWaitSeqStatementBlock( pWaitEvent );
			roAiRunTimeData.TimerMgr.SetTimer( pWaitEvent.m_pWaitTime, "CSyncWaitAction::Do, WaitEvent timer", m_dwPollTime, UInt32.MaxValue, 0 );
			return true;
		}

		protected override bool _DefineParam( CStringTable roStringTable )
		{
			if ( !DEFINE_NUMBER_PARAM( out m_dwPollTime ) )
			{
				return false;
			}
			if ( !DEFINE_NUMBER_PARAM( out m_dwTimeOut ) )
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Not read or written by any method of this class.
		/// </summary>
		protected bool m_bResult;
		protected UInt32 m_dwPollTime;
		protected UInt32 m_dwTimeOut;
		protected CConditionExpression m_pWaitConditionExpression;
	}

	public class CVariableDeclareMgr
	{
		/// <summary>
		/// Returns the internal list itself, not a copy, so callers that change it change this
		/// manager's contents.
		/// </summary>
		public List<CVariableDeclare> GetAllVariableDeclare()
		{
			return m_oVecVariableDeclare;
		}
		private List<CVariableDeclare> m_oVecVariableDeclare = new List<CVariableDeclare>();
	}

	/// <summary>
	/// Ordered list of variable declarations. Each method takes a start position or an index and
	/// resolves declarations to live values through a CVariableMgr.
	/// </summary>
	public class CVariableList
	{
		public CVariableList()
		{
		}

		public void PushVariable( CVariableDeclare pVariableDeclare )
		{
			m_oVecVariable.Add( pVariableDeclare );
		}

		/// <summary>
		/// Checks that every declaration from dwFrom to the end is constant. A start at or past the
		/// end means there is nothing to check, so the result is true.
		/// </summary>
		public bool IsAllConstVariable( UInt32 dwFrom )
		{
			for ( ; dwFrom < m_oVecVariable.Count; dwFrom++ )
			{
				if ( !m_oVecVariable[(int)dwFrom].GetIsConst() )
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Fills roVecValue with the current values from dwFrom onward, in list order. The output
		/// is cleared first, so a start past the end returns true with an empty list.
		/// </summary>
		public bool Marshal( UInt32 dwFrom, List<double> roVecValue, CVariableMgr pVariableMgr, bool bIsDebug )
		{
			roVecValue.Clear();
			if ( dwFrom >= m_oVecVariable.Count )
			{
				return true;
			}
			for ( ; dwFrom < m_oVecVariable.Count; dwFrom++ )
			{
				CVariable pVariable = pVariableMgr.GetVariable( m_oVecVariable[(int)dwFrom] );
				// A declaration with no live variable stops the fill with false. Values already
				// added for earlier positions are left in roVecValue.
				if ( pVariable == null )
				{
					return false;
				}
				roVecValue.Add( pVariable.GetVariableValue() );
			}
			return true;
		}

		/// <summary>
		/// rdValue is 0 whenever this returns false, which happens on an out-of-range index or a
		/// missing variable.
		/// </summary>
		public bool GetVariableValue( UInt32 dwIndex, CVariableMgr pVariableMgr, out double rdValue, bool bIsDebug )
		{
			rdValue = 0;
			if ( dwIndex >= m_oVecVariable.Count )
			{
				return false;
			}
			CVariable pVariable = pVariableMgr.GetVariable( m_oVecVariable[(int)dwIndex] );
			if ( pVariable == null )
			{
				return false;
			}
			rdValue = pVariable.GetVariableValue();
			return true;
		}

		/// <summary>
		/// Returns the declaration itself, or null when the index is past the end.
		/// </summary>
		public CVariableDeclare GetVariableByIndex( UInt32 dwIndex )
		{
			if ( (int)dwIndex >= m_oVecVariable.Count )
			{
				return null;
			}
			return m_oVecVariable[(int)dwIndex];
		}

		private List<CVariableDeclare> m_oVecVariable = new List<CVariableDeclare>();
	}
}
