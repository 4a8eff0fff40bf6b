/*
 * Keeps the ordered statements of one block and gives the block its own variable scope under a
 * parent scope.
 */
using System.Collections.Generic;

namespace OBBENOR
{
	public class CSeqStatementBlock
	{
		//当前Sequence的ID
		private uint m_dwSeqStatementBlockID;
		//当前的SeqStatementBlock变量表
		private CVariableDeclareTree m_pVariableDeclareTree;
		//Sequence中的Statement列表
		private List<CStatement> m_oStatementList = new List<CStatement>();
		//SequenceBlock的父节点
		private CStatement m_pFatherStatement;
		private CAiStateMachine m_pAiStateMachine = null;
		/// <summary>
		/// Each block gets a new variable tree, linked to the enclosing tree through SetFather.
		/// </summary>
		public CSeqStatementBlock(CAiStateMachine pAiStateMachine,CVariableDeclareTree pVariableTreeFather,CStatement pFatherStatement,uint dwSeqStatementBlockID)
		{
			m_dwSeqStatementBlockID = dwSeqStatementBlockID;
			m_pAiStateMachine = pAiStateMachine;
			m_pVariableDeclareTree = new CVariableDeclareTree();
			m_pVariableDeclareTree.SetFather(pVariableTreeFather);
			m_pFatherStatement = pFatherStatement;
		}

		public void PushStatement(CStatement pStatement)
		{
			//如果已经有语句，则在上一条语句的后面设置NextStatement。
			pStatement.SetCurStatementBlock(this);
			// The previous last statement points to the new one, which forms the chain that
			// execution follows. The first statement has no predecessor to link.
			if (m_oStatementList.Count > 0)
			{
				m_oStatementList[m_oStatementList.Count - 1].SetNextStatement(pStatement);
			}
			m_oStatementList.Add(pStatement);
			// Every pushed statement is also registered with the owning state machine.
			m_pAiStateMachine.AddStatement(pStatement);
		}
		public CVariableDeclareTree GetVariableDeclareTree()
		{
			return m_pVariableDeclareTree;
		}

		/// <summary>
		/// Execution of the block starts at the first statement; an empty block yields null.
		/// </summary>
		public CStatement GetExecuteStatement()
		{
			if (m_oStatementList.Count > 0)
			{
				return m_oStatementList[0];
			}
			else
			{
				return null;
			}
		}

		public CAiStateMachine GetAiStateMachine() {return m_pAiStateMachine;}
		public CStatement GetFatherStatement() {return m_pFatherStatement;}
		public uint GetSeqStatementBlockID() { return m_dwSeqStatementBlockID; }
		 
	}
}
