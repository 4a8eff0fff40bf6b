/*
 * Protocol ID constants: system messages for keepalive, server and session IDs, reconnect, close
 * and sequence queries, and UDP packet kinds for connecting, acknowledgement, resend, keepalive
 * and close.
 */
namespace OBBENOR
{
	public enum ESystemProtocolID
	{
		PTC_ID_KEEP_LIVE = 0x1,
		PTC_ID_LOCAL_SERVER_ID = 0x2,
		PTC_ID_SEND_SESSION_ID = 0x3,
		PTC_ID_SESSION_RECONNECT_SUCCESS = 0x4,
		PTC_ID_NEW_SESSION_CONNECT_SUCCESS = 0x5,
		PTC_ID_CLOSE_SESSION = 0x6,
		PTC_ID_SESSION_CLOSED_NOTIFY = 0x7,
		PTC_ID_KEEP_LIVE_ACK = 0x8,
		PTC_REQ_RECV_PTC_SEQ = 0x9,	//请求发送方序列号
		PTC_ACK_RECV_PTC_SEQ = 0xa,	//返回发送方序列号
	};

	enum EUdpPacketID
	{
		EUPI_REQ_CONNECT = 0x0,
		EUPI_ACK_CONNECT = 0x1,
		EUPI_ACK_EMPTY	 = 0x2,
		EUPI_CONNECT_SUCCESS = 0x3,
		EUPI_REQ_RESEND_BY_SEQ_ERROR = 0x4,
		EUPI_KEEP_LIVE = 0x5,
		EUPI_RECV_ACK = 0x6,			//收到消息确认
		EUPI_CLOSE = 0x7,
		/// <summary>
		/// Lowest data packet ID; the values 0x8 to 0xa are not used in this enum.
		/// </summary>
		EUPI_MIN_DATA_PACKET = 0xb,
	}
}
