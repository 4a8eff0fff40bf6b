/*
 * Chat-type message that carries a chat ID string, fixed at construction and read through ChatID.
 */
namespace GameCore
{
    using core.message;

    public class ChatMessage : Message
    {
        private string m_strChatID;

        public ChatMessage(string strChatID) : base(MessageType.Chat)
        {
            this.m_strChatID = strChatID;
        }

        public string ChatID
        {
            get
            {
                return this.m_strChatID;
            }
        }
    }
}
