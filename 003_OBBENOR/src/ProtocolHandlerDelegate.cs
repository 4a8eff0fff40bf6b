/*
 * Called for a received protocol with its id, the protocol object and an extra object.
 */
namespace OBBENOR
{
    public delegate void ProtocolHandlerDelegate(uint dwProtocolID, object oProtocol, object oExtendProtocol);
}
