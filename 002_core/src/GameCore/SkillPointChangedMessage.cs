/*
 * Notification with no payload and no return code, derived from Message and tagged
 * SkillPointChanged.
 */
using core.message;

namespace GameCore
{
    public class SkillPointChangedMessage : Message
    {
        public SkillPointChangedMessage()
            : base( MessageType.SkillPointChanged )
        {
        }
    }
}
