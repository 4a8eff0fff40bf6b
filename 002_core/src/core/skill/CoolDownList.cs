/*
 * Keeps one unit's cooldowns, each driven by a DelayProcess attached to the core's process
 * manager. Shared settings come from CoolDownManager; per-unit changes go to cloned CoolDownInfo
 * entries in modifiedMap, and GetCoolDownInfo prefers those clones over the shared ones. cdMap
 * holds either a running process or, after a process with a nonzero MinTime dies, a leftover
 * LeftTime and TotalTime. Speed factors multiply the process speed, while cooldown coefficients
 * scale total and minimum time when a cooldown starts. Init must set Owner first, or most calls do
 * nothing.
 */
using System;
using System.Collections.Generic;
using core.unit;
using GameCore;
using core.process;
using core.utility;

namespace core.skill
{
    public class CoolDownList : IUnitComponent
    {
        #region SpeedCoolDown
        /// <summary>
        /// Speed factors for every cooldown; StartCoolDown multiplies them into each new process
        /// speed.
        /// </summary>
        List<float> GListSpeed = null;
        /// <summary>
        /// 加速一种技能的CD，言外之意某些技能不加速CD。
        /// </summary>
        public bool SpeedCoolDown(int id, float speed, bool undo = false)
        {
            // An id of 0 applies the factor to all cooldowns and any other id to that one only;
            // undo removes one matching factor and divides running processes by it. A speed of 0
            // or less is refused, which also keeps the undo division away from zero. Two calls
            // with 2.0 make a running process four times as fast, and one undo brings it back to
            // twice as fast.
            if (Owner == null)
            {
                return false;
            }
            if (speed <= 0)
            {
                return false;
            }

            if (id == 0)
            {
                if (undo)
                {
                    if (GListSpeed != null)
                    {
                        for (int i = 0; i < GListSpeed.Count; ++i)
                        {
                            if (GListSpeed[i] == speed)
                            {
                                GListSpeed.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (GListSpeed == null)
                    {
                        GListSpeed = new List<float>();
                    }

                    GListSpeed.Add(speed);
                }

                // Running processes are adjusted in place; cooldowns started later pick the factor
                // up from GListSpeed.
                if (cdMap != null)
                {
                    foreach (KeyValuePair<int, CDInfo> kvp in cdMap)
                    {
                        DelayProcess process = kvp.Value.Process;
                        if (process != null)
                        {
                            if (undo)
                            {
                                process.Speed /= speed;
                            }
                            else
                            {
                                process.Speed *= speed;
                            }
                        }
                    }
                }
            }
            else
            {
                CoolDownInfo info = null;
                if (modifiedMap != null)
                {
                    modifiedMap.TryGetValue(id, out info);
                }

                // The first non-undo change for an id clones the shared config into modifiedMap,
                // so the factor is stored per unit and StartCoolDown reads it later.
                if (info == null && !undo)
                {
                    info = Owner.Core.CoolDownManager.GetCoolDownInfo(id);
                    if (info != null)
                    {
                        info = info.Clone() as CoolDownInfo;

                        if (modifiedMap == null)
                        {
                            modifiedMap = new Dictionary<int, CoolDownInfo>();
                        }

                        modifiedMap.Add(id, info);
                    }
                }

                if (info != null)
                {
                    if (undo)
                    {
                        for (int i = 0; info.ListSpeed != null && i < info.ListSpeed.Count; ++i)
                        {
                            if (info.ListSpeed[i] == speed)
                            {
                                info.ListSpeed.RemoveAt(i);
                                if (info.ListSpeed.Count == 0)
                                {
                                    // An emptied list goes back to null so SetCoolDown can see
                                    // that no speeds are left and drop the override.
                                    info.ListSpeed = null;
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (info.ListSpeed == null)
                        {
                            info.ListSpeed = new List<float>();
                        }

                        info.ListSpeed.Add(speed);
                    }
                }

                if (cdMap == null)
                {
                    cdMap = new Dictionary<int, CDInfo>();
                }

                CDInfo cdInfo = null;
                DelayProcess process = null;
                if (cdMap.TryGetValue(id, out cdInfo))
                {
                    if (cdInfo.Process != null)
                    {
                        process = cdInfo.Process;
                    }
                }

                if (process != null)
                {
                    if (undo)
                    {
                        process.Speed /= speed;
                    }
                    else
                    {
                        process.Speed *= speed;
                    }
                }
            }

            return true;
        }
        #endregion

        #region AddCoolDownCoef
        /// <summary>
        /// Coefficients multiplied into the total time and the minimum time when a cooldown starts;
        /// a value of 1 changes nothing and is not stored.
        /// </summary>
        List<float> allCDCoef = null;
        List<float> allMinCDCoef = null;
        public void AddCoolDownCoef(float cdCoef, float minCDCoef)
        {
            if (cdCoef != 1.0f)
            {
                if (allCDCoef == null)
                {
                    allCDCoef = new List<float>();
                }
                allCDCoef.Add(cdCoef);
            }
            if (minCDCoef != 1.0f)
            {
                if (allMinCDCoef == null)
                {
                    allMinCDCoef = new List<float>();
                }
                allMinCDCoef.Add(minCDCoef);
            }
        }

        /// <summary>
        /// Removes one matching occurrence of each coefficient; cooldowns already running keep the
        /// times they started with.
        /// </summary>
        public void RemoveCoolDownCoef(float cdCoef, float minCDCoef)
        {
            if (cdCoef != 1.0f && allCDCoef != null)
            {
                allCDCoef.Remove(cdCoef);
            }
            if (minCDCoef != 1.0f && allMinCDCoef != null)
            {
                allMinCDCoef.Remove(minCDCoef);
            }
        }
        #endregion

        #region StartCoolDown
        /// <summary>
        /// This is true while ModifyLeftTime enumerates cdMap, so cd_OnStateChanged leaves removal
        /// to that method instead of changing the dictionary during enumeration.
        /// </summary>
        bool iterating = false;
        List<int> toRemoved = null;

        /// <summary>
        /// Starts a cooldown or restarts a running one. It returns false when Owner or the config
        /// is missing, id is 0, or the computed left time is not above the minimum. A totalTime or
        /// leftTime of 0 means the configured or running value is used.
        /// </summary>
        public bool StartCoolDown(int id, int totalTime = 0, int leftTime = 0)
        {
            if (Owner == null)
            {
                return false;
            }
            if (id == 0)
            {
                return false;
            }

            CoolDownInfo info = null;
            if (modifiedMap != null)
            {
                modifiedMap.TryGetValue(id, out info);
            }
            if (info == null)
            {
                info = Owner.Core.CoolDownManager.GetCoolDownInfo(id);
            }
            if (info == null)
            {
                return false;
            }

            if (cdMap == null)
            {
                cdMap = new Dictionary<int, CDInfo>();
            }

            int minTime = info.MinTime;
            CDInfo cdInfo = null;
            DelayProcess process = null;

            // lastLeftTime can hold a negative leftover, from a dead process or a negative
            // configured MinTime, which is later added to the new left time.
            int lastLeftTime = leftTime;
            if (cdMap.TryGetValue(id, out cdInfo))
            {
                lastLeftTime = cdInfo.LeftTime;
                if (cdInfo.Process != null)
                {
                    process = cdInfo.Process;
                    lastLeftTime = process.LeftTime;
                }
            }
            else if (info.MinTime < 0)
            {
                lastLeftTime = info.MinTime;
            }

            if (totalTime == 0)
            {
                if (process == null)
                {
                    totalTime = info.Time;
                }
                else
                {
                    totalTime = process.TotalTime;
                }
            }

            // The speed is the product of this id's factors and the global ones, so 1.5 and 2.0
            // give 3.0.
            float speed = 1.0f;
            if (info.ListSpeed != null)
            {
                foreach (float item in info.ListSpeed)
                {
                    float value = (float)item;
                    speed *= value;
                }
            }
            if (GListSpeed != null)
            {
                foreach (float item in GListSpeed)
                {
                    float value = (float)item;
                    speed *= value;
                }
            }

            // Coefficients scale the time in float and then truncate: a total of 10000 with
            // coefficients 0.8 and 0.9 becomes 7200.
            if (allCDCoef != null)
            {
                float fValue = totalTime;
                foreach (float item in allCDCoef)
                {
                    float value = (float)item;
                    fValue *= value;
                }
                totalTime = (int)fValue;
            }
            if (allMinCDCoef != null)
            {
                float fValue = minTime;
                foreach (float item in allMinCDCoef)
                {
                    float value = (float)item;
                    fValue *= value;
                }
                minTime = (int)fValue;
            }

            if (leftTime == 0)
            {
                leftTime = totalTime;
            }
            // With config Time 10000, MinTime -2000 and no entry yet, the left time becomes 10000
            // - 2000 = 8000 against a minimum of -2000, so the cooldown starts.
            if (lastLeftTime < 0)
            {
                leftTime += lastLeftTime;
            }

            if (leftTime <= minTime)
            {
                return false;
            }

            // A new process is tagged with the id so cd_OnStateChanged can find its cdMap entry;
            // an existing process is updated in place and keeps its subscription.
            if (process == null)
            {
                process = new DelayProcess(totalTime, leftTime, minTime, speed);
                process.Tag = id;
                process.OnStateChanged += onCDStateChanged;

                cdMap[id] = new CDInfo(minTime, totalTime, process);
                Owner.Core.ProcessManager.Attach(process);
            }
            else
            {
                process.TotalTime = totalTime;
                process.LeftTime = leftTime;
                process.Speed = speed;
            }

            return true;
        }

        /// <summary>
        /// Overrides one cooldown's total and minimum time for this unit. A negative totalTime
        /// takes the configured Time, and a positive minTime is replaced by the configured MinTime,
        /// while zero or negative is kept. A negative totalTime with a positive minTime means both
        /// fall back to config: the override is dropped if it holds no speed factors, and a stopped
        /// cdMap entry is removed.
        /// </summary>
        public bool SetCoolDown(int id, int totalTime, int minTime)
        {
            int time = totalTime;
            int min = minTime;
            CoolDownInfo info = GetCoolDownInfo(id);
            if (info == null)
            {
                return false;
            }
            // config is the shared setting when Owner is set, otherwise the unit's current info.
            CoolDownInfo config = Owner != null ? Owner.Core.CoolDownManager.GetCoolDownInfo(id) : null;
            if (config == null)
            {
                config = info;
            }

            if (time < 0)
            {
                time = config.Time;
            }
            if (min > 0)
            {
                min = config.MinTime;
            }

            bool modified = true;
            if (totalTime < 0 && minTime > 0)
            {
                modified = false;
            }

            if (modifiedMap == null)
            {
                if (!modified)
                {
                    return true;
                }
                modifiedMap = new Dictionary<int, CoolDownInfo>();
            }

            CoolDownInfo modifiedInfo = null;
            if (!modifiedMap.TryGetValue(id, out modifiedInfo))
            {
                if (!modified)
                {
                    return true;
                }
                modifiedInfo = info.Clone() as CoolDownInfo;
                modifiedMap.Add(id, modifiedInfo);
            }
            else if (!modified)
            {
                if (modifiedInfo.ListSpeed == null || modifiedInfo.ListSpeed.Count == 0)
                {
                    modifiedMap.Remove(id);
                    modifiedInfo = null;
                }
            }

            if (modifiedInfo != null)
            {
                modifiedInfo.Time = time;
                modifiedInfo.MinTime = min;
            }

            CDInfo cdInfo = null;
            // A running process takes the new times at once; a stopped leftover entry gets min as
            // its left time.
            if (cdMap != null && cdMap.TryGetValue(id, out cdInfo))
            {
                if (cdInfo.Process != null)
                {
                    cdInfo.Process.TotalTime = time;
                    cdInfo.Process.MinTime = min;
                }
                else if (modified)
                {
                    cdInfo.LeftTime = min;
                    cdInfo.TotalTime = time;
                }
                else
                {
                    cdMap.Remove(id);
                }
            }

            return true;
        }

        /// <summary>
        /// When a process dies, a zero MinTime removes its entry, while any other MinTime keeps the
        /// entry with that value as its left time and no process. A negative leftover is what
        /// LeftTime reports and what StartCoolDown adds on the next start.
        /// </summary>
        private void cd_OnStateChanged(object sender, ProcessStateChangedEventArgs e)
        {
            DelayProcess process = sender as DelayProcess;
            if (process.IsDead)
            {
                int id = (int)process.Tag;
                if (process.MinTime == 0)
                {
                    if (!iterating)
                    {
                        cdMap.Remove(id);
                    }
                }
                else
                {
                    CDInfo cdInfo = cdMap[id];
                    cdInfo.LeftTime = process.MinTime;
                    cdInfo.Process = null;
                }
            }
        }
        #endregion

        #region StopCoolDown
        /// <summary>
        /// Aborts a running process and returns true; a leftover entry or an unknown id returns
        /// false.
        /// </summary>
        public bool StopCoolDown(int id)
        {
            CDInfo cdInfo = null;
            if (cdMap != null && cdMap.TryGetValue(id, out cdInfo))
            {
                if (cdInfo.Process != null)
                {
                    cdInfo.Process.Abort();
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region TotalTime/LeftTime
        /// <summary>
        /// Falls back from the running process to the stored leftover and then to the configured
        /// Time, with 0 when none exists.
        /// </summary>
        public int TotalTime(int id)
        {
            CDInfo cdInfo = null;
            if (cdMap != null && cdMap.TryGetValue(id, out cdInfo))
            {
                if (cdInfo.Process != null)
                {
                    return cdInfo.Process.TotalTime;
                }
                return cdInfo.TotalTime;
            }
            CoolDownInfo info = GetCoolDownInfo(id);
            if (info != null)
            {
                return info.Time;
            }
            return 0;
        }

        /// <summary>
        /// For an id with no entry, a negative configured MinTime is reported, matching the
        /// leftover StartCoolDown uses; IsCooling treats any value of 0 or less as not cooling.
        /// </summary>
        public int LeftTime(int id)
        {
            CDInfo cdInfo = null;
            if (cdMap != null && cdMap.TryGetValue(id, out cdInfo))
            {
                if (cdInfo.Process != null)
                {
                    return cdInfo.Process.LeftTime;
                }
                return cdInfo.LeftTime;
            }
            CoolDownInfo info = GetCoolDownInfo(id);
            if (info != null && info.MinTime < 0)
            {
                return info.MinTime;
            }
            return 0;
        }

        /// <summary>
        /// Shifts and scales the left time of running processes, for all of them when id is 0, and
        /// removes the entries of processes that end up dead after the loop. A null cdMap returns
        /// true, and a specific id with no entry returns false.
        /// </summary>
        public bool ModifyLeftTime(int id, int addTime, float coef)
        {
            if (cdMap == null)
            {
                return true;
            }

            if (id == 0)
            {
                toRemoved = new List<int>();

                iterating = true;
                foreach (KeyValuePair<int, CDInfo> kvp in cdMap)
                {
                    if (modifyLeftTime(kvp.Value, addTime, coef))
                    {
                        toRemoved.Add(kvp.Key);
                    }
                }
                iterating = false;

                foreach (int item in toRemoved)
                {
                    cdMap.Remove(item);
                }

                toRemoved.Clear();

                return true;
            }
            else
            {
                CDInfo cdInfo = null;
                if (cdMap != null && cdMap.TryGetValue(id, out cdInfo))
                {
                    modifyLeftTime(cdInfo, addTime, coef);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The new left time is (left + time) * coef, truncated: 5000 with time -1000 and coef 0.5
        /// gives 2000. It returns whether the process is dead afterwards so the caller can collect
        /// the entry.
        /// </summary>
        private static bool modifyLeftTime(CDInfo cd, int time, float coef)
        {
            if (cd != null && cd.Process != null)
            {
                int leftTime = (int)((cd.Process.LeftTime + time) * coef);
                cd.Process.LeftTime = leftTime;

                return cd.Process != null && cd.Process.IsDead;
            }
            return false;
        }
        #endregion

        #region IsCooling
        public bool IsCooling(int id)
        {
            return LeftTime(id) > 0;
        }
        #endregion

        #region GetCoolDownInfo
        /// <summary>
        /// Prefers the unit's override, then the shared config; it returns null when no override
        /// exists and Owner is unset.
        /// </summary>
        public CoolDownInfo GetCoolDownInfo(int id)
        {
            CoolDownInfo info = null;
            if (modifiedMap != null && modifiedMap.TryGetValue(id, out info))
            {
                return info;
            }
            if (Owner == null)
            {
                return null;
            }
            return Owner.Core.CoolDownManager.GetCoolDownInfo(id);
        }
        #endregion

        #region 冷却持久化
        public void Save()
        {
        }

        public void Load()
        {
        }
        #endregion

        private class CDInfo
        {
            public int LeftTime;
            public int TotalTime;
            public DelayProcess Process;

            public CDInfo(int leftTime, int totalTime, DelayProcess process)
            {
                this.LeftTime = leftTime;
                this.TotalTime = totalTime;
                this.Process = process;
            }
        }

        /// <summary>
        /// Per-unit cooldown state, created on first use.
        /// </summary>
        Dictionary<int, CDInfo> cdMap = null;
        /// <summary>
        /// Cloned configs that override CoolDownManager for this unit only.
        /// </summary>
        Dictionary<int, CoolDownInfo> modifiedMap = null;

        ProcessStateChangedEventHandler onCDStateChanged;
        public CoolDownList()
        {
            // One delegate instance is kept so UnInit removes exactly the handler that
            // StartCoolDown added.
            onCDStateChanged = new ProcessStateChangedEventHandler(cd_OnStateChanged);
        }

        #region IUnitComponent
        public GameCore.CUnit Owner
        {
            get;
            private set;
        }

        public EUnitComponentType Type
        {
            get { return EUnitComponentType.CoolDownList; }
        }

        public bool Init(GameCore.CUnit unit)
        {
            Owner = unit;

            return true;
        }

        /// <summary>
        /// Detaches the handler before each Abort so no callback reaches cdMap while it is
        /// enumerated and cleared, then resets all per-unit state and Owner.
        /// </summary>
        public void UnInit()
        {
            if (cdMap != null)
            {
                foreach (var kvp in cdMap)
                {
                    if (kvp.Value.Process != null)
                    {
                        kvp.Value.Process.OnStateChanged -= onCDStateChanged;
                        kvp.Value.Process.Abort();
                    }
                }
                cdMap.Clear();
            }
            if (modifiedMap != null)
            {
                modifiedMap.Clear();
            }
            if (GListSpeed != null)
            {
                GListSpeed.Clear();
            }
            if (allCDCoef != null)
            {
                allCDCoef.Clear();
            }
            if (allMinCDCoef != null)
            {
                allMinCDCoef.Clear();
            }
            Owner = null;
        }

        public void PostInit()
        {
        }
        #endregion
    }
}
