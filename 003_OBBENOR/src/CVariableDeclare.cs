/*
 * Describes a variable at declaration time: its name, its type, its const flag and the position
 * assigned when it was declared. Every field is set once in the constructor and only read
 * afterwards.
 */
namespace OBBENOR
{
    public class CVariableDeclare
    {
        private string m_strVariableName;
        private EVariableType m_eVariableType;
        private bool m_bIsConst;
        /// <summary>
        /// CVariableDeclareTree sets this to the variable's index in the manager's list of all
        /// declarations.
        /// </summary>
        private uint m_dwDeclarePosition;

        //////////////////////////////////////////////////////////////////////////
        public CVariableDeclare(string rstrVariableName, bool bIsConst, EVariableType eVariableType, uint dwDeclarePosition)
        {
            m_strVariableName = rstrVariableName;
            m_bIsConst = bIsConst;
            m_dwDeclarePosition = dwDeclarePosition;
            m_eVariableType = eVariableType;

            // A string-typed declaration always becomes const whatever bIsConst says, so
            // GetIsConst returns true for every EVT_STRING variable.
            if (eVariableType == EVariableType.EVT_STRING)
                m_bIsConst = true;
        }

        //////////////////////////////////////////////////////////////////////////
        public string GetVariableName()
        {
            return m_strVariableName;
        }

        //////////////////////////////////////////////////////////////////////////
        public bool GetIsConst()
        {
            return m_bIsConst;
        }

        //////////////////////////////////////////////////////////////////////////
        public EVariableType GetVariableType()
        {
            return m_eVariableType;
        }

        //////////////////////////////////////////////////////////////////////////
        public uint GetDeclarePosition()
        {
            return m_dwDeclarePosition;
        }
    }
}
