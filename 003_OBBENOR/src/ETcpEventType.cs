/*
 * Kinds of event on a TCP link: connected, closed, or data received.
 */
namespace OBBENOR
{
    public enum ETcpEventType
    {
        ETET_CONNECT,
        ETET_CLOSE_LINK,
        ETET_RECV,
    }
}
