/*
 * Reports the client return code from taking a mail attachment, as a GetMailAttachment message.
 */
using core.message;

namespace GameCore
{
	public class GetMailAttachmentMessage : CliRetCodeMessage
	{
        public GetMailAttachmentMessage(ECliRetCode nCode) : base(MessageType.GetMailAttachment, nCode)
        {
        }
    }
}
