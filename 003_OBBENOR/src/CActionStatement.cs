/*
 * Runs one action call inside a statement sequence. On the first run it marshals the statement's
 * variable list into the action's parameter list; when a result is wanted, index 0 is the target
 * variable and marshalling starts at index 1. It then runs the action, writes the action's return
 * value into the result variable when needed, and picks the next statement from the runtime's
 * control-statement type, which the action may have changed. Any failure logs a critical message
 * and returns false.
 */
using System;

namespace OBBENOR
{
    public class CActionStatement : CStatement
    {
        /// 是否需要返回结果


        bool m_bNeedReturnResult;

        /// 行为


        CActionBase m_pAction;

        /// <summary>
        /// When true, the parameter list is already filled and the marshal step is skipped.
        /// SetInit(false) forces marshalling on the next run.
        /// </summary>
        bool m_bInit;

        public CActionStatement(UInt32 dwStatementSeq)
            : base(dwStatementSeq)
        {
            m_bNeedReturnResult = false;
            m_pAction = null;
            m_nStatementType = EStatementType.EST_ACTION;
            m_bInit = false;
        }

        /// @brief 执行语句


        /// @param [in]    pAiRunTimeData:     运行时环境
        /// @param [out]   rpNextStatement:    执行后该语句执行的下一条语句
        /// @return bool: 是否成功

