/*
 * Loads a zone server list plus optional announcement and maintenance texts from an XML file, then
 * answers lookups over it. Init must run first: it reads the file through the core, fills
 * m_oMapZoneID2ServerCfg keyed by zone ID, and stops at the first entry with a bad required field.
 * Each CServerCfg describes a block of m_wServerCount consecutive ports starting at m_wPort on one
 * IP, and GetZoneID and RandSelectConnectAddress both expand that block. The map is sorted, so
 * every scan visits zones in ascending ID order.
 */
using System;
using System.Collections.Generic;
using System.Security;
using OBBENOR;

namespace GameCore
{
    #region CAddressInfo
    /// <summary>
    /// Plain IP and port pair, used as one candidate address in RandSelectConnectAddress.
    /// </summary>
    public class CAddressInfo
    {
        public string m_strIP = null;
        public UInt16 m_wPort = 0;

        public CAddressInfo(string strIP, UInt16 wPort)
        {
            m_strIP = strIP;
            m_wPort = wPort;
        }
    }
    #endregion

    /// <summary>
    /// One server element from the file; m_wPort and m_wServerCount together span ports m_wPort to
    /// m_wPort + m_wServerCount - 1 on m_strIP.
    /// </summary>
    public class CServerCfg
    {
        public UInt16 m_wZoneID;
        public string m_strName;	// 怀旧的、坛美的
        public UInt16 m_wOrder;
        public string m_strIP;			// 区服务器的IP,
        public UInt16 m_wPort;			// 区服务器的端口
        public UInt16 m_wServerCount;	// 区服务器的个数
        public UInt16 m_wState;			// 先都默认为0
        public bool m_bPromotion;		// 推荐服 
        public bool m_bVisible;			// 是否服列表可见
        public bool m_bNewServer;
    };

    public class CServerCfgMgr
    {
        /// <summary>
        /// Filled only by Init, which fails on a repeated zone ID rather than overwrite an entry.
        /// </summary>
        public SortedDictionary<UInt16, CServerCfg> m_oMapZoneID2ServerCfg = new SortedDictionary<UInt16, CServerCfg>();
        public CCore m_pCore = null;

        /// <summary>
        /// These stay empty unless the file has an announcement element; an element without title
        /// or content attributes sets them to null, since SecurityElement.Attribute returns null
        /// for a missing attribute.
        /// </summary>
        public string m_announcementTitle = string.Empty;
        public string m_announcementContent = string.Empty;

        public string m_maintainTitle = string.Empty;
        public string m_maintainContent = string.Empty;

        public string AnnouncementTitle { get { return m_announcementTitle; } }
        public string AnnouncementContent { get { return m_announcementContent; } }

        public string MaintainTitle { get { return m_maintainTitle; } }
        public string MaintainContent { get { return m_maintainContent; } }

        /// <summary>
        /// Returns the live map, so a caller that changes it changes this manager's state.
        /// </summary>
        public SortedDictionary<UInt16, CServerCfg> GetAllServerCfg()
        {
            return m_oMapZoneID2ServerCfg;
        }

        // get
        public CServerCfg GetServerCfg(UInt16 wZoneID)
        {
            CServerCfg pServerCfg = null;
            if (m_oMapZoneID2ServerCfg.TryGetValue(wZoneID, out pServerCfg) == false)
            {
                return null;
            }

            return pServerCfg;
        }

        /// <summary>
        /// Returns the first zone, by ascending ID, whose IP matches exactly and whose port block
        /// contains wPort, or 0 when none does. The sum is computed in int, so port 9000 with
        /// servercount 3 matches 9000 through 9002, and servercount 0 gives 9000..8999, which
        /// matches nothing.
        /// </summary>
        public UInt16 GetZoneID(string strIP, UInt16 wPort)
        {
            foreach (KeyValuePair<UInt16, CServerCfg> it in m_oMapZoneID2ServerCfg)
            {
                if (it.Value.m_strIP == strIP && it.Value.m_wPort <= wPort && wPort <= it.Value.m_wPort + it.Value.m_wServerCount - 1)
                {
                    return it.Value.m_wZoneID;
                }
            }

            return 0;
        }

