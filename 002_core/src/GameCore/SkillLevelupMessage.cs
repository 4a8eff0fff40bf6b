/*
 * Result message for a skill level-up, carrying the client return code with a template ID and a
 * ushort skill group ID, both set once in the constructor.
 */
using core.message;

namespace GameCore
{
    public class SkillLevelupMessage : CliRetCodeMessage
    {
        private uint m_dwTemplateID;
        private ushort m_wSkillGroupID;

        public SkillLevelupMessage( uint dwTemplateID, ushort wSkillGroupID, ECliRetCode eCliRetCode )
            : base( MessageType.SkillLevelup, eCliRetCode )
        {
            m_dwTemplateID = dwTemplateID;
            m_wSkillGroupID = wSkillGroupID;
        }

        public uint TemplateID
        {
            get
            {
                return m_dwTemplateID;
            }
        }

        public ushort SkillGroupID
        {
            get
            {
                return m_wSkillGroupID;
            }
        }
    }
}
