/*
 * Notification derived from Message, without a return code, that carries one suit attribute ID
 * under MessageType.SuitAttrChanged.
 */
using core.message;

namespace GameCore
{
    public class SuitAttrChangedMessage : Message
    {
        private uint m_dwSuitAttrID;

        public SuitAttrChangedMessage( uint dwSuitAttrID )
            : base( MessageType.SuitAttrChanged )
        {
            m_dwSuitAttrID = dwSuitAttrID;
        }

        public uint SuitAttrID
        {
            get
            {
                return m_dwSuitAttrID;
            }
        }
    }
}
