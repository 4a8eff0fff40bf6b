// 类
namespace OBBENOR
{
	// 表达式
	public class CExpStatement : CStatement 
	{
		// 构造函数
		public CExpStatement(COperatorProcessor pOperatorProcessor, uint dwStatementSeq): base(dwStatementSeq)
		{
			this.m_nStatementType = EStatementType.EST_EXP;
			this.m_nOperatorID = EOperatorID.EO_INVALID;
			this.m_pOperatorProcessor = pOperatorProcessor;
		}

		// 检查表达式是否合法
		public bool CheckExpLegal()
		{
			// 必须有操作符
			CVariableDeclare pVariableDeclare = this.GetVariableByIndex(0);
			// A legal expression needs an output variable at index 0 and a known operator.
			if (pVariableDeclare == null)
			{
				CLogProcessor.Instance().LOG_CRI("{0}, no output variable\n", this.GetStatementString());
				return false;
			}

			if (EOperatorID.EO_INVALID == this.m_nOperatorID)
			{
				CLogProcessor.Instance().LOG_CRI("{0}, no operator\n", this.GetStatementString());
				return false;
			}

			return true;
		}

		// 设置操作符
		public bool SetOperatorName(string rstrOperatorName)
		{
			// An unknown name stores EO_INVALID and returns false; the previous operator is
			// overwritten in either case.
			this.m_nOperatorID = this.m_pOperatorProcessor.GetOperatorID(rstrOperatorName);
			return this.m_nOperatorID != EOperatorID.EO_INVALID;
		}

		// 执行
		public override bool Execute(CAiRunTimeData pAiRunTimeData, ref CStatement rpNextStatement)
		{
			// Once the run data carries an error, no expression executes.
			if (pAiRunTimeData.GetError())
			{
				CLogProcessor.Instance().LOG_CRI("{0}, run error\n", this.GetStatementString());
				return false;
			}

			// 输出变量
			CVariableDeclare rVariableDeclare = this.m_oVariableList.GetVariableByIndex(0);
			CVariable pVariable = pAiRunTimeData.GetVariableMgr().GetVariable(rVariableDeclare);
			if (pVariable == null)
			{
				return false;
			}

			double dValue = 0.0;
			// 表达式的操作数
			double dParam1 = 0.0;
			double dParam2 = 0.0;

			// 左右操作数
			this.m_oVariableList.GetVariableValue(1, pAiRunTimeData.GetVariableMgr(), out dParam1, pAiRunTimeData.GetIsDebug());
			this.m_oVariableList.GetVariableValue(2, pAiRunTimeData.GetVariableMgr(), out dParam2, pAiRunTimeData.GetIsDebug());
			if (!this.m_pOperatorProcessor.ExecuteOperator(this.m_nOperatorID, dParam1, dParam2, out dValue))
			{
				CLogProcessor.Instance().LOG_CRI("{0}, ExecuteOperator Error! OperatorID:{1}, dParam1:{2}, dParam2:{3}", this.GetStatementString(), this.m_nOperatorID, dParam1, dParam2);
				return false;
			}

			pVariable.SetVariableValue(dValue);
			pAiRunTimeData.GetIsDebug();

			// The next statement comes from the same fall-through call, with false, that
			// CIfStatement uses.
			rpNextStatement = this.GetNextExecuteStatement(false);
			return true;
		}

		// 操作符ID
		private EOperatorID m_nOperatorID;

		// 操作符处理器
		private COperatorProcessor m_pOperatorProcessor;
	}
}
