/*
 * Message types posted through the core's message dispatcher for buff events. Each constructor
 * passes its own MessageType to the base Message and stores a payload that can only be set there.
 * BuffList posts BuffStartMessage, BuffStopMessage and BuffImmunizeMessage, and BuffDOTMessage is
 * the argument that BuffList.OnBuffAttack and OnBuffBeAttacked receive.
 */
using core.unit;
using GameCore;

namespace core.buff
{
    public class BuffStartMessage : message.Message
    {
        public BuffStartMessage(IBuffWrapper bw)
            : base(message.MessageType.BuffStart)
        {
            this.BuffWrapper = bw;
        }

        public IBuffWrapper BuffWrapper
        {
            get;
            private set;
        }
    }

    public class BuffStopMessage : message.Message
    {
        public BuffStopMessage(IBuffWrapper bw)
            : base(message.MessageType.BuffStop)
        {
            this.BuffWrapper = bw;
        }

        public IBuffWrapper BuffWrapper
        {
            get;
            private set;
        }
    }
    
    /// <summary>
    /// Details of one damage-over-time tick. BuffList.OnBuffAttack passes the same instance
    /// unchanged up the owner chain.
    /// </summary>
    public class BuffDOTMessage : message.Message
    {
        public BuffDOTMessage(IBuffWrapper bw, int damage, EDamageType type, int presentID, ESkillResult result)
            : base(message.MessageType.BuffDOT)
        {
            this.BuffWrapper = bw;
            this.Damage = damage;
            this.DamageType = type;
            this.PresentID = presentID;
            this.Result = result;
        }

        public IBuffWrapper BuffWrapper
        {
            get;
            private set;
        }

        public int Damage
        {
            get;
            private set;
        }

        public EDamageType DamageType
        {
            get;
            private set;
        }

        public int PresentID
        {
            get;
            private set;
        }

        public ESkillResult Result
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Carries the Buff definition rather than a wrapper, because BuffList posts it while rejecting
    /// a new buff for which no wrapper has been started.
    /// </summary>
    public class BuffImmunizeMessage : message.Message
    {
        public BuffImmunizeMessage(Buff bw, CUnit owner)
            : base(message.MessageType.BuffImmunize)
        {
            this.Buff = bw;
            this.Owner = owner;
        }

        public Buff Buff
        {
            get;
            private set;
        }

        public CUnit Owner
        {
            get;
            private set;
        }
    }

    public class BuffResetMessage : message.Message
    {
        public BuffResetMessage(IBuffWrapper bw)
            : base(message.MessageType.BuffReset)
        {
            this.BuffWrapper = bw;
        }

        public IBuffWrapper BuffWrapper
        {
            get;
            private set;
        }
    }
}
