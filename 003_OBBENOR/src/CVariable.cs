/*
 * Holds the runtime value of one declared variable. It pairs the CVariableDeclare that describes
 * the variable with a double that starts at zero and changes only through SetVariableValue.
 */
namespace OBBENOR
{
    public class CVariable
    {
        private CVariableDeclare m_pVariableDeclare;
        private double m_dVariableValue;

        //////////////////////////////////////////////////////////////////////////
        public CVariable(CVariableDeclare pVariableDeclare)
        {
            m_pVariableDeclare = pVariableDeclare;
            m_dVariableValue = 0;
        }

        //////////////////////////////////////////////////////////////////////////
        public CVariableDeclare GetVariableDeclare()
        {
            return m_pVariableDeclare;
        }

        //////////////////////////////////////////////////////////////////////////
        public void SetVariableValue(double dValue)
        {
            // Stores any value as given; nothing here checks the declaration's const flag or type.
            m_dVariableValue = dValue;
        }

        //////////////////////////////////////////////////////////////////////////
        public double GetVariableValue()
        {
            return m_dVariableValue;
        }
    }
}