        /// <summary>
        /// Gathers every port of the chosen zone, or of all zones when wZoneID is 0, drops any
        /// address the filter lists, and picks one at random. The filter holds one port per IP, so
        /// only that single port of an IP is skipped. Returns false with empty outputs when no
        /// candidate is left.
        /// </summary>
        public bool RandSelectConnectAddress(UInt16 wZoneID, out string strIP, out UInt16 wPort, SortedDictionary<string, UInt16> oMapAddressFilter)
        {
            strIP = "";
            wPort = 0;

            UInt16 wIndex = 0;
            List<CAddressInfo> oListAddress = new List<CAddressInfo>();
            foreach (KeyValuePair<UInt16, CServerCfg> it in m_oMapZoneID2ServerCfg)
            {
                if (wZoneID != 0 && it.Value.m_wZoneID != wZoneID)
                {
                    continue;
                }

                wIndex = 0;
                for (wIndex = 0; wIndex < it.Value.m_wServerCount; wIndex++)
                {
                    UInt16 wArgPort = (UInt16)(it.Value.m_wPort + wIndex);
                    if (oMapAddressFilter != null && oMapAddressFilter.ContainsKey(it.Value.m_strIP) && oMapAddressFilter[it.Value.m_strIP] == wArgPort)
                    {
                        continue;
                    }

                    oListAddress.Add(new CAddressInfo(it.Value.m_strIP, (UInt16)(it.Value.m_wPort + wIndex)));
                }

            }

            if (oListAddress.Count == 0)
            {
                return false;
            }
            else
            {
                CSecTime oCurTime = CSecTime.GetCurTime();
                // The seed is the current second, so calls within the same second produce the same
                // sequence and, for the same candidate list, pick the same address.
                Random oRandom = new Random((int)oCurTime.GetTimeSec());

                // Next() is non-negative, so the remainder is a valid index from 0 to Count - 1.
                int nRandValue = oRandom.Next() % oListAddress.Count;
                strIP = oListAddress[nRandValue].m_strIP;
                wPort = oListAddress[nRandValue].m_wPort;
                return true;
            }
        }

