/*
 * Holds the state of one pending wait: the runtime data, statement and action it belongs to, its
 * polling interval, its timeout and its condition. All fields are public and are set once by the
 * constructor.
 */
using System;

namespace OBBENOR
{
    public class CWaitEvent
    {
        public CAiRunTimeData m_pAiRunTimeData;           // AIiRunTimeData指针
        public CStatement m_pWaitStatement;               // 执行语句
        public CActionBase m_pAction;                     // 执行AI动作
        public CWaitTimer m_pWaitTime;                    // 等待定时器
        public bool m_bIsWait;                            // 是否是定时等待事件
        public UInt32 m_dwID;                             // aioeng中的序号
        public UInt32 m_dwPollTime;                       // 轮询时间为0表示不轮询
        public UInt32 m_dwTimeOut;								  	  // 超时时间 
        public UInt32 m_dwRemainTime;							  	// 剩余时间
        public CConditionExpression m_pWaitConditionExpression; // 等待表达式

        public CWaitEvent(CAiRunTimeData pAiRunTimeData, CStatement pStatement, CActionBase pAction, bool bIsWait, UInt32 dwID, UInt32 dwPollTime, UInt32 dwTimeOut, CConditionExpression pWaitConditionExpression)
        {
            m_pAction = pAction;
            m_pWaitStatement = pStatement;
            m_pAiRunTimeData = pAiRunTimeData;
            m_bIsWait = bIsWait;
            m_dwID = dwID;
            m_dwPollTime = dwPollTime;
            m_pWaitConditionExpression = pWaitConditionExpression;
            m_dwTimeOut = dwTimeOut;
            // The remaining time starts at the full timeout.
            m_dwRemainTime = dwTimeOut;
            // The timer is built last and is given this event, after every other field is set.
            m_pWaitTime = new CWaitTimer(this);
        }
    }
}
