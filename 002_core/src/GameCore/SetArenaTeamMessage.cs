/*
 * Message with no payload beyond its SetArenaTeam type tag.
 */
using core.message;

namespace GameCore
{
    public class SetArenaTeamMessage : Message
    {
        public SetArenaTeamMessage()
            : base(MessageType.SetArenaTeam)
        {
        }

    }
}
