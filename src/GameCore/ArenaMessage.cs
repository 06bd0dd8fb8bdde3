/*
 * Defines the arena message types that go through the core message system. The two that carry a
 * client return code, for buying fight times and resetting the fight cooldown, pass it on to
 * CliRetCodeMessage. The other three carry only their MessageType tag and no payload.
 */
using core.message;

namespace GameCore
{
    public class BuyArenaFightTimesMessage : CliRetCodeMessage
    {
        public BuyArenaFightTimesMessage(ECliRetCode eCode) : base(MessageType.BuyArenaFightTimes, eCode)
        {
        }
    }

    public class ResetArenaFightCDMessage : CliRetCodeMessage
    {
        public ResetArenaFightCDMessage(ECliRetCode eCode) : base(MessageType.ResetArenaFightCD, eCode)
        {
        }
    }

    public class GetArenaMatchInfoMessage : Message
    {
        public GetArenaMatchInfoMessage() : base(MessageType.GetArenaMatchInfo)
        {
        }
    }

    public class UpdateArenaBattleInfoMessage : Message
    {
        public UpdateArenaBattleInfoMessage() : base(MessageType.UpdateArenaBattleInfo)
        {
        }
    }

    public class SetArenaTeamMessage : Message
    {
        public SetArenaTeamMessage() : base(MessageType.SetArenaTeam)
        {
        }
    }
}
