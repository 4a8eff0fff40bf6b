/*
 * Message of type TaskList that wraps a sorted map from task id to TaskShowData. It stores the
 * caller's map object itself, so later changes to that map show through CurTasks.
 */
using System.Collections.Generic;
using core;
using core.message;
namespace GameCore
{
    public class TaskListMessage : Message
    {
        private SortedDictionary<ushort, TaskShowData> m_oMapCurTasks;
        public TaskListMessage(SortedDictionary<ushort, TaskShowData> oMapCurTasks) : base(MessageType.TaskList)
        {
            m_oMapCurTasks = oMapCurTasks;
        }
        public SortedDictionary<ushort, TaskShowData> CurTasks
        {
            get { return m_oMapCurTasks; }
        }
    }
}
