/*
 * Client-side task bag that holds the displayed task list, the persisted finish bitmaps, the
 * activity-box state and the festival task windows. Init must run before anything else: it stores
 * the core and the DB data object that the finish and box helpers write into, and builds the
 * festival map from the festival table once. Server updates arrive through OnTaskStateChange and
 * OnTaskDataChange, which add, replace or remove entries in m_oCurTask; finishing a task also sets
 * a bit in the DB finish state that IsTaskFinish reads. The Can*Notice methods scan this state to
 * report whether any reward can be claimed, splitting regular and festival entries by the festival
 * IDs open now.
 */
using System;
using OBBENOR;
using System.Collections.Generic;
using System.Linq;

namespace GameCore
{
    //任务背包类
    //在打开界面时才访问，存放任务的显示内容；是显示给用户的任务数据
    public class CTaskBag
    {
        private CCore m_pCore;

        //内存中存储的任务信息
        private TaskBagDBData m_oTaskBagDBData;

        //当前任务
        private SortedDictionary<ushort, TaskShowData> m_oCurTask = new SortedDictionary<ushort, TaskShowData>();

        /// <summary>
        /// Maps a festival task ID to its open and close clocks; filled by Init and never cleared.
        /// </summary>
        private Dictionary<ushort, FestivalTask> festivalTasks = new Dictionary<ushort, FestivalTask>();

        //构造函数
        public CTaskBag()
        {
        }
        //析构函数
        ~CTaskBag()
        {
        }

        //初始化
        public bool Init(TaskBagDBData stTaskBagData, CCore pCore)
        {
            m_pCore = pCore;

            m_oTaskBagDBData = stTaskBagData;

            // This guard builds the map only on the first Init of this instance; later Init calls
            // keep the existing map.
            if (festivalTasks.Count == 0)
            {
                var tables = CSingletonCore.Instance().Core.TableMgr.FestivalTaskTable.GetAllFestivalTask();
                foreach (var pair in tables)
                {
                    // One FestivalTask is shared by every task ID of the same table row, so they
                    // all see the same clocks, and its id field ends up holding the row's last ID.
                    var festivalTask = new FestivalTask();
                    // A failed parse is logged and the task is still added with whatever clock the
                    // out parameter received.
                    if (!ClockTime.Parse(pair.Value.m_strOpenDate, out festivalTask.openClock))
                    {
                        CLogProcessor.Instance().LOG_CRI("Invalid open clock in {0} for id {1}",
                                                CSingletonCore.Instance().Core.TableMgr.FestivalTaskTable.GetFileName(), pair.Key);
                    }

                    if (!ClockTime.Parse(pair.Value.m_strCloseDate, out festivalTask.closeClock))
                    {
                        CLogProcessor.Instance().LOG_CRI("Invalid close clock in {0} for id {1}",
                                                CSingletonCore.Instance().Core.TableMgr.FestivalTaskTable.GetFileName(), pair.Key);
                    }

                    for (int i = 0; i < pair.Value.m_oTaskIDs.Count; i++)
                    {
                        festivalTask.id = pair.Value.m_oTaskIDs[i];
                        // Dictionary.Add throws if the same task ID appears in two rows or twice
                        // in one row.
                        festivalTasks.Add(pair.Value.m_oTaskIDs[i], festivalTask);
                    }
                }
            }

            return true;
        }


        //设置当前任务
        public void SetCurTasks(SortedDictionary<ushort, TaskShowData> roMapCurTasks)
        {
            // Replaces the map reference, so the caller's dictionary becomes the live one and
            // later changes through this class modify it.
            m_oCurTask = roMapCurTasks;
        }

        //获取数据
        public TaskShowData GetTaskByTaskID(ushort wTaskID)
        {
            if (!m_oCurTask.ContainsKey(wTaskID))
            {
                return null;
            }

            return m_oCurTask[wTaskID];
        }

        //获取全部数据
        public SortedDictionary<ushort, TaskShowData> GetTasks()
        {
            // Returns the live map, not a copy.
            return m_oCurTask;
        }

        public List<ushort> GetFestivalTasks(CSecTime date)
        {
            List<ushort> ret = new List<ushort>();
            foreach (var pair in festivalTasks)
            {
                // Each festival's clocks are checked against the given time, and every ID whose
                // window covers it is returned.
                if (ClockTime.IsInTheSamePeriod(pair.Value.openClock, pair.Value.closeClock, date))
                {
                    ret.Add(pair.Key);
                }
            }

            return ret;
        }