        public override bool Execute(CAiRunTimeData pAiRunTimeData, ref CStatement rpNextStatement)
        {
            // An error already recorded in the runtime stops execution before anything is
            // marshalled or run.
            if (pAiRunTimeData.GetError())
            {
                return false;
            }

            if (!m_bInit)
            {
                // Index 0 of the variable list is kept for the result variable, so the parameters
                // start at index 1.
                if (m_bNeedReturnResult)
                {
                    if (!m_oVariableList.Marshal(1, m_pAction.GetParamList(), pAiRunTimeData.GetVariableMgr(), pAiRunTimeData.GetIsDebug()))
                    {
                        CLogProcessor.Instance().LOG_CRI("CActionStatement::Execute error1!");
                        return false;
                    }
                    else
                    {
                        // m_bInit takes the result of IsAllConstVariable. If it is false, the
                        // marshal step runs again on every later execution.
                        m_bInit = m_oVariableList.IsAllConstVariable(1);
                    }
                }
                else
                {
                    if (!m_oVariableList.Marshal(0, m_pAction.GetParamList(), pAiRunTimeData.GetVariableMgr(), pAiRunTimeData.GetIsDebug()))
                    {
                        CLogProcessor.Instance().LOG_CRI("CActionStatement::Execute error2!");
                        return false;
                    }
                    else
                    {
                        m_bInit = m_oVariableList.IsAllConstVariable(0);
                    }
                }
            }

            // The shared action reads the parameter list that was just filled, so marshalling must
            // come before this call.
            if (!m_pAction.Execute(pAiRunTimeData))
            {
                CLogProcessor.Instance().LOG_CRI("CActionStatement::Execute error3!");
                return false;
            }
            else if (m_bNeedReturnResult)
            {
                // The result target is variable 0 of the statement. Its storage is looked up
                // through this run's variable manager.
                CVariableDeclare pVariableDeclare = m_oVariableList.GetVariableByIndex(0);
                if (null == pVariableDeclare)
                {
                    CLogProcessor.Instance().LOG_CRI("CActionStatement::Execute error4!");
                    return false;
                }

                CVariable pVariable = pAiRunTimeData.GetVariableMgr().GetVariable(pVariableDeclare);
                if (null == pVariable)
                {
                    CLogProcessor.Instance().LOG_CRI("CActionStatement::Execute error5!");
                    return false;
                }



                double nReturn = m_pAction.GetReturnResult();

                // The action's result is written only after the action succeeds. After a failure,
                // the variable keeps its old value.
                pVariable.SetVariableValue(nReturn);
            }

            CStatement pTopStatementBlock = null;
            // The control type is read after the action runs, so actions such as break, continue
            // or return decide where execution goes next.
            switch (pAiRunTimeData.GetCtrlStatementType())
            {
                case ECtrlStatementType.ECST_GENERNAL:
                    {
                        // With false, reaching the end of a while loop's body returns the while
                        // statement itself, so the loop is tested again.
                        rpNextStatement = GetNextExecuteStatement(false);
                        break;
                    }
                case ECtrlStatementType.ECST_RETURN:
                    {
                        // A null next statement ends this run. The control type stays ECST_RETURN
                        // here and is not reset.
                        rpNextStatement = null;
                        break;
                    }
                case ECtrlStatementType.ECST_BREAK:
                    {
                        // Climbs father links to the nearest enclosing while loop. A break with
                        // none is an error.
                        pTopStatementBlock = m_pCurStatementBlock.GetFatherStatement();

                        while (null != pTopStatementBlock)
                        {
                            if (pTopStatementBlock.GetStatementType() == EStatementType.EST_WHILE)
                            {
                                break;
                            }

                            // Climbing moves from a statement to the father of the block that
                            // contains it.
                            pTopStatementBlock = pTopStatementBlock.GetCurStatementBlock().GetFatherStatement();
                        }

                        if (null == pTopStatementBlock)
                        {
                            CLogProcessor.Instance().LOG_CRI("CActionStatement::Execute error6!");
                            return false;
                        }

                        // Passing true to the while statement skips re-entering the loop and moves
                        // to the statement after it. Resetting the control type to general lets
                        // the following statements run normally.
                        rpNextStatement = pTopStatementBlock.GetNextExecuteStatement(true);
                        pAiRunTimeData.SetCtrlStatementType(ECtrlStatementType.ECST_GENERNAL);
                        break;
                    }
                case ECtrlStatementType.ECST_CONTINUE:
                    {
                        pTopStatementBlock = m_pCurStatementBlock.GetFatherStatement();
                        while (null != pTopStatementBlock)
                        {
                            if (pTopStatementBlock.GetStatementType() == EStatementType.EST_WHILE)
                            {
                                break;
                            }

                            pTopStatementBlock = pTopStatementBlock.GetCurStatementBlock().GetFatherStatement();
                        }

                        // The next statement is the while itself, so its condition is evaluated
                        // again.
                        rpNextStatement = pTopStatementBlock;
                        pAiRunTimeData.SetCtrlStatementType(ECtrlStatementType.ECST_GENERNAL);
                        break;
                    }
                case ECtrlStatementType.ECST_SWITCHSTATE:
                    {
                        // Switch-state, sleep and wait cases all stop this run with a null next
                        // statement. The control type is left set for the runtime to handle.
                        rpNextStatement = null;
                        break;
                    }
                case ECtrlStatementType.ECST_SYNCSLEEP:
                    {
                        rpNextStatement = null;
                        break;
                    }
                case ECtrlStatementType.ECST_ASYNCSLEEP:
                    {
                        rpNextStatement = null;
                        break;
                    }
                case ECtrlStatementType.ECST_SYNCWAIT:
                    {
                        rpNextStatement = null;
                        break;
                    }
                case ECtrlStatementType.ECST_ASYNCWAIT:
                    {
                        rpNextStatement = null;
                        break;
                    }
                default:
                    // An unrecognised control type is treated as failure.
                    return false;
            }


            return true;
        }

        /// @brief 获得返回变量声明


        /// @param void
        /// @return CAiVariableDeclare* : 返回变量

        public CVariableDeclare GetResultVariableDeclare()
        {
            // The method returns null when the statement stores no result, even if the variable
            // list has entries.
            if (!m_bNeedReturnResult)
            {
                return null;
            }

            return m_oVariableList.GetVariableByIndex(0);
        }

        /// @brief 获得语句是否需要返回结果


        /// @param void
        /// @return bool: 是否需要获得返回结果

        public bool GetNeedReturnResult()
        {
            return m_bNeedReturnResult;
        }

        /// @brief 设置语句是否需要返回返回结果


        /// @param [in]    bNeedReturnResult: 语句是否需要返回结果
        public void SetNeedReturnResult(bool bNeedReturnResult)
        {
            m_bNeedReturnResult = bNeedReturnResult;
        }

        /// @brief 设置语句动作


        /// @param [in]    pAction: 动作
        /// @return void
        public void SetAction(CActionBase pAction)
        {
            m_pAction = pAction;
        }

        /// @brief 获得语句动作


        /// @param void
        /// @return CAiActionBase*: 动作

        public CActionBase GetAction()
        {
            return m_pAction;
        }

        public void SetInit(bool bInit)
        {
            m_bInit = bInit;
        }
    }
}
