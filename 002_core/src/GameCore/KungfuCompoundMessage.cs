/*
 * Result message for a kungfu compound request, carrying the client return code and a kungfu ID
 * set once in the constructor.
 */
using core.message;

namespace GameCore
{
    public class KungfuCompoundMessage : CliRetCodeMessage
    {
        private uint m_dwKungfuID;

        public KungfuCompoundMessage( uint dwKungfuID, ECliRetCode eCliRetCode )
            : base( MessageType.KungfuCompound, eCliRetCode )
        {
            m_dwKungfuID = dwKungfuID;
        }

        public uint KungfuID
        {
            get
            {
                return m_dwKungfuID;
            }
        }
    }
}
