// 类
namespace OBBENOR
{
	// 条件语句
	public class CConditionStatement : CExpStatement 
	{
		// 构造函数
		public CConditionStatement(COperatorProcessor pOperatorProcessor, uint dwStatementSeq ): base(pOperatorProcessor, dwStatementSeq)
		{
			this.m_pCondition = null;
			this.m_nStatementType = EStatementType.EST_CONDITION;
			this.m_bInit = false;
		}

		// 设置条件
		public void SetCondition(CConditionBase pCondition)
		{
			this.m_pCondition = pCondition;
		}

		// 检测条件
		public bool Check(CAiRunTimeData pAiRunTimeData)
		{
			// A statement with no attached condition runs as an expression. Its truth is the value
			// of its output variable at index 0.
			if (this.IsExpCondition())
			{
				// 表达式
				CStatement pExpNextStatement = null;
				// 执行表达式
				if (!this.Execute(pAiRunTimeData, ref pExpNextStatement))
				{
					// Only the first error is recorded; an existing error is kept. The message has
					// the form "(line) :statement text".
					if (!pAiRunTimeData.GetError())
					{
						string szError = "(" + this.GetLineNum().ToString() + ") :" + this.GetStatementString();
						pAiRunTimeData.SetError(szError);
					}

					CLogProcessor.Instance().LOG_CRI("{0} error!", this.GetStatementString());
					return false;
				}

				// 有左边返回左边，无左边返回右边
				CVariableDeclare pVariableDeclare = this.GetVariableByIndex(0);
				CVariable pVariable = pAiRunTimeData.GetVariableMgr().GetVariable(pVariableDeclare);
				double dRetrunVal = 0.0;
				dRetrunVal = pVariable.GetVariableValue();
				// The comparison with 0 is exact, so a result of 0.0001 counts as true.
				return ((dRetrunVal == (byte)0) ? false : true);
			}
			else
			{
				// 条件
				CVariableList m_pVariableList = this.m_oVariableList;
				// The arguments are marshaled into the condition's parameter list. Once
				// IsAllConstVariable(2) reports that all are constants, m_bInit stays true and
				// later checks skip marshaling. Otherwise marshaling runs on every Check, so
				// variable values are refreshed.
				if (!this.m_bInit)
				{
					if (!m_pVariableList.Marshal(2, this.m_pCondition.GetParamList(), pAiRunTimeData.GetVariableMgr(), pAiRunTimeData.GetIsDebug()))
					{
						if (!pAiRunTimeData.GetError())
						{
							string szError = "(" + this.GetLineNum().ToString() + ") :" + this.GetStatementString();
							pAiRunTimeData.SetError(szError);
						}

						CLogProcessor.Instance().LOG_CRI("{0} error!", this.GetStatementString());
						return false;
					}

					this.m_bInit = m_pVariableList.IsAllConstVariable(2);
				}

				return this.m_pCondition.Check(pAiRunTimeData);
			}
		}

		// 是否是表达式条件
		// 如果没有条件，那么则是表达式条件
		public bool IsExpCondition()
		{
			// A null condition is what marks a statement as an expression condition.
			return (this.m_pCondition == null);
		}

		// 条件
		private CConditionBase m_pCondition;

		// 是否初始化
		private bool m_bInit;
	}
}
