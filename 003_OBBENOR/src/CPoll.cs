/*
 * Names a polled condition and holds the statement block that goes with it.
 */
namespace OBBENOR
{
	public class CPoll
	{
		private string m_strPollName;
		private CConditionExpression m_pConditionExpression;
		private CSeqStatementBlock m_pSeqStatementBlock;
		/// <summary>
		/// The block is not set here, so GetSeqStatementBlock returns null until
		/// SetSeqStatementBlock has been called.
		/// </summary>
		public CPoll(string rstrPollName,CConditionExpression pConditionExpression)
		{
			m_strPollName = rstrPollName;
			m_pConditionExpression = pConditionExpression;
		}

		public string GetPollName() {return m_strPollName;}
		public void SetSeqStatementBlock(CSeqStatementBlock pSeqStatementBlock){m_pSeqStatementBlock = pSeqStatementBlock;}
		public CConditionExpression GetCondition() {return m_pConditionExpression;}
		public CSeqStatementBlock GetSeqStatementBlock() {return m_pSeqStatementBlock;}
 
	}
}
