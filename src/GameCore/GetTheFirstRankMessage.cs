/*
 * Message of type GetTheFirstRank with no payload.
 */
using OBBENOR;
using core.message;

namespace GameCore
{
    public class GetTheFirstRankMessage : Message
    {
        public GetTheFirstRankMessage()
            : base(MessageType.GetTheFirstRank)
        {
        }
    }
}
