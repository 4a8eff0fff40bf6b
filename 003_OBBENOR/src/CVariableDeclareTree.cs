/*
 * Models nested variable scopes. Each node maps names to the declarations of one scope and links
 * to its enclosing scope through a father set with SetFather. AddVariableDeclare creates a
 * declaration only when the name is new to this scope, appends it to the manager's global list and
 * numbers it by that list's length. GetVariableDeclare resolves a name by checking this scope and
 * then each father in turn, so the innermost match wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBBENOR
{
    public class CVariableDeclareTree
    {
        /// <summary>
        /// A null father marks the outermost scope, where name lookup stops.
        /// </summary>
        private CVariableDeclareTree m_pFather;

        /// <summary>
        /// Holds only this scope's declarations, keyed by name.
        /// </summary>
        private SortedDictionary<string, CVariableDeclare> m_oMapVariableDeclare = new SortedDictionary<string, CVariableDeclare>();
        private List<CVariableDeclare> m_oVecVariableDeclare = new List<CVariableDeclare>();

        //////////////////////////////////////////////////////////////////////////
        public CVariableDeclareTree()
        {
            m_pFather = null;
        }

        //////////////////////////////////////////////////////////////////////////
        public void SetFather(CVariableDeclareTree pFather)
        {
            m_pFather = pFather;
        }

        //////////////////////////////////////////////////////////////////////////
        public CVariableDeclareTree GetFather()
        {
            return m_pFather;
        }

        //////////////////////////////////////////////////////////////////////////
        public CVariableDeclare AddVariableDeclare(string rstrVariableName, 
            bool bIsConst, EVariableType eVariableType, CVariableDeclareMgr roVariableDeclareMgr)
        {
            // A name already declared in this scope yields null. Outer scopes are not checked, so
            // an inner scope may reuse, and shadow, an outer name.
            if (m_oMapVariableDeclare.ContainsKey(rstrVariableName))
                return null;

            // The position is the list count before the add, so it equals the new entry's index:
            // with 3 declarations already present, the new one gets 3 and the list grows to 4.
            CVariableDeclare pVariableDeclare = new CVariableDeclare(rstrVariableName, bIsConst, eVariableType, 
                (uint)roVariableDeclareMgr.GetAllVariableDeclare().Count);

            m_oMapVariableDeclare[pVariableDeclare.GetVariableName()] = pVariableDeclare;
            roVariableDeclareMgr.GetAllVariableDeclare().Add(pVariableDeclare);

            return pVariableDeclare;
        }

        //////////////////////////////////////////////////////////////////////////
        public CVariableDeclare GetVariableDeclare(string rstrVariableName)
        {
            CVariableDeclare pVariableDeclare = null;

            // Walks outward one scope at a time. If x is declared in both a child and its father,
            // a lookup from the child returns the child's declaration.
            for (CVariableDeclareTree pTree = this; pTree != null; pTree = pTree.GetFather())
            {
                pVariableDeclare = pTree.GetVariableDeclareInOnlyTheTree(rstrVariableName);

                if (pVariableDeclare != null)
                    return pVariableDeclare;
            }

            return null;
        }

        //////////////////////////////////////////////////////////////////////////
        public CVariableDeclare GetVariableDeclareInOnlyTheTree(string rstrVariableName)
        {
            CVariableDeclare pVariableDeclare = null;

            // TryGetValue leaves the out value null on a miss, and returning null here reports
            // that the name is absent from this scope alone.
            if (!m_oMapVariableDeclare.TryGetValue(rstrVariableName, out pVariableDeclare))
                return null;

            return pVariableDeclare;
        }
    }
}
