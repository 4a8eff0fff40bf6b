/*
 * Message of type TaskDrawPrizeResult that carries a task id and an ECliRetCode; both are fixed at
 * construction and exposed through read-only properties.
 */
using core;
using core.message;

namespace GameCore
{
    public class TaskDrawPrizeResultMsg : Message
    {
        private ushort m_wTaskID;
        private ECliRetCode m_eErrCode;
        public TaskDrawPrizeResultMsg(ushort wTaskID, ECliRetCode eErrCode)
            : base(MessageType.TaskDrawPrizeResult)
        {
            m_wTaskID = wTaskID;
            m_eErrCode = eErrCode;
        }
        public ushort TaskID
        {
            get { return m_wTaskID; }
        }
        public ECliRetCode ErrCode
        {
            get { return m_eErrCode; }
        }
    }
}
