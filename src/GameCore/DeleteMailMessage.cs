/*
 * Reports the client return code of a mail deletion as a DeleteMail message.
 */
using core.message;

namespace GameCore
{
    public class DeleteMailMessage : CliRetCodeMessage
    {
        public DeleteMailMessage(ECliRetCode nCode) : base(MessageType.DeleteMail, nCode)
        {

        }
    }
}
