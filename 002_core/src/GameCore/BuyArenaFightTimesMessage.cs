/*
 * Result message tagged BuyArenaFightTimes, carrying the return code that the inherited IsSuccess
 * tests.
 */
using core.message;

namespace GameCore
{
    public class BuyArenaFightTimesMessage : CliRetCodeMessage
    {
        public BuyArenaFightTimesMessage(ECliRetCode eCode)
            : base(MessageType.BuyArenaFightTimes, eCode)
        {
        }
    }
}
