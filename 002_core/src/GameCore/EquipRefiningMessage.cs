/*
 * Result message for equipment refining. Next to the client return code it carries the template
 * ID, the equipment part and an EvolutionSuccess flag, all set once in the constructor.
 */
using core.message;

namespace GameCore
{
    public class EquipRefiningMessage : CliRetCodeMessage
    {
        private bool m_bEvolutionSuccess;
        private uint m_dwTemplateID;
        private EEquipPart m_eEquipPart;

        /// <summary>
        /// Here the return code precedes the bool, so the flag is the last argument; the flag is
        /// stored independently of the return code.
        /// </summary>
        public EquipRefiningMessage( uint dwTemplateID, EEquipPart eEquipPart, ECliRetCode eCliRetCode, bool bEvolutionSuccess )
            : base( MessageType.EquipRefining, eCliRetCode )
        {
            m_dwTemplateID = dwTemplateID;
            m_eEquipPart = eEquipPart;
            m_bEvolutionSuccess = bEvolutionSuccess;
        }

        public uint TemplateID
        {
            get
            {
                return m_dwTemplateID;
            }
        }

        public EEquipPart EquipPart
        {
            get
            {
                return m_eEquipPart;
            }
        }

        public bool EvolutionSuccess
        {
            get
            {
                return m_bEvolutionSuccess;
            }
        }
    }
}
