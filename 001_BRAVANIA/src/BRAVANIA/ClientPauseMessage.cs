using core.message;

namespace BRAVANIA
{
    public class ClientPauseMessage : core.message.Message
    {
        /// <summary>
        /// The message type comes from MsgType, cast to the base MessageType; the payload is one
        /// pause flag.
        /// </summary>
        public ClientPauseMessage(bool _pause)
            : base((core.message.MessageType)MsgType.ClientPauseMessage)
        {
            pause = _pause;
        }

        public bool pause { get; private set; }
    }
}
