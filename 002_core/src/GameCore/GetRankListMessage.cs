/*
 * Carries a request for one ranking list; the rank type, fixed at construction, is its only
 * payload.
 */
using core.message;

namespace GameCore
{
    /// <summary>
    /// 请求排行榜列表消息
    /// </summary>
    public class GetRankListMessage : Message
    {
        private ERankType m_eRankType;
        public ERankType RankType { get { return m_eRankType; } }

		public GetRankListMessage(ERankType eRankType) : base(MessageType.GetRankList) 
        {
            m_eRankType = eRankType;
        }
    }
}
