/*
 * Client-side team handling. CRelationProcessor owns one CTeamInfoMgr per ETeamType, each created
 * in its constructor with its type set. Its action methods fill a protocol template fetched by id
 * from the core and send it to the server, changing no local state. Init must run before any send,
 * because it is where the core reference is stored. CTeamInfo holds one team's ID, leader, name,
 * setting and member list. It caps the roster at MAX_TEAM_MEMBER_COUNT, keeps role IDs unique on
 * add, and uses list order as each member's position.
 */
using System;
using System.Collections.Generic;
using GameCore;



namespace GameCore
{
    public class CRelationProcessor
    {
      
        /// <summary>
        /// Stores the core and gives the same callback to every team manager. A null callback skips
        /// registration. The method returns true in all cases.
        /// </summary>
        public bool Init( CCore pCore , ITeamCallBack pTeamCallback )
        {
            m_pCore = pCore;
            if (pTeamCallback != null)
            {
                uint i = 0;
                for (i = 0; i < (uint)ETeamType.ETT_COUNT; ++i)
                {               
                    m_aTeamInfoMgr[i].RegisterTeamCallBack(pTeamCallback);
           
                }
            }

            return true;
        }


        public void UnInit()
        {

        }

        public CTeamInfoMgr GetTeamInfoMgr(ETeamType nTeamType)
        {
            // Rejects any type outside 0 to ETT_COUNT - 1 with null, so callers must check the
            // result.
            if (nTeamType < 0 || nTeamType >= ETeamType.ETT_COUNT)
            {
                return null;
            }

            return m_aTeamInfoMgr[(int)nTeamType];
        }

        
        /// <summary>
        /// Clears each manager's data; the managers themselves stay, so later indexing still finds
        /// them.
        /// </summary>
        public void Clear()
        {
            int i = 0;
            for( i = 0 ; i <(int)ETeamType.ETT_COUNT ; ++i )
            {
                m_aTeamInfoMgr[i].Clear();
            }
        }

      
        public void AnswerTeamInvite(ulong qwInviterRoleID , EInviteRes nResult )
        {
            // Each send method fetches the template for its protocol id, casts it to the matching
            // class, sets the fields, then sends. A mismatch between id and class throws at the
            // cast.
            PtcC2MNtf_AnswerInvite oPtc = (PtcC2MNtf_AnswerInvite)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_NTF_ANSWERINVITE );
            oPtc.m_qwInviterRoleID = qwInviterRoleID;
            oPtc.m_eResult = nResult;
            m_pCore.SendProtocol(oPtc, false);
        }

  
        public void ChangeTeamLeader(ulong qwRoleID) 
        {
    
            PtcC2MReq_ChangeTeamLeader oPtc = (PtcC2MReq_ChangeTeamLeader)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_REQ_CHANGETEAMLEADER );
            oPtc.m_qwRoleID = qwRoleID;
            m_pCore.SendProtocol(oPtc, false);
        }

  
        public void GetApplyTeamList() 
        {

            PtcC2MReq_GetApplyList oPtc = (PtcC2MReq_GetApplyList)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_REQ_GETAPPLYLIST );
            m_pCore.SendProtocol(oPtc, false);     
        }

  
        public void LeaveTeam() 
        {
          
            PtcC2MReq_LeaveTeam oPtc = (PtcC2MReq_LeaveTeam)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_REQ_LEAVETEAM );
            m_pCore.SendProtocol(oPtc, false);     
        }

 
        public void KickoutTeam(ulong qwRoleID) 
        {
           
            PtcC2MReq_KickoutTeam oPtc = (PtcC2MReq_KickoutTeam)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_REQ_KICKOUTTEAM );
            oPtc.m_qwRoleID = qwRoleID;
            m_pCore.SendProtocol(oPtc, false);     
        }

        
        /// <summary>
        /// The parameterless overload sends the same leave-team protocol as LeaveTeam.
        /// </summary>
        public void KickoutTeam() 
        {
         
            PtcC2MReq_LeaveTeam oPtc = (PtcC2MReq_LeaveTeam)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_REQ_LEAVETEAM );
            m_pCore.SendProtocol(oPtc, false);     
        }


 
        public void JoinTeamByTeamID( uint dwTeamID )
        {
          
            PtcC2MReq_SendJoinTeamRequest oPtc = (PtcC2MReq_SendJoinTeamRequest)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_REQ_SENDJOINTEAMREQUEST );
            
            oPtc.m_dwTeamID = dwTeamID;

            m_pCore.SendProtocol(oPtc, false);     
        }

 
        public void JoinTeamByRoleID(ulong qwRoleID) 
        {
 
            PtcC2MReq_SendJoinTeamRequestByRoleID oPtc = (PtcC2MReq_SendJoinTeamRequestByRoleID)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_REQ_SENDJOINTEAMREQUESTBYROLEID );
            
            oPtc.m_qwRoleID = qwRoleID;

            m_pCore.SendProtocol(oPtc, false);         
        }

        public void TeamInvite(ulong qwRoleID) 
        {

            PtcC2MReq_SendTeamInvite oPtc =(PtcC2MReq_SendTeamInvite)m_pCore.GetSendProtocolTemplate( PROTOCOLID.PTC_C2M_REQ_SENDTEAMINVITE );
            oPtc.m_qwRoleID=qwRoleID;
            m_pCore.SendProtocol(oPtc, false);         
        }

       
        public void AcceptApply(ulong qwRoleID) 
        {

            PtcC2MReq_AcceptApply oPtc = (PtcC2MReq_AcceptApply)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_REQ_ACCEPTAPPLY);
            oPtc.m_qwRoleID = qwRoleID;
            m_pCore.SendProtocol(oPtc, false);     
        }

       
        public void RejectApply(ulong qwRoleID ) 
        {

            PtcC2MReq_RejectApply oPtc = (PtcC2MReq_RejectApply)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_REQ_REJECTAPPLY );
            oPtc.m_qwRoleID = qwRoleID;
            m_pCore.SendProtocol(oPtc, false);         
        }

       
        public void RejectAllApply() 
        {
            PtcC2MReq_RejectAllApply oPtc = (PtcC2MReq_RejectAllApply)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_REQ_REJECTALLAPPLY );
            m_pCore.SendProtocol(oPtc, false);     
        }

      
        public void ChangeTeamName( string strTeamName ) 
        {
   
            PtcC2MReq_TeamChangeName oPtc = (PtcC2MReq_TeamChangeName)m_pCore.GetSendProtocolTemplate(PROTOCOLID.PTC_C2M_REQ_TEAMCHANGENAME);
            oPtc.m_strNewTeamName = strTeamName;
            m_pCore.SendProtocol(oPtc, false);     
        }

        /// <summary>
        /// Prints five team types under fixed headers. It indexes them directly, so every listed
        /// type must be below ETT_COUNT.
        /// </summary>
        public void Print()
        {
            Console.Write("******************Normal Team Info*******************\n");
            m_aTeamInfoMgr[ (int)(ETeamType.ETT_NORMAL_TEAM)].Print();


            Console.Write("\n\n******************System Team Info*******************\n");
            m_aTeamInfoMgr[ (int)(ETeamType.ETT_SYSTEM_TEAM)].Print();

            Console.Write("\n\n******************Map Copy Team Info*******************\n");
            m_aTeamInfoMgr[(int)(ETeamType.ETT_MAP_COPY_TEAM)].Print();

            Console.Write("\n\n******************PK2V2 Team Info*******************\n");
            m_aTeamInfoMgr[(int)(ETeamType.ETT_PK2V2_TEAM)].Print();

            Console.Write("\n\n******************COLLECTION Team Info*******************\n");
            m_aTeamInfoMgr[(int)(ETeamType.ETT_COLLECTION_TEAM)].Print();
        }

        public CRelationProcessor()
        {
            // Every slot from 0 to ETT_COUNT - 1 gets a manager, so indexing by a valid team type
            // never returns null.
            m_aTeamInfoMgr = new CTeamInfoMgr[(int)(ETeamType.ETT_COUNT)];
            uint i = 0;
            for (i = 0; i < (uint)(ETeamType.ETT_COUNT); ++i)
            {
                m_aTeamInfoMgr[i] = new CTeamInfoMgr();
                m_aTeamInfoMgr[i].SetTeamType( (ETeamType)i);
            }                      
        }

        private CCore m_pCore;
        private CTeamInfoMgr[] m_aTeamInfoMgr;

    }

    /// <summary>
    /// One team's data. Member order in the list is the team position used by AddMember,
    /// GetMemberIndex and GetTeamMemberDataByIndex.
    /// </summary>
    public class CTeamInfo
    {
        public CTeamInfo()
        {
            m_dwTeamID = 0;
            m_qwLeaderID = 0;
        }

        public uint GetMemberCount()
        {
            return (uint)m_oVecTeamMemberData.Count;
        }

   
        public bool IsFull()
        {
            // Reads the static cap at call time, so changing MAX_TEAM_MEMBER_COUNT affects every
            // team at once.
            return m_oVecTeamMemberData.Count >= MAX_TEAM_MEMBER_COUNT;
        }

        
        /// <summary>
        /// Fails when the team is full or the role ID is already present. A position at or past the
        /// count appends; a smaller one inserts and shifts later members back. With 3 members,
        /// position 1 moves the old members 1 and 2 to 2 and 3, while position 7 appends at index
        /// 3.
        /// </summary>
        public bool AddMember(TeamMemberData roTeamMemberData, uint dwTeamPos )
        {
            if (IsFull() == true)
            {
                return false;
            }

            if(this.IsMember( roTeamMemberData.m_qwRoleID ))
            {
                return false;
            }

            if (dwTeamPos >= m_oVecTeamMemberData.Count)  // 追加到尾部,小于就是插入到中间
            {
                m_oVecTeamMemberData.Add(roTeamMemberData);
            }
            else
            {
                m_oVecTeamMemberData.Insert(( int )dwTeamPos, roTeamMemberData);

            }

            return true;
        }

        public ETeamType   GetTeamType()
        {
            return m_nTeamType;
        }

      
        public void SetTeamType( ETeamType val )
        {
            m_nTeamType = val;
        }


        public void GetRoleIDList(List<ulong> roVecRoleIDList)
        {
            // Clears the caller's list first, so it ends up holding exactly the current IDs in
            // team order.
            roVecRoleIDList.Clear();

            for (int i = 0; i < m_oVecTeamMemberData.Count; ++i)
            {
                roVecRoleIDList.Add(m_oVecTeamMemberData[i].m_qwRoleID);
            }

        }


        /// <summary>
        /// Replaces the whole entry at the member's current position, keeping the order. When the
        /// loop finds no match, i equals Count and the method returns false.
        /// </summary>
        public bool UpdateTeamMemberData(TeamMemberData roTeamMemberData)
        {
            int i = 0;
            for (i = 0; i < m_oVecTeamMemberData.Count; ++i)
            {
                if (m_oVecTeamMemberData[i].m_qwRoleID == roTeamMemberData.m_qwRoleID)
                {
                    break;
                }
            }

            if (i == m_oVecTeamMemberData.Count)
            {
                return false;
            }


            m_oVecTeamMemberData[i] = roTeamMemberData;
            
            return true;
        }

        /// <summary>
        /// Copies only the online flag from the partial data; every other field of the member stays
        /// as it was.
        /// </summary>
        public bool UpdateTeamMemberParticalData(TeamMemberParticalData roTeamMemberParticalData)
        {
            TeamMemberData oTeamMemberData=_GetTeamMemberDataByRoleID(roTeamMemberParticalData.m_qwRoleID);
            if(oTeamMemberData == null)
            {
                return false;
            }
            
            oTeamMemberData.m_bIsOnline = roTeamMemberParticalData.m_bIsOnline;
    
            return true;
        }

        /// <summary>
        /// Removes the first member with that role ID and shifts later positions up by one.
        /// </summary>
        public bool RemoveMember(ulong qwRoleID)
        {
            int i = 0;
            for (i = 0; i < m_oVecTeamMemberData.Count; ++i )
            {
                if (m_oVecTeamMemberData[i].m_qwRoleID == qwRoleID)
                {

                    m_oVecTeamMemberData.RemoveAt(i);

                    return true;

                }

            }

            return false;
        }

        public uint GetMemberIndex(ulong qwRoleID)
        {

            int i = 0;
            for (i = 0; i < m_oVecTeamMemberData.Count; ++i)
            {
                if (m_oVecTeamMemberData[i].m_qwRoleID == qwRoleID)
                {

                    return ( uint )i;
                }

            }

            // 0xFFFFFFFF marks a role ID that is not in the team.
            return 0xFFFFFFFF; 
        }

        public bool IsMember(ulong qwRoleID)
        {

            int i = 0;
            for (i = 0; i < m_oVecTeamMemberData.Count; ++i)
            {
                if (m_oVecTeamMemberData[i].m_qwRoleID == qwRoleID)
                {

                    return true;
                }

            }

            return false;
        }

        public bool SetIsOnline(ulong qwRoleID , bool bIsOnline )
        {
            TeamMemberData  oTeamMemberData = _GetTeamMemberDataByRoleID(qwRoleID);
            if (oTeamMemberData == null)
            {
                return false;
            }

            oTeamMemberData.m_bIsOnline = bIsOnline;
                

            return true;
        }

        /// <summary>
        /// A team with no members counts as all offline.
        /// </summary>
        public bool IsAllOffine()
        {
            int i = 0;
            for (i = 0; i < m_oVecTeamMemberData.Count; ++i)
            {
                if (m_oVecTeamMemberData[i].m_bIsOnline == true)
                {
                    return false;
                }

            }

            return true;
        }

        public uint GetMemberOnLineCount()
        {
            uint dwOnlineNum = 0;
            int i = 0;
            for (i = 0; i < m_oVecTeamMemberData.Count; ++i)
            {
                if (m_oVecTeamMemberData[i].m_bIsOnline == true)
                {
                    dwOnlineNum++;
                }

            }

            return dwOnlineNum;
        }

        public TeamMemberData GetTeamMemberDataByIndex(uint dwIndex)
        {
            // Compares as ulong, so any index at or past the count returns null rather than
            // throwing.
            if ( (ulong) dwIndex >= ( ulong )m_oVecTeamMemberData.Count)
            {
                return null;
            }

            return m_oVecTeamMemberData[(int)dwIndex];

            
        }

        /// <summary>
        /// Same search as the private helper: returns the first member with that role ID, or null.
        /// </summary>
        public TeamMemberData GetTeamMemberDataByRoleID(ulong qwRoleID)
        {
            int i = 0;
            for (i = 0; i < m_oVecTeamMemberData.Count; ++i)
            {
                if (m_oVecTeamMemberData[i].m_qwRoleID == qwRoleID)
                {

                    return m_oVecTeamMemberData[i];
                }

            }

            return null; 
        }

        public string GetLeaderName()
        {
            // Gives an empty string when the leader ID matches no member, for example while it is
            // still the 0 set by the constructor.
            TeamMemberData oMemb = GetTeamMemberDataByRoleID(m_qwLeaderID);

            if( oMemb == null )
            {
                return "";
            }

            return oMemb.m_strRoleName;

        }

        public uint GetTeamID()
        {
            return m_dwTeamID;
        }


        public void SetTeamID(uint dwTeamID)
        {
            m_dwTeamID = dwTeamID;
        }


        public TeamSetting GetTeamSetting()
        {
            return m_oSetting;
        }


        public void SetTeamSetting(TeamSetting roTeamSetting)
        {
            m_oSetting = roTeamSetting;
        }


        public ulong GetLeaderID()
        {
            return m_qwLeaderID;
        }
        public void SetLeaderID(ulong qwRoleID)
        {
            m_qwLeaderID = qwRoleID;
        }

        public string GetTeamName()
        {
            return m_strTeamName;
        }

      
        public void SetTeamName(string strTeamName  )
        {
            m_strTeamName = strTeamName;
        }

        public List<TeamMemberData> GetAllTeamMemberData()
        {
            // Returns the internal list itself. Adding to it directly skips the full and duplicate
            // checks in AddMember.
            return m_oVecTeamMemberData;
        }

        private TeamMemberData _GetTeamMemberDataByRoleID(ulong qwRoleID )
        {
            int i = 0;
            for (i = 0; i < m_oVecTeamMemberData.Count; ++i)
            {
                if (m_oVecTeamMemberData[i].m_qwRoleID == qwRoleID)
                {

                    return m_oVecTeamMemberData[i];
                }

            }

            return null; 

        }


        /// <summary>
        /// Public, static and writable, shared by every CTeamInfo instance.
        /// </summary>
        public static int MAX_TEAM_MEMBER_COUNT = 5;  

        private uint            m_dwTeamID;         
        private List<TeamMemberData> m_oVecTeamMemberData=new List<TeamMemberData>();
        private TeamSetting     m_oSetting;
        private ulong           m_qwLeaderID;       // 队长的RoleID
        private string          m_strTeamName;      // 队伍的名字
        private ETeamType         m_nTeamType;        // 队伍类型
    }


 
}
