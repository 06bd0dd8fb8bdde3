/*
 * Reports the result code of a buy-times request under the BuyZhengBaTimes message type.
 */
using core.message;

namespace GameCore
{
    public class BuyZhengBaTimesMessage:CliRetCodeMessage
    {
        public BuyZhengBaTimesMessage(ECliRetCode eCode)
            : base(MessageType.BuyZhengBaTimes, eCode)
        { 
        }
    }
}
