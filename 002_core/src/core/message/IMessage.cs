/*
 * Declares the delegate type for handlers that receive a Message.
 */
namespace core.message
{
	public delegate void MessageHandlerDelegate(Message msg);
}
