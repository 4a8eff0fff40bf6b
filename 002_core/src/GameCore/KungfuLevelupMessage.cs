/*
 * Result message for a kungfu level-up with the client return code and a template ID. The getter
 * is named Template, not TemplateID as in sibling messages.
 */
using core.message;

namespace GameCore
{
    public class KungfuLevelupMessage : CliRetCodeMessage
    {
        private uint m_dwTemplateID;

        public KungfuLevelupMessage( uint dwTemplateID, ECliRetCode eCliRetCode )
            : base( MessageType.KungfuLevelup, eCliRetCode )
        {
            m_dwTemplateID = dwTemplateID;
        }

        public uint Template
        {
            get
            {
                return m_dwTemplateID;
            }
        }
    }
}
