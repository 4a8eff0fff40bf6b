/*
 * SuccessCampaign-type message with no payload of its own.
 */
namespace GameCore
{
    using core.message;

    public class SuccessCampaignMessage : Message
    {
        public SuccessCampaignMessage() : base(MessageType.SuccessCampaign)
        {
        }
    }
}
