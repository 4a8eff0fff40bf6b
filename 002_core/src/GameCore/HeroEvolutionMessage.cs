/*
 * Result message for hero evolution, pairing the client return code with a template ID set once at
 * construction.
 */
using core.message;

namespace GameCore
{
    public class HeroEvolutionMessage : CliRetCodeMessage
    {
        private uint m_dwTemplateID;

        public HeroEvolutionMessage( uint dwTemplateID, ECliRetCode eCliRetCode )
            : base( MessageType.HeroEvolution, eCliRetCode )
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
