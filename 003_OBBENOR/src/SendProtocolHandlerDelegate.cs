/*
 * Called before or after a protocol is sent, with its id and object.
 */
namespace OBBENOR
{
    public delegate void SendProtocolHandlerDelegate(uint dwProtocolID, object oProtocol);
}
