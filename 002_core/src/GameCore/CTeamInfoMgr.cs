/*
 * Keeps the teams of one team type in memory and notifies registered listeners when teams are
 * created, joined, left, re-led or destroyed. Two dictionaries work together: one holds teams
 * keyed by team ID, the other maps each role ID to its team ID, so a role sits in at most one
 * team. Joining and leaving update both maps, and lookups by role go through the index and then
 * the team map. A team's life runs CreateTeam, JoinTeam calls, LeaveTeam or DisbandTeam until it
 * is empty, then DestroyTeam, which refuses teams that still have members.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{

    public class CTeamInfoMgr
    {
        /// <summary>
        /// Holds ETT_COUNT from construction and after UnInit until SetTeamType is called; it is
        /// copied into each new team and passed to every callback.
        /// </summary>
        private ETeamType m_nTeamType;

        private SortedDictionary<uint, CTeamInfo> m_oMapTeamInfo = new SortedDictionary<uint, CTeamInfo>();

        /// <summary>
        /// Reverse index from role ID to team ID. Entries are added in JoinTeam and removed in
        /// _LeaveTeam or Clear, and GetTotalRoleCount is its size.
        /// </summary>
        private SortedDictionary<ulong, uint> m_oMapRoleID2TeamID = new SortedDictionary<ulong, uint>();

        /// <summary>
        /// Listeners are called in registration order. Nothing prevents registering the same
        /// listener twice, in which case it is called twice per event.
        /// </summary>
        private List<ITeamCallBack> m_oVecTeamCallBack = new List<ITeamCallBack>();

        public CTeamInfoMgr()
        {
            m_nTeamType = ETeamType.ETT_COUNT;
        }

        /// <summary>
        /// Unlike Clear, this also drops every listener and resets the team type. No leave or
        /// destroy callbacks fire for the teams being dropped.
        /// </summary>
        public void UnInit()
        {
            Clear();

            m_nTeamType = ETeamType.ETT_COUNT;
            m_oVecTeamCallBack.Clear();
        }

        /// <summary>
        /// Only affects teams created afterwards, because CreateTeam copies the type into each new
        /// CTeamInfo. Callbacks, however, always report the current value.
        /// </summary>
        public void SetTeamType(ETeamType nTeamType)
        {
            m_nTeamType = nTeamType;
        }

        public bool RegisterTeamCallBack(ITeamCallBack pTeamCallback)
        {
            if(pTeamCallback == null)
            {
                return false;
            }

            m_oVecTeamCallBack.Add(pTeamCallback);
            return true;
        }

        // 创建队伍
        public bool CreateTeam(uint dwTeamID)
        {
            // A team ID can be created only once; a duplicate returns false without notifying
            // listeners.
            CTeamInfo pTeamInfo = _GetTeamInfoByTeamID(dwTeamID);
            if(pTeamInfo != null)
            {
                return false;
            }

            pTeamInfo = new CTeamInfo();
            pTeamInfo.SetTeamType(m_nTeamType);
            pTeamInfo.SetTeamID(dwTeamID);
            m_oMapTeamInfo[dwTeamID] = pTeamInfo;

            for(int i = 0; i < m_oVecTeamCallBack.Count; ++i)
            {
                ITeamCallBack pCallback = m_oVecTeamCallBack[i];
                if(pCallback != null)
                {
                    pCallback.OnCreateTeam(m_nTeamType, dwTeamID);
                }
            }

            return true;
        }

        // 加入队伍
        public bool JoinTeam(uint dwTeamID, TeamMemberData roTeamMemberData, uint dwPos)
        {
            CTeamInfo pTeamInfo = null;

            // 判断是否已经在某队伍中
            pTeamInfo = _GetTeamInfoByRoleID(roTeamMemberData.m_qwRoleID);
            // A role already listed in any team is refused before the target team is even looked
            // up.
            if(pTeamInfo != null)
            {
                return false;
            }

            // 查找队伍
            pTeamInfo = _GetTeamInfoByTeamID(dwTeamID);
            // The role index is written only after AddMember succeeds, so a refused add leaves
            // both maps unchanged.
            if(pTeamInfo == null)
            {
                return false;
            }

            // 添加队员
            if(!pTeamInfo.AddMember(roTeamMemberData, dwPos))
            {
                return false;
            }

            // 队长判断
            if(pTeamInfo.GetMemberCount() == 1)
            {
                // The count is checked after the add, so a value of 1 means this role is the first
                // member of an empty team and becomes its leader.
                pTeamInfo.SetLeaderID(roTeamMemberData.m_qwRoleID);
            }


            // 添加队员地图
            m_oMapRoleID2TeamID[roTeamMemberData.m_qwRoleID] = dwTeamID;

            // Listeners receive the member index CTeamInfo reports after the add, not the
            // requested dwPos.
            uint dwIndex = pTeamInfo.GetMemberIndex(roTeamMemberData.m_qwRoleID);
            for(int i = 0; i < m_oVecTeamCallBack.Count; ++i)
            {
                ITeamCallBack pCallback = m_oVecTeamCallBack[i];
                if(pCallback != null)
                {
                    pCallback.OnJoinTeam(m_nTeamType, dwTeamID, roTeamMemberData, dwIndex);
                }
            }

            return true;
        }

        // 离开队伍
        public bool LeaveTeam(ulong qwRoleID, ELeaveTeamReason nLeaveTeamReason)
        {
            // The role's team is resolved through the index, so a role in no team returns false.
            CTeamInfo pTeamInfo = _GetTeamInfoByRoleID(qwRoleID);
            if(pTeamInfo == null)
            {
                return false;
            }

            return _LeaveTeam(pTeamInfo.GetTeamID(), qwRoleID, nLeaveTeamReason);
        }
        //  解散队伍
        public bool DisbandTeam(uint dwTeamID)
        {
            CTeamInfo pTeamInfo = _GetTeamInfoByTeamID(dwTeamID);
            if(pTeamInfo == null)
            {
                return false;
            }

            // Role IDs are copied first because each LeaveTeam removes a member, which changes
            // GetMemberCount and the member indices while a loop over the live team would still be
            // running.
            List<ulong> oVecRoleID = new List<ulong>();
            for(int i = 0; i < pTeamInfo.GetMemberCount(); ++i)
            {
                oVecRoleID.Add(pTeamInfo.GetTeamMemberDataByIndex((uint)i).m_qwRoleID);
            }

            for(int i = 0; i < oVecRoleID.Count; ++i)
            {
                // Each member leaves with reason ETLEAVE_DISBAND, firing OnLeaveTeam once per
                // member. The emptied team stays in the map until DestroyTeam, and the method
                // returns true even if a single leave fails.
                LeaveTeam(oVecRoleID[i], ELeaveTeamReason.ETLEAVE_DISBAND);
            }

            return true;
        }

        ///@brief 设置队长
        public bool SetLeader(uint dwTeamID, ulong qwNewLeaderID)
        {
            CTeamInfo pTeamInfo = _GetTeamInfoByTeamID(dwTeamID);
            if(pTeamInfo == null)
            {
                return false;
            }

            // Fails when the role is already leader or is not a member of this team. Unlike
            // ChangeLeader, it fires no callback.
            if(pTeamInfo.GetLeaderID() == qwNewLeaderID)
            {
                return false;
            }

            if(_GetTeamInfoByRoleID(qwNewLeaderID) != pTeamInfo)
            {
                return false;
            }

            pTeamInfo.SetLeaderID(qwNewLeaderID);
            return true;
        }

        ///@brief 转移队长
        public bool ChangeLeader(uint dwTeamID, ulong qwNewLeaderID, ETeamChangeLeaderReason nTeamChangeLeaderReason)
        {
            CTeamInfo pTeamInfo = _GetTeamInfoByTeamID(dwTeamID);
            if(pTeamInfo == null)
            {
                return false;
            }

            if(pTeamInfo.GetLeaderID() == qwNewLeaderID)
            {
                return false;
            }

            if(_GetTeamInfoByRoleID(qwNewLeaderID) != pTeamInfo)
            {
                return false;
            }

            // The previous leader is captured before the change so listeners receive both the old
            // and the new leader ID.
            ulong qwOldLeaderID = pTeamInfo.GetLeaderID();

            pTeamInfo.SetLeaderID(qwNewLeaderID);

            for(int i = 0; i < m_oVecTeamCallBack.Count; ++i)
            {
                ITeamCallBack pCallback = m_oVecTeamCallBack[i];
                if(pCallback != null)
                {
                    pCallback.OnChangeLeader(m_nTeamType, dwTeamID, qwOldLeaderID, qwNewLeaderID, nTeamChangeLeaderReason);
                }
            }

            return true;
        }

        ///@brief 设置队伍名称
        public bool SetTeamName(uint dwTeamID, string strTeamName)
        {
            CTeamInfo pTeamInfo = _GetTeamInfoByTeamID(dwTeamID);
            if(pTeamInfo == null)
            {
                return false;
            }

            pTeamInfo.SetTeamName(strTeamName);
            return true;
        }

        ///@brief 设置队伍配置
        public bool SetTeamSetting(uint dwTeamID, TeamSetting roTeamSetting)
        {
            CTeamInfo pTeamInfo = _GetTeamInfoByTeamID(dwTeamID);
            if(pTeamInfo == null)
            {
                return false;
            }

            pTeamInfo.SetTeamSetting(roTeamSetting);
            return true;
        }

        public bool DestroyTeam(uint dwTeamID)
        {
            CTeamInfo pTeamInfo = _GetTeamInfoByTeamID(dwTeamID);
            if(pTeamInfo == null)
            {
                return false;
            }

            // Only an empty team can be destroyed, so members must leave, for example through
            // DisbandTeam, before this succeeds.
            if(pTeamInfo.GetMemberCount() != 0)
            {
                return false;
            }

            m_oMapTeamInfo.Remove(dwTeamID);

            for(int i = 0; i < m_oVecTeamCallBack.Count; ++i)
            {
                ITeamCallBack pCallback = m_oVecTeamCallBack[i];
                if(pCallback != null)
                {
                    pCallback.OnDestroyTeam(m_nTeamType, dwTeamID);
                }
            }

            return true;
        }
        ///@brief 改变成员状态
        public bool SetIsOnline(ulong qwRoleID, bool bIsOnline)
        {
            CTeamInfo pTeamInfo = _GetTeamInfoByRoleID(qwRoleID);
            if(pTeamInfo == null)
            {
                return false;
            }

            return pTeamInfo.SetIsOnline(qwRoleID, bIsOnline);
        }

        ///@brief 根据RoleID获取对应的成员数据
        public TeamMemberData GetTeamMemberDataByRoleID(ulong qwRoleID)
        {
            // Returns null when the role is in no team.
            CTeamInfo pTeamInfo = GetTeamInfoByRoleID(qwRoleID);
            if(pTeamInfo == null)
            {
                return null;
            }

            return pTeamInfo.GetTeamMemberDataByRoleID(qwRoleID);
        }

        ///@brief 根据RoleID更新对应的成员数据
        public bool UpdateTeamMemberData(TeamMemberData roTeamMemberData)
        {
            // The team is found from the data's own m_qwRoleID, so only a role already in a team
            // can be updated.
            CTeamInfo pTeamInfo = _GetTeamInfoByRoleID(roTeamMemberData.m_qwRoleID);
            if(pTeamInfo == null)
            {
                return false;
            }

            return pTeamInfo.UpdateTeamMemberData(roTeamMemberData);
        }

        ///@brief 根据RoleID更新对应的成员数据
        public bool UpdateTeamMemberParticalData(TeamMemberParticalData roTeamMemberParticalData)
        {
            CTeamInfo pTeamInfo = _GetTeamInfoByRoleID(roTeamMemberParticalData.m_qwRoleID);
            if(pTeamInfo == null)
            {
                return false;
            }

            return pTeamInfo.UpdateTeamMemberParticalData(roTeamMemberParticalData);
        }

        // 根据队伍ID获取队伍对象
        public CTeamInfo GetTeamInfoByTeamID(uint dwTeamID)
        {
            return _GetTeamInfoByTeamID(dwTeamID);
        }

        // 根据队员角色ID获取队伍对象
        public CTeamInfo GetTeamInfoByRoleID(ulong qwRoleID)
        {
            return _GetTeamInfoByRoleID(qwRoleID);
        }

        // 队伍数量
        public uint GetTeamCount()
        {
            return (uint)m_oMapTeamInfo.Count;
        }

        // 队伍玩家总数
        public uint GetTotalRoleCount()
        {
            return (uint)m_oMapRoleID2TeamID.Count;
        }

        // 队伍清理
        public void Clear()
        {
            // Empties both maps without firing leave or destroy callbacks, and keeps the listeners
            // and the team type.
            m_oMapTeamInfo.Clear();
            m_oMapRoleID2TeamID.Clear();
        }
        public SortedDictionary<uint, CTeamInfo> GetMapTeamInfo()
        {
            // Returns the live dictionary rather than a copy, so the caller sees later changes.
            return m_oMapTeamInfo;
        }

        public uint GetAllOnLineCount()
        {
            uint count = 0;

            // Sums each team's online member count, visiting teams in ascending team ID order.
            foreach (KeyValuePair<uint, CTeamInfo> info in m_oMapTeamInfo)
            {
                count += info.Value.GetMemberOnLineCount();
            }

            return count;
        }



        // 内部接口

        // 离开队伍
        private bool _LeaveTeam(uint dwTeamID, ulong qwRoleID, ELeaveTeamReason nLeaveTeamReason)
        {
            CTeamInfo pTeamInfo = _GetTeamInfoByTeamID(dwTeamID);
            if(pTeamInfo == null)
            {
                return false;
            }

            if(!pTeamInfo.IsMember(qwRoleID))
            {
                return false;
            }

            // Member data is read before removal so OnLeaveTeam can still describe the departed
            // member.
            TeamMemberData roTeamMemberData = pTeamInfo.GetTeamMemberDataByRoleID(qwRoleID);

            pTeamInfo.RemoveMember(qwRoleID);
            m_oMapRoleID2TeamID.Remove(qwRoleID);

            // The leader ID is read after removal, so listeners see whatever leader the team has
            // once the member is gone.
            ulong qwLeaderID = pTeamInfo.GetLeaderID();
            for(int i = 0; i < m_oVecTeamCallBack.Count; ++i)
            {
                ITeamCallBack pCallback = m_oVecTeamCallBack[i];
                if(pCallback != null)
                {
                    pCallback.OnLeaveTeam(m_nTeamType, dwTeamID, qwLeaderID, roTeamMemberData, nLeaveTeamReason);
                }
            }

            return true;
        }

        private CTeamInfo _GetTeamInfoByTeamID(uint dwTeamID)
        {
            CTeamInfo pTeamInfo;
            if(!m_oMapTeamInfo.TryGetValue(dwTeamID, out pTeamInfo))
            {
                return null;
            }

            return pTeamInfo;
        }

        private CTeamInfo _GetTeamInfoByRoleID(ulong qwRoleID)
        {
            uint dwTeamID;
            if(!m_oMapRoleID2TeamID.TryGetValue(qwRoleID, out dwTeamID))
            {
                return null;
            }

            // Both lookups must succeed; an index entry whose team is missing also yields null.
            return _GetTeamInfoByTeamID(dwTeamID);
        }

        // 打印
        public void Print()
        {
            Console.Write("*********************Team Info************************\n");
            // Teams print in ascending team ID order because the map is a SortedDictionary.
            foreach (KeyValuePair<uint, CTeamInfo> kvp in m_oMapTeamInfo)
            {
                Console.Write("TeamID:{0} TeamLeaderID:{1} TeamName:{2}, QueueCfgID:{3}\n",
                    kvp.Key, kvp.Value.GetLeaderID(), kvp.Value.GetTeamName(), kvp.Value.GetTeamSetting().m_wQueueCfgID);

                for(uint i = 0; i < kvp.Value.GetMemberCount(); ++i)
                {
                    TeamMemberData roTeamMemberData = kvp.Value.GetTeamMemberDataByIndex(i);
                    Console.Write("-------------------- {0} -------------------\n", i + 1);
                    Console.Write("RoleID:{0}\n", roTeamMemberData.m_qwRoleID);
                    Console.Write("RoleName:{0}\n", roTeamMemberData.m_strRoleName);
                    Console.Write("IsOnline:{0}\n", roTeamMemberData.m_bIsOnline);
                    AccountTeamSetting roAccountTeamSetting = null;
                    // A member may have no account team setting, in which case the ready flag and
                    // hero list are not printed.
                    kvp.Value.GetTeamSetting().m_oMapAccountTeamSetting.TryGetValue(roTeamMemberData.m_qwRoleID, out roAccountTeamSetting);
                    if(roAccountTeamSetting != null)
                    {
                        Console.Write("IsReady:{0}\n", roAccountTeamSetting.m_bIsReady);
                        int j = 0;
                        Console.Write("HeroID:");
                        for(j = 0; j < roAccountTeamSetting.m_oVecHeroQueueData.Count; j++)
                        {
                            Console.Write(" {0}", roAccountTeamSetting.m_oVecHeroQueueData[j].m_dwHeroID);
                        }
                        Console.Write("\n");

                    }
                    Console.Write("--------------------------------------------\n\n");
                }
            }
        }
    }

}
