/*
 * Result message for buying skill points, carrying only the client return code under
 * MessageType.BuySkillPoint.
 */
using core.message;

namespace GameCore
{
    public class BuySkillPointMessage : CliRetCodeMessage
    {
        public BuySkillPointMessage( ECliRetCode eCliRetCode )
            : base( MessageType.BuySkillPoint, eCliRetCode )
        {
        }
    }
}
