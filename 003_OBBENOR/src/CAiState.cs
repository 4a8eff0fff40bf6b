/*
 * Models one named state: polls and events are kept in sorted maps keyed by their own names, a
 * variable declaration tree is created with the state, and optional Init and UnInit sequential
 * statement blocks can be attached later. The add methods reject a second entry with the same
 * name. The execute methods pass the block's statement to the runtime data and report success when
 * no block is set.
 */
using System;
namespace OBBENOR
{
	public class CAiState
	{
		//所属状态机
		private CAiStateMachine m_pAiStateMachine; 
		//名字
		private string m_strName;
		//轮询映射表
		private System.Collections.Generic.SortedDictionary<string,CPoll> m_oMapPoll = new System.Collections.Generic.SortedDictionary<string,CPoll>();
		//事件映射表
		private System.Collections.Generic.SortedDictionary<string,CAiEvent> m_oMapEvent = new System.Collections.Generic.SortedDictionary<string,CAiEvent>();
		//State变量声明树
		private CVariableDeclareTree m_pVariableDeclareTree; 
		//Init语句块
		private CSeqStatementBlock m_pInitStatementBlock; 
		//UnInit语句块
		private CSeqStatementBlock m_pUnInitStatementBlock; 
		//构造
		public CAiState(CAiStateMachine pAiStateMachine, string rstrName)
		{
			m_strName = rstrName;
			m_pAiStateMachine = pAiStateMachine;
			// Trimming happens after assignment, so the stored name has no surrounding whitespace;
			// a null name throws here.
			m_strName = m_strName.Trim( );
			m_pVariableDeclareTree = new CVariableDeclareTree( );
			m_pInitStatementBlock = null;
			m_pUnInitStatementBlock = null;
		}
		//查找获得轮询
		public CPoll GetPoll(string rstrPollName)
		{
			CPoll pPoll = null;
			if (m_oMapPoll.TryGetValue(rstrPollName, out pPoll))
				return pPoll;
			return null;
			}
		//添加轮询
		public bool AddPoll(CPoll pPoll)
		{
			// A duplicate name returns false and keeps the earlier poll, so the first one added
			// under a name wins.
			if (GetPoll(pPoll.GetPollName()) != null)
				return false;
			m_oMapPoll[pPoll.GetPollName()] = pPoll;
			return true;
		}
		//查找获得事件
		public CAiEvent GetEvent(string rstrEventName)
		{
			CAiEvent pEvent = null;
			if (m_oMapEvent.TryGetValue(rstrEventName, out pEvent))
				return pEvent;
			return null;
			}
		//添加事件
		public bool AddEvent(CAiEvent pEvent)
		{
			// Same rule as polls: the first event registered under a name is kept and later ones
			// are refused.
			if( GetEvent( pEvent.GetEventName( ) ) != null )
				return false;
			m_oMapEvent[pEvent.GetEventName()] = pEvent;
			return true;
		}
		//执行初始化语句块
		public bool ExecuteInitStatementBlock(CAiRunTimeData pAiRunTimeData)
		{
			// A state without an Init block counts as successfully initialised.
			if( m_pInitStatementBlock == null )
				return true;
			// The result is whatever BeginExecuteStatement returns for this block's statement.
			return pAiRunTimeData.BeginExecuteStatement( m_pInitStatementBlock.GetExecuteStatement( ) );
		}
		//执行反初始化语句块
		public bool ExecuteUnInitStatementBlock(CAiRunTimeData pAiRunTimeData)
		{
			// A missing UnInit block is likewise treated as success.
			if( m_pUnInitStatementBlock == null )
				return true;
			return pAiRunTimeData.BeginExecuteStatement( m_pUnInitStatementBlock.GetExecuteStatement( ) );
		}
		//设置初始化语句块
		public void SetInitStatementBlock(CSeqStatementBlock pInitStatementBlock)
		{
			// Replaces any earlier block; passing null makes ExecuteInitStatementBlock return true
			// without running anything.
			m_pInitStatementBlock = pInitStatementBlock;
		}
		//设置反初始化语句块
		public void SetUnInitStatementBlock(CSeqStatementBlock pUnInitStatementBlock)
		{
			m_pUnInitStatementBlock = pUnInitStatementBlock;
		}
		//获取名称
		public string GetName()
		{
			return m_strName;
		}
		//获取状态机
		public CAiStateMachine GetAiStateMachine()
		{
			return m_pAiStateMachine;
		}
		//获取变量声明树
		public CVariableDeclareTree GetVariableDeclareTree()
		{
			return m_pVariableDeclareTree;
		}
	}//CAiState
}//OBBENOR
