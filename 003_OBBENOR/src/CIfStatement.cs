/*
 * Runs an if / else-if chain. Branches are tried in the order PushBranch added them. The first
 * branch whose condition holds and whose block returns a statement to run supplies the next
 * statement. If no branch applies, execution continues with the statement after the if. An error
 * flag in the run data at any check makes Execute return false.
 */
using System.Collections.Generic;

// 类
namespace OBBENOR
{
    // if 语句
    public class CIfStatement : CStatement
    {
        // 构造函数
        public CIfStatement(uint dwStatementSeq): base(dwStatementSeq)
        {
            this.m_nStatementType = EStatementType.EST_IF;
        }

        public void PushBranch(CConditionExpression pConditionExpression, CSeqStatementBlock pSeqStatementBlock)
        {
            this.m_oVecBranch.Add(new CBranch(pConditionExpression, pSeqStatementBlock));
        }

        // 执行
        public override bool Execute(CAiRunTimeData pAiRunTimeData, ref CStatement rpNextStatement)
        {
            // The output is cleared first, so a failure before any branch matches leaves it null.
            rpNextStatement = null;
            if (pAiRunTimeData.GetError())
            {
                return false;
            }

             int nIndex = 0;
             for (nIndex = 0; nIndex < this.m_oVecBranch.Count; ++nIndex)
             {
                 if (pAiRunTimeData.GetError())
                 {
                     return false;
                 }
                 CBranch pBranch = this.m_oVecBranch[nIndex];

                 // A branch whose condition holds but whose block returns null does not end the
                 // search; later branches are still tested.
                 if (pBranch.m_pConditionExpression.Check(pAiRunTimeData))
                 {
                     rpNextStatement = pBranch.m_pSeqStatementBlock.GetExecuteStatement();
                     if (rpNextStatement != null)
                     {
                         if (pAiRunTimeData.GetError())
                         {
                             return false;
                         }

                         return true;
                     }
                 }
             }

             if (pAiRunTimeData.GetError())
             {
                 return false;
             }

             rpNextStatement = this.GetNextExecuteStatement(false);
             return true;
        }

        // 语句块列表
        private List<CBranch> m_oVecBranch = new List<CBranch>();
    }
}
