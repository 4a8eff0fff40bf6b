/*
 * Result message for hero calling that carries the client return code and a role ID. Unlike most
 * sibling messages, the return code is the first constructor argument.
 */
using core.message;

namespace GameCore
{
    public class HeroCallingMessage : CliRetCodeMessage
    {
        private uint m_dwRoleID;

        public HeroCallingMessage( ECliRetCode eCliRetCode, uint dwRoleID )
            : base( MessageType.HeroCalling, eCliRetCode )
        {
            m_dwRoleID = dwRoleID;
        }

        public uint RoleID
        {
            get
            {
                return m_dwRoleID;
            }
        }
    }
}
