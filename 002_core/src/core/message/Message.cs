/*
 * Abstract message base holding a type tag fixed at construction.
 */
using System;

namespace core.message
{
    public abstract class Message
    {
        public MessageType Type { get; private set; }

        public Message(MessageType type)
        {
            Type = type;
        }
    }
}
