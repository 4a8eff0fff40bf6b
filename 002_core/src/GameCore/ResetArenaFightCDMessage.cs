/*
 * Result message tagged ResetArenaFightCD, carrying a return code that IsSuccess tests.
 */
using core.message;

namespace GameCore
{
    public class ResetArenaFightCDMessage : CliRetCodeMessage
    {
        public ResetArenaFightCDMessage(ECliRetCode eCode)
            : base(MessageType.ResetArenaFightCD, eCode)
        {
        }
    }
}
