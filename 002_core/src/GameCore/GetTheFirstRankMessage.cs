/*
 * Requests the first-ranked entry and carries no data beyond its message type.
 */
using core.message;

namespace GameCore
{
    /// <summary>
    /// 请求排行榜第一名消息
    /// </summary>
    public class GetTheFirstRankMessage : Message
    {
		public GetTheFirstRankMessage() : base(MessageType.GetTheFirstRank) 
        {
        }
    }
}
