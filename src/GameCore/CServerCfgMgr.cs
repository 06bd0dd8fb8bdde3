/*
 * Loads the server list and notice texts from an XML file and answers lookups over the result.
 * Init reads the file and parses the serverlist node into a map keyed by zone id; only after that
 * does it read the announcement and maintenance texts. Each server entry covers a block of
 * consecutive ports starting at its port. GetZoneID matches against that block, and
 * RandSelectConnectAddress expands it into candidate addresses.
 */
using System.Collections.Generic;
using OBBENOR;
using System.Linq;
using core;

namespace GameCore
{
    /// <summary>
    /// A single IP and port pair, used here only as a candidate entry when picking a connect
    /// address.
    /// </summary>
    public class CAddressInfo
    {
        public CAddressInfo(string strIP, ushort wPort)
        {
            m_strIP = strIP;
            m_wPort = wPort;
        }
        
        public string m_strIP;
        public ushort m_wPort;
    }

    /// <summary>
    /// One server entry from the list. m_wPort and m_wServerCount together describe the port block
    /// m_wPort through m_wPort + m_wServerCount - 1.
    /// </summary>
    public class CServerCfg
    {
        public ushort m_wZoneID;
        public string m_strName;
        public ushort m_wOrder;
        public string m_strIP;
        public ushort m_wPort;
        public ushort m_wServerCount;
        public bool m_bPromotion;
        public bool m_bVisible;
        public bool m_bNewServer;
    };

    public class CServerCfgMgr
    {
        private string m_announcementTitle = string.Empty;
        private string m_announcementContent = string.Empty;
        private string m_maintainTitle = string.Empty;
        private string m_maintainContent = string.Empty;

        public string AnnouncementTitle
        {
            get { return m_announcementTitle; }
        }

        public string AnnouncementContent
        {
            get { return m_announcementContent; }
        }

        public string MaintainTitle
        {
            get { return m_maintainTitle; }
        }

        public string MaintainContent
        {
            get { return m_maintainContent; }
        }

        /// <summary>
        /// Returns the internal map itself, so callers that modify it change the manager's data.
        /// </summary>
        public SortedDictionary<ushort, CServerCfg> GetAllServerCfg()
        {
            return m_oMapZoneID2ServerCfg;
        }


        public CServerCfg GetServerCfg(ushort wZoneID)
        {
            CServerCfg poServerCfg = null;
            if (!m_oMapZoneID2ServerCfg.TryGetValue(wZoneID, out poServerCfg))
            {
                return null;
            }
            return poServerCfg;
        }

        /// <summary>
        /// Finds the zone whose IP equals strIP and whose port block contains wPort: a server at
        /// port 9000 with servercount 3 matches 9000, 9001 and 9002. The sum is done in int, and a
        /// servercount of 0 matches nothing. Returns 0 when no entry matches;
        /// RandSelectConnectAddress also reads 0 as any zone.
        /// </summary>
        public ushort GetZoneID(string strIP, ushort wPort)
        {
            foreach (KeyValuePair<ushort, CServerCfg> oKV in m_oMapZoneID2ServerCfg)
            {
                if (oKV.Value.m_strIP == strIP && oKV.Value.m_wPort <= wPort && wPort <= oKV.Value.m_wPort + oKV.Value.m_wServerCount - 1)
                {
                    return oKV.Value.m_wZoneID;
                }
            }
            return 0;
        }

        /// <summary>
        /// Gathers every port of every matching zone, or of all zones when wZoneID is 0, and skips
        /// the one port the filter holds for each IP. It then picks one at random, or returns false
        /// with empty outputs when nothing is left.
        /// </summary>
        public bool RandSelectConnectAddress(ushort wZoneID, out string strIP, out ushort wPort, SortedDictionary<string, ushort> oMapAddressFilter)
        {
            strIP = string.Empty;
            wPort = 0;
            List<CAddressInfo> oVecAddress = new List<CAddressInfo>();
            foreach (KeyValuePair<ushort, CServerCfg> oKV in m_oMapZoneID2ServerCfg)
            {
                if (wZoneID == 0 || oKV.Value.m_wZoneID == wZoneID)
                {
                    for (ushort i = 0; i < oKV.Value.m_wServerCount; ++i)
                    {
                        // This sum is computed in ushort, so a block running past 65535 wraps to
                        // low port numbers.
                        ushort wAddressPort = (ushort)(oKV.Value.m_wPort + i);
                        if (oMapAddressFilter != null && oMapAddressFilter.ContainsKey(oKV.Value.m_strIP) && oMapAddressFilter[oKV.Value.m_strIP] == wAddressPort)
                        {
                            continue;
                        }
                        oVecAddress.Add(new CAddressInfo(oKV.Value.m_strIP, wAddressPort));
                    }
                }
            }
            if (oVecAddress.Count() == 0)
            {
                return false;
            }

            CSecTime poTime = CSecTime.GetCurTime();
            // Seeded with the current second, so calls within the same second over the same
            // candidate list pick the same address. Next() % count gives the index; e.g. a Next()
            // of 7 with 3 candidates picks index 1.
            System.Random poRand = new System.Random((int)poTime.GetTimeSec());
            int nRand = poRand.Next() % oVecAddress.Count();
            strIP = oVecAddress[nRand].m_strIP;
            wPort = oVecAddress[nRand].m_wPort;
            return true;
        }

