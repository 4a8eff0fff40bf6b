/*
 * Message of type DeleteMail that carries only the client return code.
 */
using core.message;

namespace GameCore
{
    //删除邮件
    public class DeleteMailMessage : CliRetCodeMessage
    {
        public DeleteMailMessage(ECliRetCode nCode) : base(MessageType.DeleteMail, nCode)
        {
        }
    }
}
