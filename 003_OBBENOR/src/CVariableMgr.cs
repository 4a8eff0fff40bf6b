/*
 * Stores runtime variables in a list indexed by each declaration's declare position, with nulls
 * filling any gaps. AddVariable builds a variable from a declaration and sets its starting value.
 * Lookup works either by trimmed name, scanning the list, or by declaration, reading its slot
 * directly. The shared string table turns string declarations into numeric indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBBENOR
{
    public class CVariableMgr
    {
        List<CVariable> m_oVecVariable;
        CStringTable m_oStringTable;
        public CVariableMgr(CStringTable roStringTable)
        {
            m_oVecVariable = new List<CVariable>();
            m_oStringTable = roStringTable;
        }

        public CVariable GetVariable(String rstrVariableName)
        {
            // Only the query is trimmed; stored names are compared as they are, and the first
            // match in slot order wins.
            String strVariableName = rstrVariableName.Trim();
            for (int count = 0; count < m_oVecVariable.Count; count++)
            {
                if (m_oVecVariable[count] == null)
                    continue;
                CVariableDeclare pVariableDeclare = m_oVecVariable[count].GetVariableDeclare();
                if (pVariableDeclare == null)
                    continue;
                if (pVariableDeclare.GetVariableName() == strVariableName)
                    return m_oVecVariable[count];
            }
            return null;
        }

        public bool AddVariable(CVariableDeclare pVariableDeclare)
        {
            if (pVariableDeclare == null)
                return false;
            // A slot that already holds a variable rejects the add, so each position is filled
            // once; positions past the end are always free.
            if (pVariableDeclare.GetDeclarePosition() < m_oVecVariable.Count)
            {
                if (m_oVecVariable[(int)pVariableDeclare.GetDeclarePosition()] != null)
                    return false;
            }
            CVariable pVariable = new CVariable(pVariableDeclare);
            // Starting value: a number constant parses its own name, so a constant named "10"
            // starts at 10; a string declaration stores the string table's index for its name;
            // every other case starts at 0.
            double dValue = 0;
            if (pVariableDeclare.GetVariableType() == EVariableType.EVT_NUMBER)
            {
                if (pVariableDeclare.GetIsConst())
                {
                    // 常量
                    dValue = Convert.ToDouble(pVariableDeclare.GetVariableName());
                }
            }
            else if (pVariableDeclare.GetVariableType() == EVariableType.EVT_STRING)
            {
                dValue = m_oStringTable.GetIndex(pVariableDeclare.GetVariableName());
            }
            pVariable.SetVariableValue(dValue);
            // Pads with nulls up to the position, so position 3 in an empty list adds four nulls
            // before slot 3 is overwritten.
            while (m_oVecVariable.Count < (pVariableDeclare.GetDeclarePosition() + 1))
                m_oVecVariable.Add(null);
            m_oVecVariable[(int)pVariableDeclare.GetDeclarePosition()] = pVariable;
            return true;
        }

        public CVariable GetVariable(CVariableDeclare pVariableDeclare)
        {
            if (pVariableDeclare.GetDeclarePosition() >= m_oVecVariable.Count)
                return null;
            CVariable pVariable = m_oVecVariable[(int)pVariableDeclare.GetDeclarePosition()];
            if (pVariable == null)
                return null;
            // The slot must hold the variable built from this exact declaration object, so a
            // different declaration sharing the position gets null.
            if (pVariable.GetVariableDeclare() != pVariableDeclare)
                return null;
            return pVariable;
        }


        public CStringTable GetStringTable()
        {
            return m_oStringTable;
        }
    }
}
