// 类
namespace OBBENOR
{
    // 条件表达式
    public class CConditionExpression
    {
        // 构造函数
        public CConditionExpression(CConditionExpression pConditionExpression1, CConditionExpression pConditionExpression2, string strOperator, CConditionStatement pCondition1, CConditionStatement pCondition2, COperatorProcessor pOperatorProcessor)
        {
            this.m_pConditionExpression1 = pConditionExpression1;
            this.m_pConditionExpression2 = pConditionExpression2;
            // The operator text gets an "=" prefix so it matches COperatorProcessor's keys; "and"
            // becomes "=and", which maps to EO_AND. An empty operator is not prefixed, matches no
            // key, and gives EO_INVALID, meaning a single condition in parentheses.
            string oStrTemp = "";
            string szPreOperator = "=";
            if (strOperator.Length > 0)
            {
                oStrTemp = szPreOperator + strOperator;
            }
            this.m_eOperatorID = pOperatorProcessor.GetOperatorID(oStrTemp);

            this.m_pCondition1 = pCondition1;
            this.m_pCondition2 = pCondition2;

            // The line number stays 0 until SetLineNum is called.
            this.m_dwLineNum = 0;
        }

        public void SetLineNum(uint dwLineNum)
        {
            this.m_dwLineNum = dwLineNum;
        }

        public uint GetLineNum()
        {
            return this.m_dwLineNum;
        }

        // 获得条件字符串
        public string GetConditionExpressionString()
        {
            return this.m_strConditionExpression;
        }

        public void SetConditionExpressionString(string strConditionExpression)
        {
            this.m_strConditionExpression = strConditionExpression;
        }

        // 检测
        public bool Check(CAiRunTimeData pAiRunTimeData)
        {
            // Each operand slot can hold a nested expression or a statement. For the no-operator
            // and not cases, the nested expression is used when both are set.
            if (EOperatorID.EO_INVALID == this.m_eOperatorID)
            {
                // 没有操作符表示:( condition )
                if (this.m_pConditionExpression1 != null)
                {
                    return this.m_pConditionExpression1.Check(pAiRunTimeData);
                }
                else if (this.m_pCondition1 != null)
                {
                    return this.m_pCondition1.Check(pAiRunTimeData);
                }
            }
            else if (EOperatorID.EO_NOT == this.m_eOperatorID)
            {
                // not
                if (this.m_pConditionExpression1 != null)
                {
                    return !this.m_pConditionExpression1.Check(pAiRunTimeData);
                }
                else if (this.m_pCondition1 != null)
                {
                    return !this.m_pCondition1.Check(pAiRunTimeData);
                }
            }
            else if (EOperatorID.EO_AND == this.m_eOperatorID || EOperatorID.EO_OR == this.m_eOperatorID)
            {
                // and or or
                bool bReturn1 = false;
                bool bReturn2 = false;
                // For and/or, if both first-slot fields are set, both are evaluated, and the
                // statement's result is the one kept in bReturn1.
                if (this.m_pConditionExpression1 != null)
                {
                    bReturn1 = this.m_pConditionExpression1.Check(pAiRunTimeData);
                }
                if (this.m_pCondition1 != null)
                {
                    bReturn1 = this.m_pCondition1.Check(pAiRunTimeData);
                }

                // Short-circuit: and stops on a false left side and or stops on a true one. The
                // right side is then never evaluated, so any assignments it holds do not run.
                if (EOperatorID.EO_AND == this.m_eOperatorID && !bReturn1)
                {
                    return false;
                }
                else if (EOperatorID.EO_OR == this.m_eOperatorID && bReturn1)
                {
                    return true;
                }

                if (this.m_pConditionExpression2 != null)
                {
                    bReturn2 = this.m_pConditionExpression2.Check(pAiRunTimeData);
                }
                if (this.m_pCondition2 != null)
                {
                    bReturn2 = this.m_pCondition2.Check(pAiRunTimeData);
                }

                // At this point and has a true left side and or has a false left side, so the
                // result is just bReturn2. For example, "a or b" with a false and b true returns
                // true.
                if (EOperatorID.EO_AND == this.m_eOperatorID)
                {
                    if (bReturn1)
                    {
                        return bReturn2;
                    }
                    return false;
                }
                else
                {
                    if (!bReturn1)
                    {
                        return bReturn2;
                    }
                    return true;
                }
            }
            // Other operator IDs, such as arithmetic or comparisons, and empty operand slots
            // evaluate to false.
            return false;
        }

        // 条件表达式1
        private CConditionExpression m_pConditionExpression1;

        // 条件表达式2
        private CConditionExpression m_pConditionExpression2;

        // 操作符ID
        private EOperatorID m_eOperatorID;

        // 条件
        private CConditionStatement m_pCondition1;

        // 条件
        private CConditionStatement m_pCondition2;

        // 条件表达式字符串
        private string m_strConditionExpression;

        // 行号
        private uint m_dwLineNum;
    }
}
