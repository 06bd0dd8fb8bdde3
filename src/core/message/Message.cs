/*
 * Base class for dispatcher messages, which carry only their type.
 */
using System;


namespace core.message
{
    public abstract class Message
    {
        public Message(MessageType type)
        {
            Type = type;
        }

        public MessageType Type
        {
            get; private set;
        }
    }
}
