/*
 * Creates a CNetServerProcessor behind its interface, and destroys one by calling UnInit and then
 * nulling the caller's reference through ref. Destroying a null reference does nothing.
 */
namespace OBBENOR
{
    public class NetServer
    {
        public static INetServerProcessor CreateNetServerProcessor()
        {
            return new CNetServerProcessor();
        }
        public static void DestroyNetServerProcessor(ref INetServerProcessor pNetServerProcessor)
        {
            if (null == pNetServerProcessor)
            {
                return ;
            }
            pNetServerProcessor.UnInit();
            pNetServerProcessor = null;
        }
    }
}
