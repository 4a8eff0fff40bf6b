using core.message;

namespace BRAVANIA
{
    public class ClientPauseMessage : core.message.Message
    {
        /// <summary>
        /// The message type is MessageType.ClientPause; the payload is one pause flag.
        /// </summary>
        public ClientPauseMessage(bool _pause)
            : base(core.message.MessageType.ClientPause)
        {
            pause = _pause;
        }

        public bool pause { get; private set; }
    }
}
