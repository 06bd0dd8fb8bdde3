/*
 * Client-side store of the player's shop state. It holds the saved shop data passed to Init and
 * keeps its own per-shop update timestamps. From that data plus the shop, goods and item config
 * tables it answers UI queries about shop contents, remaining time, VIP-locked shops and notice
 * dots. Requests go out through CallRpc or SendProtocol, while UpdateShopBag, HandleShopListChange
 * and UpdateShopBagItem rewrite the stored data in place. Init must run first, because nearly
 * every method reads m_roCore or m_oShopBagDBData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;
namespace GameCore
{
    public class CShopBag
    {
        CCore m_roCore = null;
        /// <summary>
        /// Saved shop data passed to Init. Most methods read and change its m_oShopTypes map, keyed
        /// by shop type ID, directly instead of copying it.
        /// </summary>
        private ShopBagDBData m_oShopBagDBData;
        /// <summary>
        /// Seconds timestamp of the last local update for each shop type. Init seeds it,
        /// UpdateShopBag refreshes it, and _IsToTimeUpdateShopGoods reads it.
        /// </summary>
        private Dictionary<UInt16, uint> m_oMapShopUpdateTime = new Dictionary<ushort, uint>();
        /// <summary>
        /// IDs of config shop types flagged as theme shops, filled in Init in ascending key order.
        /// GetNextThemeShop indexes into it by day.
        /// </summary>
        private List<UInt16> m_oThemeShopID = new List<ushort>();
        /// <summary>
        /// Shop type of the latest newly added VIP-locked shop, set by HandleShopListChange. It
        /// starts at 0 and is otherwise changed only through the NewSpecialShopWaitNotify setter.
        /// </summary>
        private UInt16 m_wNewSpecialShopWaitNotify = 0;
        public CShopBag()
        {
             
        }
        ~CShopBag()
        {
            m_roCore = null;
        }

        private UInt32 m_dwStartServerDay = 0;
        public UInt32 StartServerDay
        {
            get { return m_dwStartServerDay; }
            set { m_dwStartServerDay = value; }
        }

        /// <summary>
        /// Stores the core and the saved data, gives every saved shop type a timestamp, and records
        /// the theme shop IDs from config. Always returns true.
        /// </summary>
        public bool Init(ShopBagDBData stItemBagData,
                                    CCore roCore)
        {
            m_roCore = roCore;
            m_oShopBagDBData = stItemBagData;

            //单独保存的商店时间记录
            CSecTime oSectime = CSecTime.GetCurTime();
            // Entries that already exist are kept, so only shop types without a timestamp get the
            // current time.
            foreach (var item in m_oShopBagDBData.m_oShopTypes)
            {
                if (!m_oMapShopUpdateTime.ContainsKey(item.Key))
                {
                    m_oMapShopUpdateTime.Add(item.Key, oSectime.GetTimeSec());
                }
            }

            // The config map is sorted, so m_oThemeShopID ends up in ascending shop type order.
            SortedDictionary<UInt16, SShopTypeConf> oTheShopType = m_roCore.TableMgr.ShopTable.GetAllSShopTypeConf();
            foreach (var item in oTheShopType)
            {
                if (item.Value.m_bIsThemeShop)
                {
                    m_oThemeShopID.Add(item.Key);
                }
            }
            return true;
        }

        /// <summary>
        /// Asks the server to open a shop type. The CallRpc result is not passed back to the
        /// caller, and the two refresh and buy senders below behave the same way.
        /// </summary>
        public void SendOpenShopReq(UInt16 wShopTypeID)
        {
            ShopOpenReqArg req = new ShopOpenReqArg();
            req.m_wShopTypeID = wShopTypeID;
            if (!m_roCore.CallRpc((UInt32)ERpcCmd.ERPC_OPEN_SHOP_REQ, req))
            {
                return;
            }
        }
        public void SendRefreshShopGoodsReq(UInt16 wShopTypeID)
        {
            RefreshShopReqArg req = new RefreshShopReqArg();
            req.m_wShopTypeID = wShopTypeID;
            if (!m_roCore.CallRpc((UInt32)ERpcCmd.ERPC_REFRESH_SHOP_GOODS_REQ, req))
            {
                return;
            }
        }
        public void SendShopBuyGoodsReq(UInt16 wShopTypeID, UInt16 wGoodsID, Byte btPosition)
        {
            ShopBuyItemReqArg req = new ShopBuyItemReqArg();
            req.m_wShopTypeID = wShopTypeID;
            req.m_wGoodsID = wGoodsID;
            req.m_btPosition = btPosition;
            if (!m_roCore.CallRpc((UInt32)ERpcCmd.ERPC_SHOP_BUY_GOODS_REQ, req))
            {
                return;
            }
        }

        /// <summary>
        /// Stores the data under the theme shop ID already saved in the shop data, not under an ID
        /// passed in.
        /// </summary>
        public bool UpdateThemeShopGoods(ShopTypeDBData stShopTypeData)
        {
            return UpdateShopBag(m_oShopBagDBData.m_wThemeShopID, stShopTypeData);
        }
        /// <summary>
        /// Inserts or replaces the shop's data and stamps its update time with the rough server
        /// time, and always returns true. Unlike HandleShopListChange, it also refreshes
        /// m_oMapShopUpdateTime.
        /// </summary>
        public bool UpdateShopBag(UInt16 wShopTypeID,//m_oShopBagDBData.m_oShopTypes
                                    ShopTypeDBData stShopTypeData)    
        {
            if (m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
            {
                m_oShopBagDBData.m_oShopTypes[wShopTypeID] = stShopTypeData;
            }
            else
            {
                m_oShopBagDBData.m_oShopTypes.Add(wShopTypeID, stShopTypeData);
            }

            UInt32 dwCurTimeSec = m_roCore.GetRoughCurrentServerTime();
            if (m_oMapShopUpdateTime.ContainsKey(wShopTypeID))
            {
                m_oMapShopUpdateTime[wShopTypeID] = dwCurTimeSec;
            }
            else
            {
                m_oMapShopUpdateTime.Add(wShopTypeID, dwCurTimeSec);
            }

            return true;
        }

        //处理增加或删除商品货架。
        public void HandleShopListChange(UInt16 wShopTypeID, bool bAdd, ShopTypeDBData oGoodsToSell)
        {
            if (bAdd)
            {
                // Only a shop type that was absent before can become the pending notice, so
                // replacing an existing shelf never sets it. A later VIP-locked addition
                // overwrites an earlier pending one.
                if (!m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
                {
                    m_oShopBagDBData.m_oShopTypes.Add(wShopTypeID, oGoodsToSell);
                    if (IsSpecialShop(wShopTypeID))
                    {
                        m_wNewSpecialShopWaitNotify = wShopTypeID;
                    }
                }
                else
                {
                    m_oShopBagDBData.m_oShopTypes[wShopTypeID] = oGoodsToSell;
                }
            }
            else if(m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
            {
                // Removing a shop type that isn't stored does nothing, and its timestamp in
                // m_oMapShopUpdateTime is left in place.
                m_oShopBagDBData.m_oShopTypes.Remove(wShopTypeID);
            }
        }
        public UInt16 NewSpecialShopWaitNotify
        {
            get { return m_wNewSpecialShopWaitNotify; }
            set { m_wNewSpecialShopWaitNotify = value; }
        }

        /// <summary>
        /// Decrements the remaining buy count of the goods at btPos. Returns false if the shop
        /// isn't stored or btPos is past the end; for example, with 6 goods btPos 5 succeeds and
        /// btPos 6 returns false.
        /// </summary>
        public bool UpdateShopBagItem(UInt16 wShopTypeID, Byte btPos)
        {
            if (!m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
            {
                return false;
            }
            ShopTypeDBData stShopData = m_oShopBagDBData.m_oShopTypes[wShopTypeID];
            if (stShopData.m_oShopGoods.Count() > btPos)
            {
                stShopData.m_oShopGoods[btPos].m_wBuyCount--;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the shop type has config but no entry in m_oMapShopUpdateTime.
        /// GetShopToShow uses the result to decide whether to send an open request.
        /// </summary>
        private bool _IsToTimeUpdateShopGoods(UInt16 wShopTypeID)
        {
            SShopTypeConf stShopTypeConf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(wShopTypeID);
            if (null == stShopTypeConf)
            {
                return false;
            }
            UInt32 dwTimeSec = m_roCore.GetRoughCurrentServerTime();
            DateTime dt = CSecTime.ToDateTime(dwTimeSec);
            if (false == m_oMapShopUpdateTime.ContainsKey(wShopTypeID))
            {
                return true;
            }
            UInt32 dwTime = m_oMapShopUpdateTime[wShopTypeID];
            DateTime dtPre = CSecTime.ToDateTime(dwTime);
            if (dt.Hour != dtPre.Hour)
            {
                return false;
            }
            return false;
        }
        /// <summary>
        /// Stops at the first stored shop type that IsSpecialShop accepts, and returns false for an
        /// empty map.
        /// </summary>
        public bool IsContainSpecialShop()
        {
            foreach (var item in m_oShopBagDBData.m_oShopTypes)
            {
                if (this.IsSpecialShop(item.Key))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A shop counts as special when its config VIP requirement is above the account's current
        /// VIP level, and a shop type without config never counts. Example: a requirement of 3 is
        /// special at VIP 2 but not at VIP 3.
        /// </summary>
        public bool IsSpecialShop(UInt16 wShopTypeID)
        {
            SShopTypeConf conf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(wShopTypeID);
            if (conf != null && conf.m_btVipLevelReq > m_roCore.Account.GetVipLevel())
            {
                return true;
            }
            return false;
        }

        //获取VIP等级达不到的商店
        public List<UInt16> GetSpecialShopList()
        {
            // Applies the same test as IsSpecialShop to every stored shop type, in the map's
            // enumeration order.
            List<UInt16> shoplist = new List<ushort>();

            foreach (var item in m_oShopBagDBData.m_oShopTypes)
            {
                SShopTypeConf conf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(item.Key);
                if (conf != null && conf.m_btVipLevelReq > m_roCore.Account.GetVipLevel())
                {
                    shoplist.Add(item.Key);
                }
            }
            return shoplist;
        }

        /// <summary>
        /// Returns a new list of the stored shop type IDs, so callers can change it without
        /// touching the map.
        /// </summary>
        public List<UInt16> GetShopList()
        {
            List<UInt16> shoplist = new List<ushort>();

            foreach (var item in m_oShopBagDBData.m_oShopTypes)
            {
                shoplist.Add(item.Key);
            }
            return shoplist;
        }

        /// <summary>
        /// 获取刷新购买的最大次数
        /// </summary>
        public UInt16 GetMaxRefreshCount(UInt16 wShopTypeID)
        {
            // A shop type without config reports 0 refreshes.
            SShopTypeConf conf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(wShopTypeID);
            if (null != conf)
            {
                return conf.m_wRefreshCount;
            }
            return 0;
        }

        /// <summary>
        /// Returns the stored object itself, so any change the caller makes changes the saved data.
        /// Returns null when the shop type isn't stored.
        /// </summary>
        public ShopTypeDBData GetShopData(UInt16 wShopTypeID)
        {
            if (m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
            {
                return m_oShopBagDBData.m_oShopTypes[wShopTypeID];
            }
            return null;
        }

        /// <summary>
        /// Pairs each stored goods entry with its goods config and item config, in stored position
        /// order. An unknown shop type gives an empty list and sends no request. Every stored goods
        /// ID must exist in the goods table, because conf is dereferenced without a null check.
        /// </summary>
        public List<CShopGoods> GetShopToShow(UInt16 wShopTypeID)
        {
            List<CShopGoods> shoplist = new List<CShopGoods>();

            if (!m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopTypeID))
            {
                return shoplist;
            }

            ShopTypeDBData data = m_oShopBagDBData.m_oShopTypes[wShopTypeID];
            for (int i = 0; i < data.m_oShopGoods.Count; i++)
            {
                ShopGoodsData goodsdata = data.m_oShopGoods[i];
                SShopGoodsConf conf = m_roCore.TableMgr.ShopGoodsTable.GetSShopGoodsConf(goodsdata.m_wGoodsID);

                ItemConf itemconf = m_roCore.ItemTableMgr.GetItem(conf.m_dwItemID);

                CShopGoods sg = new CShopGoods(goodsdata, conf, itemconf); 
                shoplist.Add(sg);
            }

            // Reached only for a stored shop type. It asks the server to open the shop when
            // _IsToTimeUpdateShopGoods returns true.
            if (_IsToTimeUpdateShopGoods(wShopTypeID))
            {
                this.SendOpenShopReq(wShopTypeID);
            }

            return shoplist;
        }

        /// <summary>
        /// Builds the full config catalogue for a shop type, not the player's stored shelf. It
        /// takes every goods config whose m_wShopTypeID matches, in ascending goods ID order, and
        /// wraps each one around fresh goods data with only the ID set.
        /// </summary>
        public List<CShopGoods> GetShopGoods(UInt16 wShopTypeID)
        {
            List<CShopGoods> shoplist = new List<CShopGoods>();

            SortedDictionary<UInt16, SShopGoodsConf> tempdic = m_roCore.TableMgr.ShopGoodsTable.GetAllSShopGoodsConf();
            foreach (KeyValuePair<UInt16, SShopGoodsConf> item in tempdic)
            {
                SShopGoodsConf conf = item.Value;
                if (conf.m_wShopTypeID == wShopTypeID)
                {
                    ItemConf itemconf = m_roCore.ItemTableMgr.GetItem(conf.m_dwItemID);

                    ShopGoodsData goodsdata = new ShopGoodsData();
                    goodsdata.m_wGoodsID = item.Key;
                    CShopGoods sg = new CShopGoods(goodsdata, conf, itemconf);
                    shoplist.Add(sg);
                }
            }
            return shoplist;
        }

        public UInt16 GetThemeShopID()
        {
            return m_oShopBagDBData.m_wThemeShopID;
        }

        /// <summary>
        /// Predicts the theme shops for the next three days by cycling through m_oThemeShopID with
        /// the account's m_dwAbsoluteDayFromCreate; each pair is (shop type ID, days ahead).
        /// Example: day 7 with three theme shops gives indices 8%3=2, 9%3=0 and 10%3=1. At least
        /// one theme shop must have been found in Init, because Count is the divisor.
        /// </summary>
        public List<KeyValuePair<UInt16, UInt16>> GetNextThemeShop()
        {
            List<KeyValuePair<UInt16, UInt16>> themelist = new List<KeyValuePair<ushort, ushort>>();
            UInt32 day = (uint)m_roCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate;
            int index = (int)((day + 1) % m_oThemeShopID.Count);
            themelist.Add(new KeyValuePair<UInt16, UInt16>(m_oThemeShopID[index], 1));
            index = (int)((day + 2) % m_oThemeShopID.Count);
            themelist.Add(new KeyValuePair<UInt16, UInt16>(m_oThemeShopID[index], 2));
            index = (int)((day + 3) % m_oThemeShopID.Count);
            themelist.Add(new KeyValuePair<UInt16, UInt16>(m_oThemeShopID[index], 3));
            return themelist;
        }

        //检查商品是否已经全部卖完，避免导致无休止的自动刷新请求
        public bool IsShopSoldOut(UInt16 wShopID)
        {
            // A missing config, missing stored data or an empty goods list all count as sold out.
            // The shop is not sold out while any goods still has a buy count above 0.
            SShopTypeConf conf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(wShopID);
            if (null == conf)
            {
                return true;
            }

            if (!m_oShopBagDBData.m_oShopTypes.ContainsKey(wShopID))
            {
                return true;
            }

            List<ShopGoodsData> goodslist = m_oShopBagDBData.m_oShopTypes[wShopID].m_oShopGoods;
            for (int i = 0; i < goodslist.Count; i++)
            {
                if (goodslist[i].m_wBuyCount > 0)
                {
                    return false;
                }
            }

            return true;
        }

        //获取商店显示剩余时间
        public UInt32 GetShopLastTime(UInt16 wShopID)
        {
            // Remaining seconds are the living time times 60, minus the seconds since the last
            // auto update, floored at 0. The result is 0 when config or data is missing. Example:
            // a living time of 30 gives 1800, and an update 600 s ago leaves 1200.
            SShopTypeConf conf = m_roCore.TableMgr.ShopTable.GetSShopTypeConf(wShopID);
            if (null == conf)
            {
                return 0;
            }

            ShopTypeDBData data = GetShopData(wShopID);
            if (null == data)
            {
                return 0;
            }

            // Int64 lets an expired shop's value go negative before the clamp instead of wrapping
            // around as an unsigned number.
            Int64 lRemain = (Int64)conf.m_wLivingTime * 60 - ((Int64)m_roCore.GetRoughCurrentServerTime() - (Int64)data.m_dwLastAutoUpdateTime);
            return lRemain > 0 ? (UInt32)lRemain : 0u;
        }

        //更新前端玩家最近一次打开神秘商品的时间
        public void UpdateLastOpenThemeShop(UInt16 wShopID, UInt32 dwLastOpenShop)
        {
            // Inserts or replaces the last open time for any shop ID. CanThemeShopNotice and
            // CanBlackMarketNotice compare against these values.
            if (m_oShopBagDBData.m_oLastOpenShop.ContainsKey(wShopID))
            {
                m_oShopBagDBData.m_oLastOpenShop[wShopID] = dwLastOpenShop;
            }
            else
            {
                m_oShopBagDBData.m_oLastOpenShop.Add(wShopID, dwLastOpenShop);
            }
        }

        /// <summary>
        /// True when the current theme shop has no recorded open time, or was last opened before
        /// the most recent 05:00 boundary, so the notice shows once per 05:00-to-05:00 day. The
        /// three CSecTime getters are used as the hour, minute and second of the day.
        /// </summary>
        public bool CanThemeShopNotice()
        {
            UInt32 dwLastShopTime = 0;
            CSecTime sectime = m_roCore.GetRoughCurrentServerSecTime();
            UInt32 dwDay = (UInt32)m_roCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate;

            // Before 05:00 the boundary is yesterday's 05:00, found as the time to the next 05:00
            // minus 24 h. Example at 03:20:10: 1×3600 + 39×60 + 60−10 = 5990 s reaches 05:00:00,
            // and then 86400 is subtracted.
            if (sectime.GetAbsoluteHoursAfterDay() < 5)
            {
                dwLastShopTime = sectime.GetTimeSec() +
                    (5 - sectime.GetAbsoluteHoursAfterDay() - 1) * 3600 +
                    (60 - sectime.GetAbsoluteMinutesAfterHour() - 1) * 60 +
                    60 - sectime.GetAbsoluteSecondsAfterMinute() -
                    24 * 3600;
            }
            else
            {
                // From 05:00 on, the boundary is today's 05:00. Example at 14:30:15: subtract
                // 9×3600 + 30×60 + 15 = 34215 s.
                dwLastShopTime = sectime.GetTimeSec() -
                     (sectime.GetAbsoluteHoursAfterDay() - 5) * 3600 -
                     sectime.GetAbsoluteMinutesAfterHour() * 60 -
                     sectime.GetAbsoluteSecondsAfterMinute();
            }

            UInt16 wThemeShopID = GetThemeShopID();
            if (!m_oShopBagDBData.m_oLastOpenShop.ContainsKey(wThemeShopID))
            {
                return true;
            }

            // The comparison is strict, so an open at exactly 05:00:00 already counts as this
            // day's open and suppresses the notice.
            if (dwLastShopTime>m_oShopBagDBData.m_oLastOpenShop[wThemeShopID])
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the black-market shop is stored and was never opened, or was auto-updated
        /// after its last recorded open. False when no such shop type exists in config or in the
        /// player's data.
        /// </summary>
        public bool CanBlackMarketNotice()
        {
            // The shop type chosen is the config entry with a positive m_wApprearNeedTili. If
            // several qualify, the last one in ascending key order wins, and 0 means none was
            // found.
            UInt16 BlackMarketID = 0;
            SortedDictionary<UInt16, SShopTypeConf> dic = m_roCore.TableMgr.ShopTable.GetAllSShopTypeConf();
            foreach (var item in dic)
            {
                if (item.Value.m_wApprearNeedTili > 0)
                {
                    BlackMarketID = item.Key;
                }
            }
            if (BlackMarketID == 0)
            {
                return false;
            }

            if (!m_oShopBagDBData.m_oShopTypes.ContainsKey(BlackMarketID))
            {
                return false;
            }

            if (!m_oShopBagDBData.m_oLastOpenShop.ContainsKey(BlackMarketID))
            {
                return true;
            }

            return m_oShopBagDBData.m_oShopTypes[BlackMarketID].m_dwLastAutoUpdateTime > m_oShopBagDBData.m_oLastOpenShop[BlackMarketID];
        }

        /// <summary>
        /// 切换神秘商店
        /// </summary>
        /// <param name="wThemeShopID">神秘商品查看的ID</param>
        public bool ChangeThemeShopReq(UInt16 wThemeShopID)
        {
            PtcC2GReq_ChangeThemeShop protocol = new PtcC2GReq_ChangeThemeShop();
            protocol.m_wThemeShopID = wThemeShopID;
            if (!m_roCore.SendProtocol(protocol))
            {
                return false;
            }
            return true;
        }
    }
}
