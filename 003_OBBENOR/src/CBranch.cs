/*
 * Pairs a condition expression with the statement block it guards, and stores both references
 * exactly as passed.
 */
namespace OBBENOR
{
	public class CBranch
	{
		public CConditionExpression m_pConditionExpression;
		public CSeqStatementBlock m_pSeqStatementBlock;

		public CBranch(CConditionExpression pConditionExpression,CSeqStatementBlock pSeqStatementBlock)
		{
			m_pConditionExpression = pConditionExpression;
			m_pSeqStatementBlock = pSeqStatementBlock;
		}
	}
}
