/*
 * Result message carrying a client return code and a template ID, tagged MessageType.MeridianUp.
 */
using core.message;

namespace GameCore
{
    public class MeridianRelatedMessage : CliRetCodeMessage
    {
        private uint m_dwTemplateID;

        public MeridianRelatedMessage( uint dwTemplateID, ECliRetCode eCliRetCode )
            : base( MessageType.MeridianUp, eCliRetCode )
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
