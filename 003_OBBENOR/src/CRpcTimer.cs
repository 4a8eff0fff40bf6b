namespace OBBENOR
{
    /// <summary>
    /// Waits for one RPC reply. It is pooled by CNetServerProcessor; Init arms it and Destructor
    /// disarms it once the reply has come.
    /// </summary>
    public class CRpcTimer : CTimer
    {
        private bool m_bLuaRpc;
        private uint m_dwRpcID;
        private uint m_dwRpcHandle;
        private CData m_pArg;
        private IOctetsStream m_oOctetsStreamArg;
        private CProtocolProcessor m_pProtocolProcessor;
        private CTimerMgr m_pTimerMgr;

        public void Init(bool bLuaRpc, uint dwRpcID, uint dwRpcTimeOut, string strRpcName, CData roArg, IOctetsStream roOctetsStreamArg, CProtocolProcessor pProtocolProcessor, CTimerMgr pTimerMgr)
        {
            m_bLuaRpc = bLuaRpc;
            m_dwRpcID = dwRpcID;
            m_dwRpcHandle = 0;
            m_pArg = roArg;
            m_oOctetsStreamArg = roOctetsStreamArg;
            m_pProtocolProcessor = pProtocolProcessor;
            m_pTimerMgr = pTimerMgr;
            m_pTimerMgr.SetTimer(this, strRpcName, dwRpcTimeOut, 1, 0);
        }

        public void SetRpcHandle(uint dwRpcHandle)
        {
            m_dwRpcHandle = dwRpcHandle;
        }

        public CData GetArg()
        {
            return m_pArg;
        }

        public IOctetsStream OctetsStreamArg
        {
            get { return m_oOctetsStreamArg; }
        }

        /// <summary>
        /// The link whose processor hears the timeout; a session reconnect moves it to the new
        /// link.
        /// </summary>
        public CProtocolProcessor ProtocolProcessor
        {
            get { return m_pProtocolProcessor; }
            set { m_pProtocolProcessor = value; }
        }

        public void Destructor()
        {
            m_pTimerMgr.KillTimer(this);
            m_pArg = null;
            m_oOctetsStreamArg = null;
            m_pProtocolProcessor = null;
            m_pTimerMgr = null;
        }

        public override void OnTimer()
        {
            if (m_pProtocolProcessor != null)
            {
                m_pProtocolProcessor.OnRpcTimeOut(m_bLuaRpc, m_dwRpcHandle, m_dwRpcID, m_pArg, m_oOctetsStreamArg);
            }
        }
    }
}