        public List<ushort> GetFestivalTasksNow()
        {
            return GetFestivalTasks(CSecTime.GetCurTime());
        }

        public List<ushort> GetAllFestivalTasks()
        {
            return festivalTasks.Keys.ToList();
        }

        /// <summary>
        /// 任务状态发生改变处理
        /// </summary>
        /// <param name="wTaskID"></param>
        /// <param name="eTaskState"></param>
        public void OnTaskStateChange(ushort wTaskID, ETaskState eTaskState)
        {
            //不存在的任务添加数据
            if (!m_oCurTask.ContainsKey(wTaskID))
            {
                // The state is stored as given, so an END or DELETE for an unknown ID inserts an
                // entry instead of finishing or deleting one.
                TaskShowData oTaskShowData = new TaskShowData();
                oTaskShowData.m_eTaskState = eTaskState;

                m_oCurTask.Add(wTaskID, oTaskShowData);

                return;
            }

            // For a known task, END records it in the finish bitmap and removes it, DELETE only
            // removes it, and any other state is copied onto the entry.
            if (eTaskState == ETaskState.TASK_STATE_END)
            {
                _OnTaskFinish(wTaskID);
            }
            else if (eTaskState == ETaskState.TASK_STATE_DELETE)
            {
                _OnTaskDelete(wTaskID);
            }
            else
            {
                m_oCurTask[wTaskID].m_eTaskState = eTaskState;
            }
        }


        /// <summary>
        /// 任务数据改变处理，任务状态也有可能改变
        /// </summary>
        /// <param name="wTaskID"></param>
        /// <param name="stTaskDataInfo"></param>
        public void OnTaskDataChange(ushort wTaskID, TaskShowData stTaskDataInfo)
        {
            if (m_oCurTask.ContainsKey(wTaskID))
            {
                // Replaces the whole entry, including its state.
                m_oCurTask[wTaskID] = stTaskDataInfo;

                return;
            }

            m_oCurTask.Add(wTaskID, stTaskDataInfo);
        }

        /// <summary>
        /// Removes the task, then marks it done in the 64-bit word for group wTaskID / 64. The bit
        /// is (wTaskID % 64) - 1, with remainder 0 mapped to bit 63. Examples: ID 1 sets bit 0 of
        /// group 0, ID 65 sets bit 0 of group 1, and ID 64 sets bit 63 of group 1. IsTaskFinish
        /// must use the same mapping.
        /// </summary>
        private void _OnTaskFinish(ushort wTaskID)
        {
            _OnTaskDelete(wTaskID);

            ushort n = (ushort)(wTaskID / 64);
            ushort m = (ushort)(wTaskID % 64);

            if (m >= 1)
            {
                m--;
            }
            else
            {
                m = 63;
            }

            ulong nTest = 1;
            ulong TaskFinishState = nTest << m;

            if (false == m_oTaskBagDBData.m_oTaskFinishState.ContainsKey((byte)n))
            {
                // A missing group starts at 0 so the OR below has a word to update.
                m_oTaskBagDBData.m_oTaskFinishState.Add((byte)n, 0);
            }

            m_oTaskBagDBData.m_oTaskFinishState[(byte)n] = (m_oTaskBagDBData.m_oTaskFinishState[(byte)n] | TaskFinishState);
        }

        // 本地任务删除
        private void _OnTaskDelete(ushort wTaskID)
        {
            m_oCurTask.Remove(wTaskID);
            // Removed from both the display map and the persisted current-task map.
            m_oTaskBagDBData.m_oCurTask.Remove(wTaskID);
        }

        //发送请求同步任务列表
        public void SendTaskListReq()
        {
            // Posts a message carrying the live task map through the core's dispatcher.
            TaskListMessage oMsga = new TaskListMessage(m_oCurTask);

            m_pCore.MessageDispatcher.PostMessage(oMsga);
        }

        //发送领取任务奖励的请求
        //<param name="taskID">任务ID</param>
        public void SendDrawTaskPrizeReq(ushort wTaskID)
        {
            var arg = new DrawTaskReqArg(); ;           
            arg.m_wTaskID = wTaskID;

            m_pCore.CallRpc((ushort)ERpcFunctionType.RPC_C2M_FLUSHTASK, arg, false);          
        }

