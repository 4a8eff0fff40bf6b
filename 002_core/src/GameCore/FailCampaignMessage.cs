/*
 * A message of type FailCampaign that carries no data beyond its type.
 */
using core.message;

namespace GameCore
{
    public class FailCampaignMessage : Message
    {
        public FailCampaignMessage()
            : base(MessageType.FailCampaign)
        {

        }

    }
}
