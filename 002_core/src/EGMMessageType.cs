/*
 * Marks a server GM message as invalid (0), for client debugging (1) or for server debugging (2).
 */
using System.ComponentModel;

/// <summary>
/// 服务器GM消息类型 是否发给客户端处理
/// </summary>
public enum EGMMessageType
{
	[Description("无效")]
    EGMMT_INVLAID,
	[Description("客户端调试")]
    EGMMT_CLIENT_DEBUG,
	[Description("服务器调试")]
    EGMMT_SERVER_DEBUG
}
