/*
 * Plain record of one outstanding protocol or RPC awaiting a reply: sequence number, protocol ID,
 * related data, timeout, name, stream and handle.
 */
using OBBENOR;

namespace GameCore
{
    //消息响应等待RPC协议的管理器
    public class CWaitProtocol
    {
        public uint m_dwPtcSeq;//协议序列号
        public uint m_dwProtocolID;//协议类型
        public CData m_pData;//RPC关联数据
        public bool m_bPtc;
        public uint m_dwRpcTimeOut;
        public string m_strRpcName;
        public COctetsStream m_oOctetsStream;
        public uint m_dwRpcHandle;
    }
}
