/*
 * Result message for a hero level-up, pairing the client return code with a template ID set once
 * at construction.
 */
using core.message;

namespace GameCore
{
    public class HeroLevelupMessage : CliRetCodeMessage
    {
        private uint m_dwTemplateID;

        public HeroLevelupMessage( uint dwTemplateID, ECliRetCode eCliRetCode )
            : base( MessageType.HeroLevelup, eCliRetCode )
        {
            m_dwTemplateID = dwTemplateID;
        }

        public uint TemplateID
        {
            get
            {
                return m_dwTemplateID;
            }
        }
    }
}
