/*
 * Message with no payload beyond its UpdateArenaBattleInfo type tag.
 */
using core.message;

namespace GameCore
{
    public class UpdateArenaBattleInfoMessage : Message
    {
        public UpdateArenaBattleInfoMessage()
            : base(MessageType.UpdateArenaBattleInfo)
        {
        }
    }
}
