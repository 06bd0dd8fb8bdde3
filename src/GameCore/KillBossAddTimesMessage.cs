/*
 * Signals a KillBossAddTimes event. It carries no data beyond its type.
 */
using core.message;

namespace GameCore
{
    public class KillBossAddTimesMessage : Message
    {
        public KillBossAddTimesMessage() 
            : base(MessageType.KillBossAddTimes)
        { 
        }
    }
}
