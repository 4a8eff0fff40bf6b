/*
 * Result message for a collaterals exchange, carrying only the client return code under
 * MessageType.CollateralsExchange.
 */
using core.message;

namespace GameCore
{
    public class CollateralsExchangeMessage : CliRetCodeMessage
    {
        public CollateralsExchangeMessage( ECliRetCode eCliRetCode )
            : base( MessageType.CollateralsExchange, eCliRetCode )
        {
        }
    }
}
