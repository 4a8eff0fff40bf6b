/*
 * Message of type TaskDataChange that pairs a task id with its TaskShowData; both values are set
 * once in the constructor and read through getter-only properties.
 */
using core;
using core.message;

namespace GameCore
{
    public class TaskDataChangeMessage : Message
    {
        private ushort m_wTaskID;
        private TaskShowData m_stTaskData;
        public TaskDataChangeMessage(ushort wTaskID, TaskShowData stTaskData)
            : base(MessageType.TaskDataChange)
        {
            m_wTaskID = wTaskID;
            m_stTaskData = stTaskData;
        }
        public ushort TaskID
        {
            get { return m_wTaskID; }
        }
        public TaskShowData TaskData
        {
            get { return m_stTaskData; }
        }
        
    }
}
