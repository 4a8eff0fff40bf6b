/*
 * A while-loop statement: Execute checks the condition and picks the next statement to run,
 * entering the body when the condition is true and leaving the loop when it is false. Both setters
 * must run before Execute.
 */
using System;

namespace OBBENOR
{
    class CWhileStatement : CStatement
    {
        CConditionExpression m_pConditionExpression;		// 循环条件表达式
        CSeqStatementBlock m_pSeqStatementBlock;					// 语句块
        // 构造
        public CWhileStatement(UInt32 dwStatementSeq)
            : base(dwStatementSeq)
        {
            m_pConditionExpression = null;
            m_pSeqStatementBlock = null;
            m_nStatementType = EStatementType.EST_WHILE;
        }

        // 设置循环条件表达式
        public void SetConditionExpression(CConditionExpression pConditionExpression)
        {
            m_pConditionExpression = pConditionExpression;
        }

        // 设置循环语句块
        public void SetSeqStatementBlock(CSeqStatementBlock pSeqStatementBlock)
        {
            m_pSeqStatementBlock = pSeqStatementBlock;
        }

        // 执行
        override public bool Execute(CAiRunTimeData pAiRunTimeData, ref CStatement rpNextStatement)
        {
            if (m_pConditionExpression.Check(pAiRunTimeData))
            {// 条件为真
                // When the condition is true, execution continues at the statement the block
                // returns. If the block returns none, this statement runs next, so the condition
                // is checked again.
                rpNextStatement = m_pSeqStatementBlock.GetExecuteStatement();
                if (rpNextStatement != null)
                    return true;
                rpNextStatement = this;//循环开始
                return true;
            }
            // 条件为假
            rpNextStatement = GetNextExecuteStatement(true);
            return true;
        }
    }
}
