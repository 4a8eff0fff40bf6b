/*
 * Message of type GetMailAttachment that carries only the client return code.
 */
using core.message;

namespace GameCore
{    
    //领取邮件附件资源
    public class GetMailAttachmentMessage : CliRetCodeMessage
    {
        public GetMailAttachmentMessage(ECliRetCode nCode) : base(MessageType.GetMailAttachment, nCode)
        {
        }
    }
}
