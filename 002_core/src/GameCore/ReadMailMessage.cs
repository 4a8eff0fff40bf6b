/*
 * Message of type ReadMail that holds no data beyond its type.
 */
using core.message;

namespace GameCore
{
    //读取已经打开的邮件
    public class ReadMailMessage : Message
    {
        public ReadMailMessage() : base(MessageType.ReadMail)
        {
        }
    }
}
