/*
 * Result message tagged MessageType.Enchant that reports a client return code together with a
 * template ID and an EKungfuPos, both set once in the constructor.
 */
using core.message;

namespace GameCore
{
    public class EnchantRelatedMessage : CliRetCodeMessage
    {
        private uint m_dwTemplateID;
        private EKungfuPos m_eKungfuPos;

        public EnchantRelatedMessage( uint dwTemplateID, EKungfuPos eKungfuPos, ECliRetCode eCliRetCode )
            : base( MessageType.Enchant, eCliRetCode )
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

        /// <summary>
        /// The property is spelled KunfuPos here, unlike KungfuPos on LearnKungfuMessage, so
        /// callers must use this exact name.
        /// </summary>
        public EKungfuPos KunfuPos
        {
            get
            {
                return m_eKungfuPos;
            }
        }
    }
}
