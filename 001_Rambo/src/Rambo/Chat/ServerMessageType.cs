/*
 * Chat server message kinds named in lower case, which is the text ToString returns.
 */
namespace Rambo.Chat
{
	public enum ServerMessageType
	{
		auth,
		authComplete,
		complaint,
		connected,
		disconnected,
		error,
		message,
		ping,
		pong,
		post,
		subscribe
	}
}
