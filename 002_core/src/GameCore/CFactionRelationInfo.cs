/*
 * Holds, for one faction, the sorted sets of hostile and friendly faction IDs that CRelationMgr
 * fills from configuration and queries.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class CFactionRelationInfo
    {
        //敌对阵营的ID集合, ushort
        public OBBENOR.SortedSet<UInt16> m_oSetOppositeFactionID = new OBBENOR.SortedSet<ushort>();

        //友好阵营的ID集合, ushort
        public OBBENOR.SortedSet<UInt16> m_oSetAmicableFaction = new OBBENOR.SortedSet<ushort>();
    }
}