        /// <summary>
        /// Returns false on a missing root or serverlist element, a missing or non-numeric zoneid,
        /// order or port, or a repeated zone ID. Entries parsed before the failure stay in the map,
        /// and a second call adds to the same map, so it meets its earlier zone IDs as duplicates.
        /// </summary>
        public bool Init(CCore pCore, string strFileName)
        {
            m_pCore = pCore;

            string strFileData = m_pCore.ReadFile(strFileName);

            //解析
            SecurityParser spRoot = new SecurityParser();
            spRoot.LoadXml(strFileData);

            SecurityElement seRoot = spRoot.ToXml();
            if (seRoot == null)
            {
                CLogProcessor.Instance().LOG_CRI("Load file : {0} failed", strFileName);
                return false;
            }

            SecurityElement seServerList = SecurityParser.FirstChildElement(seRoot, "serverlist");
            if (seServerList == null)
            {
                CLogProcessor.Instance().LOG_CRI("No serverlist Node!\n");
                return false;
            }

            List<SecurityElement> oListNode = SecurityParser.GetAllChildElement(seServerList, "server");

            for (int i = 0; i < oListNode.Count; i++)
            {
                SecurityElement seServerCfg = oListNode[i];

                CServerCfg pServerCfg = new CServerCfg();
                pServerCfg.m_strName = seServerCfg.Attribute("name");

                string strZoneID = seServerCfg.Attribute("zoneid");
                try
                {
                    // UInt16.Parse throws on null, non-numeric or out-of-range text, so a missing
                    // zoneid lands in the catch and fails the whole load.
                    pServerCfg.m_wZoneID = UInt16.Parse(strZoneID);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ServerName:{0}, ZoneID is error!\n", pServerCfg.m_strName);
                    return false;
                }

                string strOrder = seServerCfg.Attribute("order");
                try
                {
                    pServerCfg.m_wOrder = UInt16.Parse(strOrder);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ServerName:{0}, order is error!\n", pServerCfg.m_strName);
                    return false;
                }

                string strPort = seServerCfg.Attribute("port");
                try
                {
                    pServerCfg.m_wPort = UInt16.Parse(strPort);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ServerName:{0}, Port is error!\n", pServerCfg.m_strName);
                    return false;
                }

                string strServerCount = seServerCfg.Attribute("servercount");
                try
                {
                    // Unlike zoneid, order and port, a missing or bad servercount falls back to a
                    // single port instead of failing.
                    pServerCfg.m_wServerCount = UInt16.Parse(strServerCount);
                }
                catch (Exception)
                {
                    pServerCfg.m_wServerCount = 1;
                }

                string strState = seServerCfg.Attribute("state");
                // A missing state means 0; present text goes through Convert.ToUInt16, whose
                // exceptions are not caught here and leave Init.
                pServerCfg.m_wState = strState != null ? Convert.ToUInt16(strState) : (UInt16)0;

                string strPromotion = seServerCfg.Attribute("promotion");
                // Convert.ToBoolean accepts only true or false text, in any letter case; other
                // text such as 1 throws out of Init, and so does newserver below.
                pServerCfg.m_bPromotion = strPromotion != null ? Convert.ToBoolean(strPromotion) : false;

                string strNewServer = seServerCfg.Attribute("newserver");
                pServerCfg.m_bNewServer = strNewServer != null ? Convert.ToBoolean(strNewServer) : false;

                string strVisiable = seServerCfg.Attribute("visible");
                try
                {
                    // Visibility is numeric, unlike promotion: 0 hides the server, any other
                    // number shows it, and missing or unparsable text defaults to visible.
                    pServerCfg.m_bVisible = UInt16.Parse(strVisiable) == 0 ? false : true;
                }
                catch (Exception)
                {
                    pServerCfg.m_bVisible = true;
                }

                // The ip attribute is read without validation; a missing one leaves m_strIP null.
                pServerCfg.m_strIP = seServerCfg.Attribute("ip");

                if (m_oMapZoneID2ServerCfg.ContainsKey(pServerCfg.m_wZoneID))
                {
                    CLogProcessor.Instance().LOG_CRI("ServerName:{0}, ZoneID is same!\n", pServerCfg.m_strName);
                    return false;
                }

                m_oMapZoneID2ServerCfg[pServerCfg.m_wZoneID] = pServerCfg;

            }

            #region Announcement
            {
                // The announcement and maintenance blocks are optional; when an element is absent
                // its fields keep their previous values.
                SecurityElement announcementElement = SecurityParser.FirstChildElement(seRoot, "announcement");
                if (announcementElement != null)
                {
                    try
                    {
                        m_announcementTitle = announcementElement.Attribute("title");
                        m_announcementContent = announcementElement.Attribute("content");
                    }
                    catch (Exception)
                    {
                        m_announcementTitle = string.Empty;
                        m_announcementContent = string.Empty;
                    }
                }
            }

            #endregion

            #region Maintain
            {
                SecurityElement maintainElement = SecurityParser.FirstChildElement(seRoot, "maintain");
                if (maintainElement != null)
                {
                    try
                    {
                        m_maintainTitle = maintainElement.Attribute("title");
                        m_maintainContent = maintainElement.Attribute("content");
                    }
                    catch (Exception)
                    {
                        m_maintainTitle = string.Empty;
                        m_maintainContent = string.Empty;
                    }
                }
            }
            #endregion

            return true;
        }
    }
}
