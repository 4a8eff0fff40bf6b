using System;

namespace OBBENOR
{
    /// <summary>
    /// Node of a parsed script. Statements in one block are chained through their next pointer, and
    /// each block points back to the statement that owns it, which is its father.
    /// </summary>
    public abstract class CStatement
    {
        /// 语句序号


        UInt32 m_dwStatementSeq;
        /// 下一条语句


        CStatement m_pNextStatement;
        /// 语句字符串


        string m_strStatement;
        /// 语句所在行


        UInt32 m_dwLineNum;
        /// 语句当前Block


        protected CSeqStatementBlock m_pCurStatementBlock;
        /// 语句类型


        protected EStatementType m_nStatementType;
        /// 语句变量列表


        protected CVariableList m_oVariableList;

        public CStatement(UInt32 dwStatementSeq)
        {
            m_dwStatementSeq = dwStatementSeq;
            m_pNextStatement = null;
            m_dwLineNum = 0;
            m_pCurStatementBlock = null;
            m_nStatementType = EStatementType.EST_TOTAL;
            m_oVariableList = new CVariableList();
        }

        /// @brief 设置当前语句所在行


        /// @param [in]    dwLineNum:     语句所在行
        public void SetLineNum(UInt32 dwLineNum)
        {
            m_dwLineNum = dwLineNum;
        }


        /// @brief 获得当前语句所在行


        /// @param void
        /// @return UInt32 : 返回语句所在行数

        public UInt32 GetLineNum()
        {
            return m_dwLineNum;
        }

        /// @brief 获得语句类型


        /// @param void
        /// @return EStatementType : 返回语句类型

        public EStatementType GetStatementType()
        {
            return m_nStatementType;
        }

        /// @brief 设置语句字符串


        /// @param [in]    rstrStatementString:字符串
        public void SetStatementString(string rstrStatementString)
        {
            m_strStatement = rstrStatementString;
        }

        /// @brief 获得语句字符串


        /// @param void

        public string GetStatementString()
        {
            return m_strStatement;
        }

        /// @brief 设置下一条语句指针


        /// @param [in]    pNextStatement: 下一条语句
        public void SetNextStatement(CStatement pNextStatement)
        {
            m_pNextStatement = pNextStatement;
        }

        /// @brief 获得下一条语句指针


        /// @param void
        /// @return CAiStatement* : 下一条语句指针

        public CStatement GetNextStatement()
        {
            return m_pNextStatement;
        }

        /// @brief 获得下条可执行的语句


        /// @param bBreak: 跳出不使用本语句
        /// @return CAiStatement* : 下条可执行的语句

        public CStatement GetNextExecuteStatement(bool bBreak)
        {
            // A condition statement never yields a follow-on statement here.
            if (EStatementType.EST_CONDITION == GetStatementType())
            {
                return null;
            }
            // A while loop returns itself so its test runs again. When breaking out, flow passes
            // to the statement after the loop.
            if (!bBreak && EStatementType.EST_WHILE == GetStatementType())
            {
                return this;
            }

            if (null != GetNextStatement())
            {
                return GetNextStatement();
            }
            else
            {
                // At the end of a block, control climbs to the owning statement. A block with no
                // father ends execution with null.
                CStatement pFatherStatement = m_pCurStatementBlock.GetFatherStatement();

                if (null != pFatherStatement)
                {
                    return pFatherStatement.GetNextExecuteStatement(false);
                }

            }

            return null;
        }

        /// @brief 设置当前语句所在Block


        /// @param [in]    pCurStatementBlock: Block语句
        /// @return void

        public void SetCurStatementBlock(CSeqStatementBlock pCurStatementBlock)
        {
            m_pCurStatementBlock = pCurStatementBlock;
        }

        /// @brief 获得当前语句所在Block


        /// @param void
        /// @return CAiSeqStatementBlock* : Block语句

        public CSeqStatementBlock GetCurStatementBlock()
        {
            return m_pCurStatementBlock;
        }

        /// @brief 往语句中增加变量


        /// @param [in]    pVariableDeclare: 变量
        public void PushVariable(CVariableDeclare pVariableDeclare)
        {
            m_oVariableList.PushVariable(pVariableDeclare);
        }

        /// @brief 根据序号获得语句中变量


        /// @param [in]    dwIndex: 变量序号
        /// @return CAiVariableDeclare* : 变量

        public CVariableDeclare GetVariableByIndex(UInt32 dwIndex)
        {
            return m_oVariableList.GetVariableByIndex(dwIndex);
        }

        /// @brief 获得顶层语句


        /// @param void
        /// @return CAiSeqStatementBlock*: 顶层语句块

        public CSeqStatementBlock GetTopSeqStatementBlock()
        {
            // Walks father links up to the outermost block. A statement already in the top block
            // returns its own block.
            CStatement pFatherBlockStatement = m_pCurStatementBlock.GetFatherStatement();
            CSeqStatementBlock pTopSeqStatementBlock = m_pCurStatementBlock;

            while (null != pFatherBlockStatement)
            {
                pTopSeqStatementBlock = pFatherBlockStatement.GetCurStatementBlock();
                pFatherBlockStatement = pFatherBlockStatement.GetCurStatementBlock().GetFatherStatement();
            }

            return pTopSeqStatementBlock;
        }

        /// @brief 执行语句


        /// @param [in]    pAiRunTimeData:     运行时环境
        /// @param [out]   rpNextStatement:    执行后该语句执行的下一条语句
        /// @return bool: 是否成功
        public abstract bool Execute(CAiRunTimeData pAiRunTimeData, ref CStatement rpNextStatement);

        /// @brief 获得语句序号


        /// @param void
        /// @return UInt32 : 序号

        public UInt32 GetStatementSeq()
        {
            return m_dwStatementSeq;
        }
    }
}
