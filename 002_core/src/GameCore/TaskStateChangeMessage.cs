/*
 * Message of type TaskStateChange that pairs a task id with an ETaskState; both values are set
 * once in the constructor and read through getter-only properties.
 */
using core;
using core.message;

namespace GameCore
{
    public class TaskStateChangeMessage : Message
    {
        private ushort m_wTaskID;
        private ETaskState m_eTaskState;
        public TaskStateChangeMessage(ushort wTaskID,ETaskState eTaskState): base(MessageType.TaskStateChange)
        {
            m_wTaskID = wTaskID;
            m_eTaskState = eTaskState;
        }
        public ushort TaskID
        {
            get { return m_wTaskID; }
        }
        public ETaskState TaskState
        {
            get { return m_eTaskState; }
        }
        
    }
}
