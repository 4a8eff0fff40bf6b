/*
 * Result message for learning a kungfu, carrying the client return code with a template ID and an
 * EKungfuPos, both fixed at construction.
 */
using core.message;

namespace GameCore
{
    public class LearnKungfuMessage : CliRetCodeMessage
    {
        private uint m_dwTemplateID;
        private EKungfuPos m_eKungfuPos;

        public LearnKungfuMessage( uint dwTemplateID, EKungfuPos eKungfuPos, ECliRetCode eCliRetCode )
            : base( MessageType.LearnKungfu, eCliRetCode )
        {
            m_dwTemplateID = dwTemplateID;
            m_eKungfuPos = eKungfuPos;
        }

        public uint TemplateID
        {
            get
            {
                return m_dwTemplateID;
            }
        }

        public EKungfuPos KungfuPos
        {
            get
            {
                return m_eKungfuPos;
            }
        }
    }
}
