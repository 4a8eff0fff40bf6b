/*
 * Message of type AddMail that carries the ID of the added mail, exposed through MailID.
 */
using core.message;

namespace GameCore
{    
    public class AddMailMessage : Message
    {
        private uint m_dwMailID;
        public AddMailMessage(uint dwMailID) : base(MessageType.AddMail)
        {
            m_dwMailID = dwMailID;
        }
        public uint MailID { get { return m_dwMailID; } }
    }
}
