/*
 * Message with no payload beyond its GetArenaMatchInfo type tag.
 */
using core.message;

namespace GameCore
{
    public class GetArenaMatchInfoMessage : Message
    {
        public GetArenaMatchInfoMessage()
            : base(MessageType.GetArenaMatchInfo)
        {
        }
    }
}