        /// <summary>
        /// A missing announcement or maintain node leaves that pair at its previous values, which
        /// start as empty strings; any exception while reading the attributes resets the pair to
        /// empty.
        /// </summary>
        private void _ParseAnnouncement(System.Security.SecurityElement xmlServerCfg)
        {
            System.Security.SecurityElement poAnnouncementNode = SecurityParser.FirstChildElement(xmlServerCfg, "announcement");
            if (null != poAnnouncementNode)
            {
                try
                {
                    m_announcementTitle = poAnnouncementNode.Attribute("title");
                    m_announcementContent = poAnnouncementNode.Attribute("content");
                }
                catch (System.Exception)
                {
                    m_announcementTitle = string.Empty;
                    m_announcementContent = string.Empty;
                }
            }

            System.Security.SecurityElement poMaintainNode = SecurityParser.FirstChildElement(xmlServerCfg, "maintain");
            if (null != poMaintainNode)
            {
                try
                {
                    m_maintainTitle = poMaintainNode.Attribute("title");
                    m_maintainContent = poMaintainNode.Attribute("content");
                }
                catch (System.Exception)
                {
                    m_maintainTitle = string.Empty;
                    m_maintainContent = string.Empty;
                }
            }
        }

        /// <summary>
        /// Zone id, order and port are required: a missing or non-numeric value logs and fails the
        /// whole load, as does a duplicate zone id. Entries parsed before the failing one stay in
        /// the map.
        /// </summary>
        private bool _ParseServerList(System.Security.SecurityElement xmlServerCfg)
        {
            System.Security.SecurityElement poServerList = SecurityParser.FirstChildElement(xmlServerCfg, "serverlist");
            if (poServerList == null)
            {
                CLogProcessor.Instance().LOG_CRI("No serverlist Node!\n", new object[0]);
                return false;
            }
            List<System.Security.SecurityElement> oServerList = SecurityParser.GetAllChildElement(poServerList, "server");
            for (int i = 0; i < oServerList.Count; ++i)
            {
                System.Security.SecurityElement poServerNode = oServerList[i];
                CServerCfg poServerCfg = new CServerCfg();
                //解析名字
                poServerCfg.m_strName = poServerNode.Attribute("name");
                //解析ZoneID
                string strZoneID = poServerNode.Attribute("zoneid");
                try
                {
                    poServerCfg.m_wZoneID = ushort.Parse(strZoneID);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ServerName:{0}, ZoneID is error!\n", new object[1] { poServerCfg.m_strName });
                    return false;
                }
                //解析排序
                string strOrder = poServerNode.Attribute("order");
                try
                {
                    poServerCfg.m_wOrder = ushort.Parse(strOrder);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ServerName:{0}, order is error!\n", new object[1] { poServerCfg.m_strName });
                    return false;
                }
                //解析端口
                string strPort = poServerNode.Attribute("port");
                try
                {
                    poServerCfg.m_wPort = ushort.Parse(strPort);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ServerName:{0}, Port is error!\n", new object[1] { poServerCfg.m_strName });
                    return false;
                }

                //解析服务器数量
                string strServerCount = poServerNode.Attribute("servercount");
                try
                {
                    poServerCfg.m_wServerCount = ushort.Parse(strServerCount);
                }
                catch (System.Exception)
                {
                    // A missing or invalid servercount means a single server, so the block is just
                    // the given port.
                    poServerCfg.m_wServerCount = 1;
                }

                // 解析是否推介
                string strPromotion = poServerNode.Attribute("promotion");
                // Convert.ToBoolean accepts only true or false in any letter case; other text such
                // as 1 throws, and that exception is not caught here.
                poServerCfg.m_bPromotion = strPromotion == null ? false : System.Convert.ToBoolean(strPromotion);

                // 解析是否新服
                string strNewServer = poServerNode.Attribute("newserver");
                poServerCfg.m_bNewServer = strNewServer == null ? false : System.Convert.ToBoolean(strNewServer);

                //解析可见性
                string strVisible = poServerNode.Attribute("visible");
                try
                {
                    // The server is visible unless the attribute parses as 0; a missing or
                    // non-numeric value leaves it visible.
                    poServerCfg.m_bVisible = (ushort.Parse(strVisible) == 0) ? false : true;
                }
                catch (System.Exception)
                {
                    poServerCfg.m_bVisible = true;
                }

                // The IP is not checked, so a missing ip attribute stores null.
                poServerCfg.m_strIP = poServerNode.Attribute("ip");
                if (m_oMapZoneID2ServerCfg.ContainsKey(poServerCfg.m_wZoneID))
                {
                    CLogProcessor.Instance().LOG_CRI("ServerName:{0}, ZoneID is same!\n", new object[1] { poServerCfg.m_strName });
                    return false;
                }
                m_oMapZoneID2ServerCfg[poServerCfg.m_wZoneID] = poServerCfg;
            }
            return true;
        }

        /// <summary>
        /// The server list must parse before the notices are read; a failed list parse returns
        /// false without touching the notice texts. A null XML root after loading is logged and
        /// also fails.
        /// </summary>
        public bool Init(GameCore.CCore pCore, string strFileName)
        {
            m_pCore = pCore;
            string strValue = m_pCore.ReadFile(strFileName);
            SecurityParser oParser = new SecurityParser();
            oParser.LoadXml(strValue);
            System.Security.SecurityElement xmlServerCfg = oParser.ToXml();
            CLogProcessor.Instance().LOG_INF("Load file : {0}", new object[1] { strFileName });
            if (xmlServerCfg == null)
            {
                CLogProcessor.Instance().LOG_CRI("Load file : {0} failed", new object[1] { strFileName });
                return false;
            }

            if (!_ParseServerList(xmlServerCfg))
            {
                return false;
            }
            _ParseAnnouncement(xmlServerCfg);
            
            return true;
        }

        GameCore.CCore m_pCore = null;
        SortedDictionary<ushort, CServerCfg> m_oMapZoneID2ServerCfg = new SortedDictionary<ushort, CServerCfg>();
    }
}
