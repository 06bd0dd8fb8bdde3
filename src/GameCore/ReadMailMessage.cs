/*
 * Signals a mail read event as a ReadMail message with no data.
 */
using core.message;

namespace GameCore
{
    public class ReadMailMessage : Message
    {
        public ReadMailMessage() : base(core.message.MessageType.ReadMail)
        {
        }
    }
}
