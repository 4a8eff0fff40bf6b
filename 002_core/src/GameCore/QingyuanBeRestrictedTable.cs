/*
 * Inverts the qingyuan restriction table so that, for any role ID, it can list the role IDs whose
 * configs restrict it. Init goes over every config: if role 1 restricts [5, 6] and role 2
 * restricts [5], the map becomes 5 → [1, 2] and 6 → [1], with no ID repeated within a list.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class QingyuanBeRestrictedTable
    {
        CCore core;
        /// <summary>
        /// Keyed by restricted role ID; each list holds restricting role IDs in the order their
        /// configs are visited.
        /// </summary>
        Dictionary<uint, List<uint>> m_oBeRestrictedMap = new Dictionary<uint, List<uint>>();

        public QingyuanBeRestrictedTable(CCore core)
        {
            this.core = core;
        }

        public bool Init()
        {
            SortedDictionary<uint, QingYuanRestrictionCfg> QingYuanRestrictionCfgDict = core.TableMgr.QingYuanRestrictionTable.GetAllQingYuanRestrictionCfg();
            foreach (KeyValuePair<uint, QingYuanRestrictionCfg> KeyValue in QingYuanRestrictionCfgDict)
            {
                List<uint> oRestrictedIDList = KeyValue.Value.m_oRestrictedRoleID;
                foreach (uint dwId in oRestrictedIDList)
                {
                    if (m_oBeRestrictedMap.ContainsKey(dwId))
                    {
                        if (!m_oBeRestrictedMap[dwId].Contains(KeyValue.Value.m_dwRoleID))
                        {
                            m_oBeRestrictedMap[dwId].Add(KeyValue.Value.m_dwRoleID);
                        }

                    }
                    else
                    {
                        List<uint> newList = new List<uint>();
                        newList.Add(KeyValue.Value.m_dwRoleID);
                        m_oBeRestrictedMap.Add(dwId, newList);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes the table; returns
        /// null when no config restricts the role.
        /// </summary>
        public List<uint> GetBeRestrictedList(uint dwRoleID)
        {
            if (m_oBeRestrictedMap.ContainsKey(dwRoleID))
            {
                return m_oBeRestrictedMap[dwRoleID];
            }
            else
            {
                return null;
            }
            
        }

        
    }
}
