/*
 * Builds server lists for a login screen and drives the server-picker UI. Init loads the server
 * configs from the game core, drops zone IDs at or above CROSS_ID, keeps up to PromotionCount
 * promoted servers and restores the last-used server saved in PlayerPrefs. ShowServer then builds
 * group buttons from those lists. Each button's GameObject name carries its meaning ("my",
 * "promotion", a group index or a zone ID). The click handlers parse that name to pick what to
 * show, and finally pass the chosen CServerCfg to a Lua callback. Init must run before ShowServer,
 * GetDefaultServer or the list getters give useful results.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using GameCore;

namespace BRAVANIA
{
    public class ServerManager
    {
        /// <summary>
        /// The single shared instance; the private constructor keeps other code from creating more,
        /// so all callers see the same lists and UI state.
        /// </summary>
        public static readonly ServerManager Instance = new ServerManager();
        private ServerManager() { }

        /// <summary>
        /// Filled only by Init: promoted servers in zone ID order, at most PromotionCount of them.
        /// </summary>
        private List<CServerCfg> m_promotionServerList = new List<CServerCfg>();
        private List<CServerCfg> m_allServerList = new List<CServerCfg>();
        private CServerCfg m_lastLoginServer;

        /// <summary>
        /// Zone ID bases. GetDisplayZoneID subtracts the highest base not above an ID, and Init
        /// drops any ID at or above CROSS_ID.
        /// </summary>
        public static int IOSY_ID = 0;
        public static int IOS_ID = 10000;
        public static int ANDROID_ID = 20000;
        public static int ANDROID_TENCENT_ID = 30000;
        public static int ANDROID_XIAOMI_ID = 35000;
        public static int CROSS_ID = 50000;
        public static int PromotionCount = 8;

        public void Init()
        {
            // The zone saved by the LastLoginServer setter; 0 when nothing has been saved, in
            // which case m_lastLoginServer only gets set if a config has zone ID 0.
            int zone_id = PlayerPrefs.GetInt("LoginServer", 0);
            // Clearing first lets Init be called again without stale or duplicated entries.
            m_lastLoginServer = null;
            m_allServerList.Clear();
            m_promotionServerList.Clear();

            CServerCfgMgr serverCfgMgr = CoreProxy.GetGameCore().ServerCfgMgr;
            // GetAllServerCfg returns a SortedDictionary keyed by zone ID, so the list is in
            // ascending zone order. GetServerGroupCount depends on this order.
            m_allServerList.AddRange(serverCfgMgr.GetAllServerCfg().Values);

            // Walks backwards so RemoveAt does not shift unvisited items and skip one.
            for (int i = m_allServerList.Count - 1; i >= 0; i--)
            {
                if (m_allServerList[i].m_wZoneID >= CROSS_ID)
                {
                    m_allServerList.RemoveAt(i);
                }
            }

            for (int i = 0; i < m_allServerList.Count; i++)
            {
                CServerCfg cfg = m_allServerList[i];
                // Takes the first promoted servers in zone order until PromotionCount (8) is
                // reached. Later promoted servers are left out of the promotion list.
                if (cfg.m_bPromotion
                    && m_promotionServerList.Count < PromotionCount)
                {
                    m_promotionServerList.Add(cfg);
                }
                if (cfg.m_wZoneID == zone_id)
                {
                    m_lastLoginServer = cfg;
                }
            }
        }

        /// <summary>
        /// Checks bases from highest to lowest so an ID is reduced by the largest base it reaches.
        /// For example 20015 gives 15, 35007 gives 7 and 10003 gives 3. Anything below IOS_ID is
        /// returned unchanged.
        /// </summary>
        public int GetDisplayZoneID(ushort zoneID)
        {
            if (zoneID >= ANDROID_XIAOMI_ID)
            {
                return zoneID - ANDROID_XIAOMI_ID;
            }

            if (zoneID >= ANDROID_TENCENT_ID)
            {
                return zoneID - ANDROID_TENCENT_ID;
            }

            if (zoneID >= ANDROID_ID)
            {
                return zoneID - ANDROID_ID;
            }

            if (zoneID >= IOS_ID)
            {
                return zoneID - IOS_ID;
            }

            return zoneID;
        }

        /// <summary>
        /// Rounds the display number of the highest zone ID up to the next multiple of 10 and
        /// divides by 10. For example 23 gives 30, then 3 groups. An exact multiple such as 20 also
        /// gives 30, and ShowServer skips the empty group this yields.
        /// </summary>
        private int GetServerGroupCount()
        {
            if (m_allServerList.Count == 0)
            {
                return 0;
            }

            CServerCfg lastServerCfg = m_allServerList[m_allServerList.Count - 1];
            int lastZoneId = GetDisplayZoneID(lastServerCfg.m_wZoneID);
            lastZoneId += 10 - (lastZoneId % 10);
            return lastZoneId / 10;
        }

        /// <summary>
        /// Group n covers display numbers 10n-9 through 10n; group 2, for example, matches 11 to
        /// 20. Servers from different bases can share a group because only the display number is
        /// compared.
        /// </summary>
        public List<CServerCfg> GetServerList(int groupIndex)
        {
            int beginId = groupIndex * 10 - 10 + 1;
            int endId = groupIndex * 10;
            return m_allServerList.FindAll(x => GetDisplayZoneID(x.m_wZoneID) >= beginId && GetDisplayZoneID(x.m_wZoneID) <= endId);
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers' changes affect this manager.
        /// </summary>
        public List<CServerCfg> GetAllServer()
        {
            return m_allServerList;
        }

        public List<CServerCfg> GetPromotionServerList()
        {
            return m_promotionServerList;
        }

        public string AnnouncementTitle
        {
            get { return CoreProxy.GetGameCore().ServerCfgMgr.AnnouncementTitle; }
        }

        public string AnnouncementContent
        {
            get { return CoreProxy.GetGameCore().ServerCfgMgr.AnnouncementContent; }
        }

        public string MaintainTitle
        {
            get { return CoreProxy.GetGameCore().ServerCfgMgr.MaintainTitle; }
        }

        public string MaintainContent
        {
            get { return CoreProxy.GetGameCore().ServerCfgMgr.MaintainContent; }
        }

        /// <summary>
        /// Checks a saved config against the current configs by zone ID. An unknown zone gives a
        /// freshly constructed CServerCfg. A changed IP or port gives the current config. Otherwise
        /// the passed object is returned as it is.
        /// </summary>
        public CServerCfg ValidateServer(CServerCfg cfg)
        {
            CServerCfgMgr serverCfgMgr = CoreProxy.GetGameCore().ServerCfgMgr;
            SortedDictionary<ushort, CServerCfg> serverCfgs = serverCfgMgr.GetAllServerCfg();
            if (!serverCfgs.ContainsKey(cfg.m_wZoneID))
            {
                Logger.LogWarning("zone id is invalid, return null server cfg");
                return new CServerCfg();
            }

            CServerCfg validCfg = serverCfgs[cfg.m_wZoneID];
            if (validCfg.m_strIP != cfg.m_strIP || validCfg.m_wPort != cfg.m_wPort)
            {
                Logger.LogWarning("ip or port is changed, return modified server");
                return validCfg;
            }

            return cfg;
        }

        /// <summary>
        /// Prefers the last-login server. Otherwise it picks at random from the promoted servers,
        /// or from all servers when no server is promoted.
        /// </summary>
        public CServerCfg GetDefaultServer()
        {
            if (m_lastLoginServer != null)
            {
                return m_lastLoginServer;
            }

            List<CServerCfg> promotions = m_promotionServerList;
            if (m_promotionServerList.Count == 0)
            {
                promotions = m_allServerList;
            }

            long tick = System.DateTime.Now.Ticks;
            // Seeds Unity's random generator by ORing the low and high 32 bits of the current tick
            // count.
            Random.seed = (int)(tick & 0xffffffffL) | (int)(tick >> 32);
            int index = Random.Range(0, promotions.Count);
            return promotions[index];
        }

        public CServerCfg LastLoginServer
        {
            get { return m_lastLoginServer; }
            // Saves the zone ID so that the next Init restores this server. A null value would
            // fail on the member access.
            set
            {
                m_lastLoginServer = value;
                PlayerPrefs.SetInt("LoginServer", m_lastLoginServer.m_wZoneID);
            }
        }

        /// <summary>
        /// UI state shared between ShowServer and the click handlers. It is valid only while the
        /// picker is open, and CloseUI clears the root and the callback.
        /// </summary>
        GameObject m_uiRoot = null;
        LuaFunction m_onSelectServer = null;
        List<AccountBriefInfo> m_accountBriefInfo = null;

        public void ShowServer(string root, List<AccountBriefInfo> accountBriefInfo, LuaFunction onSelectServer)
        {
            // Must come first: every later Find and every handler resolves paths under m_uiRoot.
            m_uiRoot = Client.UIProxy.AttachtUI(root);
            m_onSelectServer = onSelectServer;
            m_accountBriefInfo = accountBriefInfo;

            GameObject btnClose = m_uiRoot.transform.Find("Title/Close_bn").gameObject;
            Client.UIProxy.RegisterClickEvent(btnClose, CloseUI);

            GameObject btnRecommend = m_uiRoot.transform.Find("Servicer_Final/Servicer").gameObject;
            GameObject btnRecommendText = btnRecommend.transform.Find("Text").gameObject;
            if (m_lastLoginServer == null)
            {
                Client.UIProxy.SetLabelText(btnRecommendText, string.Empty);
            }
            else
            {
                Client.UIProxy.SetLabelText(btnRecommendText, MultiLang.GetTextF("{0:D3}服 {1}", GetDisplayZoneID(m_lastLoginServer.m_wZoneID), m_lastLoginServer.m_strName));
                // Naming the button with the zone ID lets OnServerClick parse it back into a
                // server lookup.
                btnRecommend.name = m_lastLoginServer.m_wZoneID.ToString();
                Client.UIProxy.RegisterClickEvent(btnRecommend, OnServerClick);
            }

            GameObject grdGroup = m_uiRoot.transform.Find("Servicer_List/Scroll View/Grid").gameObject;
            GameObject btnMyServer = m_uiRoot.transform.Find("Servicer_List/Scroll View/Grid/Servicer_My").gameObject;
            // The "my" tab is shown only when there is at least one account brief.
            if (null != m_accountBriefInfo && m_accountBriefInfo.Count > 0)
            {
                btnMyServer.SetActive(true);
                btnMyServer.name = "my";
                Client.UIProxy.RegisterClickEvent(btnMyServer, OnServerGroupClick);
            }
            else
            {
                btnMyServer.SetActive(false);
            }

            // The existing group button becomes the "promotion" tab and also serves as the
            // template for cloned numbered groups.
            GameObject btnGroup = m_uiRoot.transform.Find("Servicer_List/Scroll View/Grid/Servicer_Group").gameObject;
            btnGroup.name = "promotion";
            Client.UIProxy.RegisterClickEvent(btnGroup, OnServerGroupClick);
            // Counts down so the highest groups are added first. Each clone is named by its group
            // index, which OnServerGroupClick parses with int.Parse.
            for (int i = GetServerGroupCount(); i > 0; i--)
            {
                List<CServerCfg> serverList = GetServerList(i);
                if (serverList.Count <= 0)
                {
                    continue;
                }

                GameObject obj = Object.Instantiate(btnGroup) as GameObject;
                Client.UIProxy.AddItemToGrid(obj, grdGroup);
                obj.name = i.ToString();
                Client.UIProxy.RegisterClickEvent(obj, OnServerGroupClick);
                GameObject text = obj.transform.Find("Text").gameObject;
                // The label spans the display numbers of the first and last server actually
                // present in the group, not the nominal 10n-9 to 10n range.
                Client.UIProxy.SetLabelText(text, MultiLang.GetTextF("{0:D3}--{1:D3}服", GetDisplayZoneID(serverList[0].m_wZoneID), GetDisplayZoneID(serverList[serverList.Count - 1].m_wZoneID)));
            }

            // Opens the "my" tab by default when it was enabled above; otherwise opens the
            // promotion tab. Each call also fills the panel straight away.
            if (btnMyServer.activeInHierarchy)
            {
                Client.UIProxy.SetToggleSelected(btnMyServer, true);
                OnServerGroupClick(btnMyServer);
            }
            else
            {
                Client.UIProxy.SetToggleSelected(btnGroup, true);
                OnServerGroupClick(btnGroup);
            }

            Client.UIProxy.GridRepositionNow(grdGroup);
        }

        /// <summary>
        /// Fills the account panel by reusing existing grid children in order and cloning child 0
        /// when it runs out. Surplus children are then removed.
        /// </summary>
        private void ShowAccountInfo(List<AccountBriefInfo> accountInfo, GameObject root)
        {
            root.SetActive(true);
            GameObject grdServer = root.transform.Find("Scroll View/Grid").gameObject;
            int itemCount = grdServer.transform.childCount;
            if (0 == itemCount)
            {
                Logger.LogError("Server List UI error.");
                return;
            }

            int index = 0;
            GameObject template = grdServer.transform.GetChild(index).gameObject;
            // Child 0 is the template. It is hidden here and reactivated only if it is reused as
            // the first item, so an empty result leaves it hidden.
            template.SetActive(false);
            foreach (var info in accountInfo)
            {
                // Accounts whose birth zone is not in m_allServerList are skipped, including cross
                // zones removed by Init. They use no slot and don't advance index.
                var serverCfg = m_allServerList.Find(x => x.m_wZoneID == info.m_wBirthZoneID);
                if (null == serverCfg)
                {
                    continue;
                }

                GameObject obj = null;
                if (index < itemCount)
                {
                    obj = grdServer.transform.GetChild(index).gameObject;
                }
                else
                {
                    obj = Object.Instantiate(template) as GameObject;
                    Client.UIProxy.AddItemToGrid(obj, grdServer);
                }

                obj.SetActive(true);
                GameObject labelName = obj.transform.Find("Title/Player_Name").gameObject;
                Client.UIProxy.SetLabelText(labelName, info.m_strAccountName);
                GameObject iconRoot = obj.transform.Find("Player_Head").gameObject;
                GameObject icon = null;
                // The head widget is attached once and reused on later refreshes.
                if (iconRoot.transform.childCount == 0)
                {
                    icon = Client.UIProxy.AttachtUI("UI/Widget/Player_Head", iconRoot);
                }
                else
                {
                    icon = iconRoot.transform.GetChild(0).gameObject;
                }

                Data.IconItem iconItem = Data.IconTable.Instance.GetIcon((int)info.m_dwHeadImageID);
                if (null != iconItem)
                {
                    GameObject goIcon = icon.transform.Find("Head").gameObject;
                    Client.UIProxy.SetTexture(goIcon, iconItem.Name);
                }

                GameObject labelLevel = icon.transform.Find("Level/Number").gameObject;
                Client.UIProxy.SetLabelText(labelLevel, info.m_wLevel.ToString());
                GameObject lableServer = obj.transform.Find("Text").gameObject;
                Client.UIProxy.SetLabelText(lableServer, MultiLang.GetTextF("{0:D3}服 {1}", GetDisplayZoneID(serverCfg.m_wZoneID), serverCfg.m_strName));
                // Named with the birth zone ID so that OnServerClick selects that server.
                obj.name = info.m_wBirthZoneID.ToString();
                Client.UIProxy.RegisterClickEvent(obj, OnServerClick);
                index++;
            }

            // Destroys children beyond those used, from the end. Mathf.Max(index, 1) always keeps
            // child 0 as the template for the next refresh.
            for (int i = itemCount - 1; i >= Mathf.Max(index, 1); i--)
            {
                Object.Destroy(grdServer.transform.GetChild(i).gameObject);
            }

            Client.UIProxy.GridRepositionNow(grdServer);
        }

        /// <summary>
        /// Works like ShowAccountInfo, reusing and cloning rows from child 0, but for server
        /// configs. It also shows the "New" marker and sets a title.
        /// </summary>
        private void ShowServerGroup(List<CServerCfg> serverList, string title, GameObject root)
        {
            root.SetActive(true);
            GameObject labelTitle = root.transform.Find("Title/Text").gameObject;
            Client.UIProxy.SetLabelText(labelTitle, title);
            GameObject grdServer = root.transform.Find("Grid").gameObject;
            int itemCount = grdServer.transform.childCount;
            if (0 == itemCount)
            {
                Logger.LogError("Server List UI error.");
                return;
            }

            int index = 0;
            GameObject template = grdServer.transform.GetChild(index).gameObject;
            template.SetActive(false);
            foreach (var serverCfg in serverList)
            {
                GameObject obj = null;
                if (index < itemCount)
                {
                    obj = grdServer.transform.GetChild(index).gameObject;
                }
                else
                {
                    obj = Object.Instantiate(template) as GameObject;
                    Client.UIProxy.AddItemToGrid(obj, grdServer);
                }

                obj.SetActive(true);
                GameObject text = obj.transform.Find("Text").gameObject;
                Client.UIProxy.SetLabelText(text, MultiLang.GetTextF("{0:D3}服 {1}", GetDisplayZoneID(serverCfg.m_wZoneID), serverCfg.m_strName));
                GameObject goNew = obj.transform.Find("New").gameObject;
                goNew.SetActive(serverCfg.m_bNewServer);
                obj.name = serverCfg.m_wZoneID.ToString();
                Client.UIProxy.RegisterClickEvent(obj, OnServerClick);
                index++;
            }

            for (int i = itemCount - 1; i >= Mathf.Max(index, 1); i--)
            {
                Object.Destroy(grdServer.transform.GetChild(i).gameObject);
            }

            // With no servers, child 0 was never reactivated, so it stays hidden.
            if (serverList.Count == 0)
            {
                template.SetActive(false);
            }

            Client.UIProxy.GridRepositionNow(grdServer);
        }

        /// <summary>
        /// A non-null obj means the close button was clicked, and only then is the callback run,
        /// with no argument. OnBackClick and OnServerClick pass null, so the callback is not run
        /// here on those paths.
        /// </summary>
        private void CloseUI(GameObject obj)
        {
            Object.Destroy(m_uiRoot);
            m_uiRoot = null;
            if (null != obj)
            {
                m_onSelectServer.Call();
            }
            m_onSelectServer = null;
        }

        /// <summary>
        /// Returns whether the picker was open and has now been closed, without running the
        /// selection callback.
        /// </summary>
        public bool OnBackClick()
        {
            if (null != m_uiRoot)
            {
                CloseUI(null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides what to show from the clicked object's name. "promotion" shows the promoted
        /// servers and "my" shows the accounts. Any other name must be a group index, which also
        /// shows Servicer_Final and hides bg03 the other way round.
        /// </summary>
        private void OnServerGroupClick(GameObject obj)
        {
            GameObject goTeam = m_uiRoot.transform.Find("Servicer_Team").gameObject;
            GameObject goList = m_uiRoot.transform.Find("Servicer").gameObject;
            GameObject goFinal = m_uiRoot.transform.Find("Servicer_Final").gameObject;
            GameObject goBg = m_uiRoot.transform.Find("bg03").gameObject;
            // Both panels are hidden first, so only the one chosen below is visible.
            goTeam.SetActive(false);
            goList.SetActive(false);
            if (obj.name == "promotion")
            {
                goFinal.SetActive(true);
                goBg.SetActive(false);
                ShowServerGroup(m_promotionServerList, MultiLang.GetText("推荐服务器"), goList);
            }
            else if (obj.name == "my")
            {
                goFinal.SetActive(true);
                goBg.SetActive(false);
                ShowAccountInfo(m_accountBriefInfo, goTeam);
            }
            else
            {
                goFinal.SetActive(false);
                goBg.SetActive(true);
                int groupIndex = int.Parse(obj.name);
                List<CServerCfg> serverList = GetServerList(groupIndex);
                // Indexes the first and last entries, so the group must be non-empty. ShowServer
                // only creates buttons for non-empty groups.
                string title = MultiLang.GetTextF("服务器 {0:D3}--{1:D3}服", GetDisplayZoneID(serverList[0].m_wZoneID), GetDisplayZoneID(serverList[serverList.Count - 1].m_wZoneID));
                ShowServerGroup(serverList, title, goList);
            }
        }

        /// <summary>
        /// Parses the zone ID from the object's name and looks it up among the kept servers. It
        /// runs the callback before CloseUI, because CloseUI clears m_onSelectServer.
        /// </summary>
        private void OnServerClick(GameObject obj)
        {
            ushort zoneID = ushort.Parse(obj.name);
            CServerCfg cfg = m_allServerList.Find(x => x.m_wZoneID == zoneID);
            m_onSelectServer.Call(cfg);
            CloseUI(null);
        }
    }
}
