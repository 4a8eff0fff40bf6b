/*
 * Result message for an equipment level-up. Besides the client return code it records the template
 * ID, equipment part, level-up count, Baoji count and SaveGold amount. All are fixed by the
 * constructor and read through getters only.
 */
using core.message;

namespace GameCore
{
    public class EquipLevelupMessage : CliRetCodeMessage
    {
        private uint m_dwTemplateID;
        private EEquipPart m_eEquipPart;
        private ushort m_wLevelUpCount;
        private ushort m_wBaojiCount;
        private int m_nSaveGold;

        /// <summary>
        /// The return code comes last in the parameter list. wBaoJiCount is stored as m_wBaojiCount
        /// and read back through BaoJiCount, so the casing differs between parameter, field and
        /// property.
        /// </summary>
        public EquipLevelupMessage( uint dwTemplateID, EEquipPart eEquipPart, ushort wLevelUpCount, ushort wBaoJiCount, int nSaveGold, ECliRetCode eCliRetCode )
            : base( MessageType.EquipLevelup, eCliRetCode )
        {
            m_dwTemplateID = dwTemplateID;
            m_eEquipPart = eEquipPart;
            m_wLevelUpCount = wLevelUpCount;
            m_wBaojiCount = wBaoJiCount;
            m_nSaveGold = nSaveGold;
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

        public ushort LevelUpCount
        {
            get
            {
                return m_wLevelUpCount;
            }
        }

        public ushort BaoJiCount
        {
            get
            {
                return m_wBaojiCount;
            }
        }

        public int SaveGold
        {
            get
            {
                return m_nSaveGold;
            }
        }
    }
}
