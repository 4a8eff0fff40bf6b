/*
 * Defines messages that carry a result object into the core message system. Each constructor gives
 * the base Message its own MessageType, and Dispatcher uses that value to pick the handler list.
 */
namespace GameCore
{
    public class SaoDangResultMessage : core.message.Message
    {
        public SaoDangRes m_oSaoDangRes;

        public SaoDangResultMessage(SaoDangRes oSaoDangRes)
            : base(core.message.MessageType.SaoDangResult)
        {
            m_oSaoDangRes = oSaoDangRes;
        }

    };

    public class OpenStarBaoBoxMessage : core.message.Message
    {
        /// <summary>
        /// The chapter and index travel with the result so a handler can tell which entry it
        /// belongs to.
        /// </summary>
        public ushort m_wChapterID;
        public uint m_dwIndex;        

        public OpenStarBaoBoxRes m_oOpenStarBaoBoxRes;

        public OpenStarBaoBoxMessage(ushort wChapterID, uint dwIndex, OpenStarBaoBoxRes oOpenStarBaoBoxRes)
            : base(core.message.MessageType.OpenBoxBoxResult)
        {
            m_wChapterID = wChapterID;
            m_dwIndex = dwIndex;
            m_oOpenStarBaoBoxRes = oOpenStarBaoBoxRes;
        }
    }
}