        /// <summary>
        /// True if any task of the given type that is not an open festival task is in the
        /// can-reward state; tasks missing from the task table are skipped.
        /// </summary>
        public bool CanTaskNotice(ETaskType eTaskType)
        {
            var festivalIDs = GetFestivalTasksNow();
            foreach (var pair in m_oCurTask)
            {
                if (!festivalIDs.Contains(pair.Key))
                {
                    TaskTableCfg cfg = m_pCore.TableMgr.TaskTable.GetTaskTableCfg(pair.Key);
                    if (cfg != null && cfg.m_eTaskType == eTaskType &&
                        pair.Value.m_eTaskState == ETaskState.TASK_STATE_CAN_REWARD)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same scan restricted to festival tasks open now, with no type filter.
        /// </summary>
        public bool CanFestivalTaskNotice()
        {
            var festivalIDs = GetFestivalTasksNow();
            foreach (var pair in m_oCurTask)
            {
                if (festivalIDs.Contains(pair.Key))
                {
                    TaskTableCfg cfg = m_pCore.TableMgr.TaskTable.GetTaskTableCfg(pair.Key);
                    if (cfg != null && pair.Value.m_eTaskState == ETaskState.TASK_STATE_CAN_REWARD)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
 
        /// <summary>
        /// A box counts as claimable when its bit in m_btBoxReceive is clear and the current
        /// activity reaches its requirement. Box keys are compared with the open festival task IDs
        /// to keep the non-matching ones here; the next method keeps only the matches.
        /// </summary>
        public bool CanDailyTaskActivityNotice()
        {
            var festivalIDs = GetFestivalTasksNow();
            var cfgs = m_pCore.TableMgr.DailyTaskActivityTable.GetAllDailyTaskActivityConf();
            foreach (var pair in cfgs)
            {
                if (!festivalIDs.Contains(pair.Key)&&
                    (m_oTaskBagDBData.m_btBoxReceive & (1 << pair.Key)) <= 0 &&
                    pair.Value.m_wNeedActivity <= m_oTaskBagDBData.m_wCurActivity)
                {
                    return true;
                }
            }
            return false;
        }
        
        public bool CanFestivalTaskActivityNotice()
        {
            var festivalIDs = GetFestivalTasksNow();
            var cfgs = m_pCore.TableMgr.DailyTaskActivityTable.GetAllDailyTaskActivityConf();
            foreach (var pair in cfgs)
            {
                if (festivalIDs.Contains(pair.Key) &&
                    (m_oTaskBagDBData.m_btBoxReceive & (1 << pair.Key)) <= 0 &&
                    pair.Value.m_wNeedActivity <= m_oTaskBagDBData.m_wCurActivity)
                {
                    return true;
                }
            }
            return false;
        }

        public void UpdateBoxActivity(ushort wCurActivity, byte btBoxReceive)
        {
            m_oTaskBagDBData.m_wCurActivity = wCurActivity;
            m_oTaskBagDBData.m_btBoxReceive = btBoxReceive;
        }

        public bool DrawBoxPrizeReq(ushort wBoxID)
        {
            PtcC2GReq_DrawBoxPrize ptc = new PtcC2GReq_DrawBoxPrize();
            ptc.m_wBoxID = wBoxID;
            // Returns the send result only; in this class the receive bits change only through
            // UpdateBoxActivity.
            if (!m_pCore.SendProtocol(ptc, false)) { return false; }
            return true;
        }

        public bool IsBoxReceived(ushort wBoxID)
        {
            // Tests bit wBoxID of the byte mask, e.g. box 2 tests mask 4; IDs above 7 always read
            // as not received because the mask has only 8 bits.
            return (m_oTaskBagDBData.m_btBoxReceive & (1 << wBoxID)) > 0;
        }

        public ushort GetMaxActivity()
        {
            var cfgs = m_pCore.TableMgr.DailyTaskActivityTable.GetAllDailyTaskActivityConf();
            if (cfgs.Count > 0)
            {
                // Takes the requirement of the last entry in the table's enumeration order as the
                // maximum.
                return cfgs.Last().Value.m_wNeedActivity;
            }
            return 0;
        }

        /// <summary>
        /// Reads the bit written by _OnTaskFinish using the same group and bit mapping; a group
        /// that was never written means not finished.
        /// </summary>
        public bool IsTaskFinish(ushort wTaskID)
        {
            ushort n = (ushort)(wTaskID / 64);
            ushort m = (ushort)(wTaskID % 64);

            if (m >= 1)
            {
                m--;
            }
            else
            {
                m = 63;
            }

            ulong nTest = 1;
            ulong TaskFinishState = nTest << m;

            if (false == m_oTaskBagDBData.m_oTaskFinishState.ContainsKey((byte)n))
            {
                return false;
            }

            return ((TaskFinishState & m_oTaskBagDBData.m_oTaskFinishState[(byte)n]) != 0);
        }
    }
}
