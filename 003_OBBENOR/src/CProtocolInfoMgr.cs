/*
 * Builds the tables that say, for each protocol ID, which template creates it, whether it may be
 * sent or received, and in which RPC role. Init copies templates from an IProtocolCfgMgr,
 * validates them against the configured send and receive ID sets, adds the built-in system
 * protocols, and then marks permissions. Any failed step calls UnInit, so the manager ends with
 * null tables rather than a partial set. While uninitialized, every lookup returns null or false.
 * GetSendProtocolTemplate also keeps one reusable argument object per ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBBENOR
{
    public class CProtocolInfoMgr
    {        
        public const uint MAX_SYSTEM_PROTOCAL_ID = 20;
        
        public CProtocolInfoMgr()
        {
            m_pNetServerProcessor = null;
        }

        /// <summary>
        /// IDs below MAX_SYSTEM_PROTOCAL_ID count as system protocols: 19 does, 20 does not.
        /// </summary>
        public bool IsSystemProtocol(uint dwProtocolID)
        {
            return dwProtocolID < MAX_SYSTEM_PROTOCAL_ID;
        }

        /// <summary>
        /// The order of steps matters. m_pNetServerProcessor is assigned before _InitData so the
        /// RPC objects receive it. The config check runs before system protocols are added, so only
        /// config templates are checked against the config's ID sets. Permissions come last, so
        /// system protocols already have info entries that the send and receive passes extend
        /// rather than replace.
        /// </summary>
        public bool Init(IProtocolCfgMgr pProtocolCfgMgr, CNetServerProcessor pNetServerProcessor)
        {
            UnInit();
            m_oDicProtocolInfo = new Dictionary<uint, CProtocolInfo>();
            m_oMapProtocolTemplate = new Dictionary<uint, CProtocol>();
            m_oMapRpcTemplate = new Dictionary<uint, CRpc>();
            m_pNetServerProcessor = pNetServerProcessor;

            if (!_InitData(pProtocolCfgMgr))
            {
                UnInit();
                return false;
            }
            if (!_CheckProtocolCfg(pProtocolCfgMgr.GetSendProtocolInfo(), pProtocolCfgMgr.GetRecvProtocolInfo()))
            {
                UnInit();
                return false;
            }
            if (!_InitSystemProtocol())
            {
                UnInit();
                return false;
            }
            _InitSendProtocolInfo(pProtocolCfgMgr.GetSendProtocolInfo());
            _InitRecvProtocolInfo(pProtocolCfgMgr.GetRecvProtocolInfo());
            return true;
        }

        /// <summary>
        /// Drops the processor and all three tables, after which the query methods report false or
        /// null for every ID.
        /// </summary>
        public void UnInit()
        {
            m_pNetServerProcessor = null;
            m_oDicProtocolInfo = null;
            m_oMapProtocolTemplate = null;
            m_oMapRpcTemplate = null;
        }

        /// <summary>
        /// Returns false for an ID with no info entry, which includes every ID before Init
        /// succeeds; the three methods below behave the same way.
        /// </summary>
        public bool CanSend(uint dwProtocolID)
        {
            CProtocolInfo pProtocolInfo = _GetProtocolInfo(dwProtocolID);
            if (pProtocolInfo == null)
            {                
                return false;
            }
            return pProtocolInfo.CanSend();
        }

        public bool CanRecv(uint dwProtocolID)
        {
            CProtocolInfo pProtocolInfo = _GetProtocolInfo(dwProtocolID);
            if (pProtocolInfo == null)
            {
                return false;
            }

            return pProtocolInfo.CanRecv();
        }
        
        public bool IsRpcClient(uint dwProtocolID)
        {
            CProtocolInfo pProtocolInfo = _GetProtocolInfo(dwProtocolID);
            if (pProtocolInfo == null)
            {
                return false;
            }
            return pProtocolInfo.IsRpcClient();
        }

        public bool IsRpcServer(uint dwProtocolID)
        {
            CProtocolInfo pProtocolInfo = _GetProtocolInfo(dwProtocolID);
            if (pProtocolInfo == null)
            {
                return false;
            }
            return pProtocolInfo.IsRpcServer();
        }

        /// <summary>
        /// No template may be null, each template key must equal that template's own protocol ID,
        /// and every ID listed for sending or receiving must have a protocol or RPC template.
        /// Because system protocols are registered only after this check, a system ID listed in the
        /// config fails here unless a config template supplies it.
        /// </summary>
        private bool _CheckProtocolCfg(SortedSet<uint> oSetSendProtocolInfo, SortedSet<uint> oSetRecvProtocolInfo)
        {            
            SortedSet<uint> oAllIDSet = new SortedSet<uint>();
            {
                foreach (var v in m_oMapProtocolTemplate)
                {
                    if (v.Value == null)
                    {
                        return false;
                    }
                    if (v.Key != v.Value.GetProtocolID())
                    {
                        return false;
                    }
                    oAllIDSet.Add(v.Key); 
                }
                foreach (var v in m_oMapRpcTemplate)
                {
                    if (v.Value == null)
                    {
                        return false;
                    }
                    if (v.Key != v.Value.GetProtocolID())
                    {
                        return false;
                    }
                    oAllIDSet.Add(v.Key); 
                }
                // A set drops duplicates, so this count matches only when no ID is both a protocol
                // and an RPC. Example: protocol IDs {30, 31} and RPC ID {31} give a set of 2
                // against a total of 3, and Init fails.
                if (oAllIDSet.Count != m_oMapRpcTemplate.Count + m_oMapProtocolTemplate.Count)
                {
                    return false;
                }
                foreach (uint v in oSetSendProtocolInfo)
                {
                    if (!oAllIDSet.Contains(v))
                    {
                        return false;
                    }
                }
                foreach (uint v in oSetRecvProtocolInfo)
                {
                    if (!oAllIDSet.Contains(v))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rejects a null config or any null collection it returns. It then stores what CreateData
        /// returns for each protocol template and what Create returns for each RPC template. A null
        /// result or a repeated ID fails the whole Init.
        /// </summary>
        private bool _InitData(IProtocolCfgMgr pProtocolCfgMgr)
        {
            if (pProtocolCfgMgr == null)
            {
                return false;
            }
            if (pProtocolCfgMgr.GetRecvProtocolInfo() == null)
            {
                return false;
            }
            if (pProtocolCfgMgr.GetSendProtocolInfo() == null)
            {
                return false;
            }
            if ( pProtocolCfgMgr.GetAllProtocolTemplate() == null)
            {
                return false;
            }
            if (pProtocolCfgMgr.GetAllRpcTemplate() == null)
            {
                return false;
            }
            {
                SortedDictionary<uint, CProtocol> oAllProtocolTemplate = pProtocolCfgMgr.GetAllProtocolTemplate();
                foreach (var v in oAllProtocolTemplate)
                {
                    CProtocol pProtocol = (CProtocol)v.Value.CreateData();
                    if (pProtocol == null)
                    {
                        return false;
                    }
                    if ( m_oMapProtocolTemplate.ContainsKey(pProtocol.GetProtocolID()) )
                    {
                        return false;
                    }
                    m_oMapProtocolTemplate.Add(pProtocol.GetProtocolID(), pProtocol);  
                }
            }
            {
                SortedDictionary<uint, CRpc> oAllRpcTemplate = pProtocolCfgMgr.GetAllRpcTemplate();
                foreach (var v in oAllRpcTemplate)
                {
                    CRpc pRpc = v.Value.Create();
                    if (pRpc == null)
                    {
                        return false;
                    }
                    // Relies on Init having set m_pNetServerProcessor before this call. The RPC
                    // map is keyed by the config template's ID rather than the created object's
                    // ID, and _CheckProtocolCfg later requires the two to match.
                    pRpc.SetNetServerProcessor(m_pNetServerProcessor);
                    if (m_oMapRpcTemplate.ContainsKey(v.Value.GetProtocolID()))
                    {
                        return false;
                    }
                    m_oMapRpcTemplate.Add(v.Value.GetProtocolID(), pRpc);   
                }
            }
            return true;
        }

        /// <summary>
        /// Registers nine built-in protocol objects in order. The first failure, such as an ID
        /// already taken by a config template, stops registration and fails Init.
        /// </summary>
        private bool _InitSystemProtocol()
        {
            {
                CProtocol pProtocol = new CPtcKeepLive();
                if (!_RegisterSystemProtocol(pProtocol))
                {
                    return false;
                }
            }
            {
                CProtocol pProtocol = new CPtcKeepLiveAck();
                if (!_RegisterSystemProtocol(pProtocol))
                {
                    return false;
                }
            }
            {
                CProtocol pProtocol = new CPtcSendSessionID(0, 0);
                if (!_RegisterSystemProtocol(pProtocol))
                {
                    return false;
                }
            }
            {
                CProtocol pProtocol = new CPtcNewSessionSuccess(0);
                if (!_RegisterSystemProtocol(pProtocol))
                {
                    return false;
                }
            }
            {
                CProtocol pProtocol = new CPtcCloseSession();
                if (!_RegisterSystemProtocol(pProtocol))
                {
                    return false;
                }
            }
            {
                CProtocol pProtocol = new CPtcSessionClosedNotify();
                if (!_RegisterSystemProtocol(pProtocol))
                {
                    return false;
                }
            }
            {
                CProtocol pProtocol = new CPtcReconnectSessionSuccess(0, 0);
                if (!_RegisterSystemProtocol(pProtocol))
                {
                    return false;
                }
            }
            {
                CProtocol pProtocol = new CPtcAckRecvSeq(0);
                if (!_RegisterSystemProtocol(pProtocol))
                {
                    return false;
                }
            }
            {
                CProtocol pProtocol = new CPtcReqRecvSeq();
                if (!_RegisterSystemProtocol(pProtocol))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Refuses a null protocol, an ID above MAX_SYSTEM_PROTOCAL_ID, or an ID already present in
        /// any of the three tables, so a config template cannot occupy a system ID. On success the
        /// object itself becomes the template, and its ID may be both sent and received.
        /// </summary>
        private bool _RegisterSystemProtocol(CProtocol pProtocol)
        {
            if (pProtocol == null)
            {
                return false;
            }
            if (pProtocol.GetProtocolID() > MAX_SYSTEM_PROTOCAL_ID)
            {
                return false;
            }
            if (m_oMapRpcTemplate.ContainsKey(pProtocol.GetProtocolID()))
            {
                return false;
            }
            if (m_oMapProtocolTemplate.ContainsKey(pProtocol.GetProtocolID()))
            {
                return false;
            }
            if (m_oDicProtocolInfo.ContainsKey(pProtocol.GetProtocolID()))
            {
                return false;
            }
            m_oMapProtocolTemplate.Add(pProtocol.GetProtocolID(), pProtocol);
            CProtocolInfo pProtocolInfo = new CProtocolInfo();
            pProtocolInfo.SetFlag(EProtocolFlag.EPF_CAN_RECV);
            pProtocolInfo.SetFlag(EProtocolFlag.EPF_CAN_SEND);
            m_oDicProtocolInfo.Add(pProtocol.GetProtocolID(), pProtocolInfo);
            return true;
        }
        
        /// <summary>
        /// Applies the same checks and flags as _RegisterSystemProtocol, but stores the object in
        /// the RPC template map.
        /// </summary>
        private bool _RegisterSystemRpc(CRpc pRpc)
        {
            if (pRpc == null)
            {
                return false;
            }
            if (pRpc.GetProtocolID() > MAX_SYSTEM_PROTOCAL_ID)
            {
                return false;
            }
            if (m_oMapRpcTemplate.ContainsKey(pRpc.GetProtocolID()))
            {
                return false;
            }
            if (m_oMapProtocolTemplate.ContainsKey(pRpc.GetProtocolID()))
            {
                return false;
            }
            if (m_oDicProtocolInfo.ContainsKey(pRpc.GetProtocolID()))
            {
                return false;
            }
            m_oMapRpcTemplate.Add(pRpc.GetProtocolID(), pRpc);
            CProtocolInfo pProtocolInfo = new CProtocolInfo();
            pProtocolInfo.SetFlag(EProtocolFlag.EPF_CAN_RECV);
            pProtocolInfo.SetFlag(EProtocolFlag.EPF_CAN_SEND);
            m_oDicProtocolInfo.Add(pRpc.GetProtocolID(), pProtocolInfo);
            return true;
        }

        /// <summary>
        /// Marks each configured send ID as sendable and creates its info entry when none exists.
        /// An RPC sent by this side acts as a client and must also accept its reply, so it is
        /// marked receivable too. Example: RPC 100 in the send set alone ends with CAN_SEND,
        /// CAN_RECV and ERF_CLIENT; if it is also in the receive set, the next pass adds
        /// ERF_SERVER.
        /// </summary>
        private void _InitSendProtocolInfo(SortedSet<uint> oSetSendProtocolInfo)
        {
            foreach (uint v in oSetSendProtocolInfo)
            {
                CProtocolInfo pProtocolInfo = _GetProtocolInfo(v);
                if (pProtocolInfo == null)
                {
                    pProtocolInfo = new CProtocolInfo();
                    m_oDicProtocolInfo.Add(v, pProtocolInfo); 
                }
                pProtocolInfo.SetFlag(EProtocolFlag.EPF_CAN_SEND);
                if (m_oMapRpcTemplate.ContainsKey(v))
                {
                    pProtocolInfo.SetRpcFlag(ERpcFlag.ERF_CLIENT);
                    pProtocolInfo.SetFlag(EProtocolFlag.EPF_CAN_RECV);
                } 
            }
        }
        
        /// <summary>
        /// Mirrors the send pass: receivable IDs gain CAN_RECV, and a received RPC is marked as
        /// server and as sendable.
        /// </summary>
        private void _InitRecvProtocolInfo(SortedSet<uint> oSetRecvProtocolInfo)
        {
            foreach (uint v in oSetRecvProtocolInfo)
            {
                CProtocolInfo pProtocolInfo = _GetProtocolInfo(v);
                if (pProtocolInfo == null)
                {
                    pProtocolInfo = new CProtocolInfo();
                    m_oDicProtocolInfo.Add(v, pProtocolInfo); 
                }
                pProtocolInfo.SetFlag(EProtocolFlag.EPF_CAN_RECV);
                if (m_oMapRpcTemplate.ContainsKey(v))
                {
                    pProtocolInfo.SetRpcFlag(ERpcFlag.ERF_SERVER);
                    pProtocolInfo.SetFlag(EProtocolFlag.EPF_CAN_SEND);
                } 
            }
        }

        public CProtocol GetProtocolTemplate(uint dwProtocolID)
        {
            if (m_oMapProtocolTemplate == null)
            {
                return null;
            }

            CProtocol pTemplate = null;
            if (!m_oMapProtocolTemplate.TryGetValue(dwProtocolID, out pTemplate))
            {
                return null;
            }
            return pTemplate;
        }

        public CRpc GetRpcTemplate(uint dwRpcID)
        {
            if (m_oMapRpcTemplate == null)
            {
                return null;
            }

            CRpc pTemplate = null;
            if (!m_oMapRpcTemplate.TryGetValue(dwRpcID, out pTemplate))
            {
                return null;
            }
            return pTemplate;
        }       

        /// <summary>
        /// Returns one cached CData per ID. It is created on first request from the protocol
        /// template, or, when the ID has none, from the RPC template's argument. Each call clears
        /// and returns the same instance, so a caller must finish with it before the next call for
        /// that ID. An ID with no template returns null and is not cached.
        /// </summary>
        public CData GetSendProtocolTemplate(uint dwProtocolID)
        {
            CData pArg = null;
            if (!m_oMapSendArgTemplate.TryGetValue(dwProtocolID, out pArg))
            {
                CProtocol pProtocol = null;
                CRpc pRpc = null;

                pProtocol = GetProtocolTemplate(dwProtocolID);
                pRpc = GetRpcTemplate(dwProtocolID);
                if (pProtocol == null && pRpc == null)
                {
                    return null;
                }
                if (pProtocol != null)
                {
                    pArg = pProtocol.CreateData();
                }
                else
                {
                    pArg = pRpc.GetArg().CreateData();
                }
                m_oMapSendArgTemplate.Add(dwProtocolID, pArg); 
            }
            pArg.Clear();
            return pArg;
        }

        private CProtocolInfo _GetProtocolInfo(uint dwProtocolID)
        {
            if (m_oDicProtocolInfo == null)
            {
                return null;
            }
            CProtocolInfo pInfo = null;
            if (!m_oDicProtocolInfo.TryGetValue(dwProtocolID, out pInfo))
            {
                return null;
            }
            return pInfo;
        }


        private CNetServerProcessor m_pNetServerProcessor;
        private Dictionary<uint, CProtocolInfo> m_oDicProtocolInfo;
        private Dictionary<uint, CProtocol> m_oMapProtocolTemplate;
        private Dictionary<uint, CRpc> m_oMapRpcTemplate;
        /// <summary>
        /// Created together with the manager and filled lazily by GetSendProtocolTemplate.
        /// </summary>
        private Dictionary<uint, CData> m_oMapSendArgTemplate = new Dictionary<uint, CData>();
    }
}
