/*
 * Result message for a CollateralsUp request: the client return code plus a template ID, fixed at
 * construction and exposed read-only.
 */
using core.message;

namespace GameCore
{
    public class CollateralsUpMessage : CliRetCodeMessage
    {
        private uint m_dwTemplateID;

        public CollateralsUpMessage( uint dwTemplateID, ECliRetCode eCliRetCode )
            : base( MessageType.CollateralsUp, eCliRetCode )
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
