/*
 * Base for every message type. It carries a protocol ID fixed at construction, and subclasses
 * supply a name and may override the handler, profile level and cache flag.
 */
namespace OBBENOR
{
    public abstract class CProtocol : CData
    {
        public CProtocol(uint dwProtocolID = 0)
        {
            m_dwProtocolID = dwProtocolID;
        }

        public uint GetProtocolID()
        {
            return m_dwProtocolID;
        }

        public abstract string GetName();
        /// <summary>
        /// The default handler does nothing, so a protocol without an override is received and then
        /// discarded.
        /// </summary>
        public virtual void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) { }
        public void SetNetServerProcessor(INetServerProcessor pNetServerProcessor)
        {
            m_pNetServerProcessor = pNetServerProcessor;
        }

        public INetServerProcessor GetNetServerProcessor()
        {
            return m_pNetServerProcessor;
        }

        public virtual ushort GetProfileLevel()
        {
            return 0;
        }

        public virtual bool IsCanCache()
        {
            return false;
        }

        protected INetServerProcessor m_pNetServerProcessor;
        protected uint m_dwProtocolID;
    }
}
