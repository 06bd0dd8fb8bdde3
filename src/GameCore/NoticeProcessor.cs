/*
 * Keeps a tree of red-dot notice nodes, each found by a string key made of a notice type name and
 * an index. Every ancestor's NoticeValue stays equal to the number of lit nodes beneath it. Init
 * builds the fixed nodes from the notice tag table, adds per-hero, seven-day and VIP package
 * subtrees, then evaluates every notice once. Each Update method asks a game subsystem reached
 * through the core whether a condition holds and routes the answer to SetNotice or CancelNotice,
 * which walk up the parent chain adjusting counts. Gold, item and yuanbao changes only raise
 * flags; their recomputation runs the next time a node is fetched through GetNoticeNode or
 * GetNoticeNode2.
 */
using System.Collections.Generic;
using GameCore;
using core.ativity;

namespace GameCore
{
    /// <summary>
    /// Init must run before any other call. Until then the dictionary is empty, so every Set,
    /// Cancel and lookup finds no node and either does nothing or returns null.
    /// </summary>
    public class NoticeProcessor
    {
        private bool m_bGetNoticeNodeFlag;

        /// <summary>
        /// Source of every condition check and every config table used below; assigned once in the
        /// constructor.
        /// </summary>
        private CCore m_pCore;
        /// <summary>
        /// Holds every node, keyed by the notice type name followed by the decimal index, so
        /// NOTICE_TYPE_SKILL for hero 1001 becomes NOTICE_TYPE_SKILL1001. Parent links live on the
        /// nodes themselves; this map is only for lookup.
        /// </summary>
        private Dictionary<string, NoticeNode> m_oNoticeNodeDict = new Dictionary<string, NoticeNode>();

        /// <summary>
        /// Dirty flags raised by OnGoldChange, OnItemChange and OnYuanBaoChange, and cleared by the
        /// matching OnReal methods after their recomputation runs inside GetNoticeNode2.
        /// </summary>
        public bool m_bGoldChange;
        public bool m_bItemChange;
        public bool m_bYuanBaoChange;

        public NoticeProcessor(CCore pCore)
        {
            // Only stores the core; no nodes exist until Init is called.
            this.m_pCore = pCore;
        }

        public void Init()
        {
            // Iteration follows ascending tag key order, and the parent lookup sees only nodes
            // already inserted. A tag whose parent has a larger key, or whose parent type is never
            // listed, gets a null parent and becomes a root.
            SortedDictionary<ushort, NoticeTagConf> oDict = this.m_pCore.TableMgr.NoticeTagTable.GetAllNoticeTagConf();
            foreach (KeyValuePair<ushort, NoticeTagConf> oPair in oDict)
            {
                // Tag nodes always use index 0, which is the index the parameterless Set, Cancel,
                // UpdateNotice and HasNotice calls look up. Dictionary.Add throws on a repeated
                // key, so each notice type can appear only once in the table.
                NoticeNode oNoticeNode = _InsertNoticeNode(GetNoticeNode3(oPair.Value.m_eParentNoticeType, 0), oPair.Value.m_eNoticeType, 0);
            }

            // The hero, seven-day and VIP subtrees hang under tag nodes, so they must be built
            // after the loop above. Each returns without inserting anything if its parent tag is
            // missing.
            _InitAllHeros();
            _InitSevenDaysPackage();
            _InitBuyVipPackage();

            // Runs last because Set and Cancel silently do nothing for nodes that do not exist
            // yet.
            _UpdateNotice();
        }

        private void _InitAllHeros()
        {
            // Every role in the role table is considered here, not just the ones the account owns.
            SortedDictionary<uint, RoleItem> dict = this.m_pCore.RoleTableMgr.GetAllHeros();
            foreach (KeyValuePair<uint, RoleItem> kvPair in dict)
            {
                // Owned heroes get the full development subtree. Unowned heroes get a single
                // calling node, unless the role row is marked HideWithUncall, in which case they
                // get no node at all.
                if (this.m_pCore.GetAccount().GetSingleHero(kvPair.Key) != null)
                {
                    InsertHero(kvPair.Value.ID);
                }
                else if (!kvPair.Value.HideWithUncall)
                {
                    _InsertHeroCalling(kvPair.Value.ID);
                }
            }
        }

        private void _InitSevenDaysPackage()
        {
            // Without the activity tag node the whole seven-day subtree is skipped, and the later
            // per-day updates find no nodes to change.
            NoticeNode oParentNode = GetNoticeNode3(ENoticeType.NOTICE_TYPE_ACITVITY, 0);
            if (oParentNode == null)
            {
                return;
            }

            // Days 1 to 7 double as the node index, matching the day loop in UpdateActivityNotice.
            // Each day node therefore counts how many of its four child notices are lit.
            for (uint dwDay = 1; dwDay <= 7; dwDay++)
            {
                NoticeNode oSevenDayNode = _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_SEVEN_DAY, dwDay);
                _InsertNoticeNode(oSevenDayNode, ENoticeType.NOTICE_TYPE_THEME1_TASK, dwDay);
                _InsertNoticeNode(oSevenDayNode, ENoticeType.NOTICE_TYPE_THEME2_TASK, dwDay);
                _InsertNoticeNode(oSevenDayNode, ENoticeType.NOTICE_TYPE_DAILY_BENEFIT, dwDay);
                _InsertNoticeNode(oSevenDayNode, ENoticeType.NOTICE_TYPE_BUY_PACKAGE, dwDay);
            }
        }

        private void _InitBuyVipPackage()
        {
            // Without the VIP tag node no package nodes exist, and UpdateVipPackageNotice then
            // finds nothing to set.
            NoticeNode oParentNode = GetNoticeNode3(ENoticeType.NOTICE_TYPE_VIP, 0);
            if (oParentNode == null)
            {
                return;
            }

            SortedDictionary<byte, VipTableCfg> dict = this.m_pCore.TableMgr.VipTable.GetAllVipTableCfg();
            foreach (KeyValuePair<byte, VipTableCfg> kvPair in dict)
            {
                // The byte VIP level widens to the uint index, so level 3 yields key
                // NOTICE_TYPE_VIP_PACKAGE3, the same key UpdateVipPackageNotice sets and cancels.
                _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_VIP_PACKAGE, kvPair.Key);
            }
        }

        /// <summary>
        /// Creates an unlit node with a zero count and links it to the parent, which may be null
        /// for a root. The parent's count is not touched, so a node only counts once a later Update
        /// lights it. Add throws if this type and index pair is already present.
        /// </summary>
        private NoticeNode _InsertNoticeNode(NoticeNode oParentNode, ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            NoticeNode oNode = new NoticeNode();
            oNode.ParentNode = oParentNode;
            this.m_oNoticeNodeDict.Add(eNoticeType.ToString() + dwIndexID.ToString(), oNode);
            return oNode;
        }

        // 初始化所有提示
        private void _UpdateNotice()
        {
            // Evaluates every notice once after the tree is built. Per-hero notices are reached
            // through UpdateAllHerosNotice, which only visits owned heroes.
            UpdateMailNotice();
            UpdateLotteryGoldNotice();
            UpdateLotteryYuanbaoNotice();
            UpdateLotterySwordTombNotice();
            UpdateSignNotice();
            UpdateMainTaskNotice();
            UpdateDailyTaskNotice();
            UpdateActivityNotice();
            UpdateGateBoxNotice();
            UpdateEliteGateBoxNotice();
            UpdateArenaNotice();
            UpdateAllHerosNotice();
            UpdateHeroCallingNotice();
            UpdateBiaoCheNotice();
            UpdateThemeShopNotice();
            UpdateRechargeActivityNotice();
            UpdateLimitTimeLevelUpNotice();
            UpdatePackageNotice();
            UpdateGuildNotice();
            UpdateTaoHuaNotice();
            UpdateHundredsTowers();
            UpdateBlackMarketNotice();
            UpdateVipPackageNotice();
            UpdateFestivalExchange();
            UpdateLevelReward();
            SetLimitLevelGoodsNotice();
        }

        public void UpdatePrivateChat(bool set)
        {
            // Chat notice types have no case in _CheckOpenFeature, so they can always be lit.
            if (set)
            {
                SetNotice(ENoticeType.NOTICE_TYPE_CHAT_PRIVATE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_CHAT_PRIVATE);
            }
        }

        public void UpdateGuildChat(bool set)
        {
            if (set)
            {
                SetNotice(ENoticeType.NOTICE_TYPE_CHAT_GUILD);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_CHAT_GUILD);
            }
        }

        /// <summary>
        /// This gate is applied only by SetNotice. A locked feature keeps its notices from
        /// lighting, but CancelNotice skips the check so they can still be cleared. Types with no
        /// case pass as opened.
        /// </summary>
        private bool _CheckOpenFeature(ENoticeType eNoticeType)
        {
            switch (eNoticeType)
            {
                case ENoticeType.NOTICE_TYPE_EQUIP:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_EQUIP).isOpened;
                case ENoticeType.NOTICE_TYPE_EVOLUTION:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_STAR).isOpened;
                case ENoticeType.NOTICE_TYPE_SKILL:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_SKILL_LEVELUP).isOpened;
                case ENoticeType.NOTICE_TYPE_KUNGFU:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_WUXUE).isOpened;
                case ENoticeType.NOTICE_TYPE_MAIN_TASK:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_TASK).isOpened;
                case ENoticeType.NOTICE_TYPE_DAILY_TASK:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_DAILY_TASK).isOpened;
                case ENoticeType.NOTICE_TYPE_YOKE_SKILL:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_QINGYUAN).isOpened;
                case ENoticeType.NOTICE_TYPE_LOTTERY_GOLD_FREE:
                case ENoticeType.NOTICE_TYPE_LOTTERY_YUANBAO_FREE:
                    // Both free lottery notices share the recruitment feature, and the two sword
                    // tomb notices share the weapon feature.
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_RECRUITMENT).isOpened;
                case ENoticeType.NOTICE_TYPE_SWORDTOMB_LOTTERY:
                case ENoticeType.NOTICE_TYPE_SWORDTOMB_FREE:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_WEAPON).isOpened;
                case ENoticeType.NOTICE_TYPE_GATE_BOX:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_CHAPTER_BOX).isOpened;
                case ENoticeType.NOTICE_TYPE_TAOHUA:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_TAOHUA).isOpened;
                case ENoticeType.NOTICE_TYPE_HUNDREDS_TOWERS:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_HUNDREDS_TOWERS).isOpened;
                case ENoticeType.NOTICE_TYPE_ARENA:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_LUNJIAN).isOpened;
                case ENoticeType.NOTICE_TYPE_BIAOCHE:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_YABIAO).isOpened;
                case ENoticeType.NOTICE_TYPE_ENCHANT:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_ENCHANT).isOpened;
                case ENoticeType.NOTICE_TYPE_MERIDIAN:
                    return this.m_pCore.Account.IsFeatureOpened(EOpenFeature.FEATURE_MERIDIAN).isOpened;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Called when a feature opens. A SetNotice refused by _CheckOpenFeature while the feature
        /// was locked is not remembered, so the affected notices are recomputed here. Features with
        /// no case do nothing.
        /// </summary>
        public void UpdateOpenFeature(EOpenFeature eOpenFeature)
        {
            switch (eOpenFeature)
            {
                case EOpenFeature.FEATURE_EQUIP:
                // Refining opening also re-runs the equip notices, though the equip notice itself
                // is gated only by the equip feature.
                case EOpenFeature.FEATURE_REFINING:
                    UpdateAllEquipNotice();
                    break;
                case EOpenFeature.FEATURE_WUXUE:
                    UpdateAllKungfuNotice();
                    break;
                case EOpenFeature.FEATURE_SKILL_LEVELUP:
                    UpdateAllSkillNotice();
                    break;
                case EOpenFeature.FEATURE_STAR:
                    UpdateAllEvolutionNotice();
                    break;
                case EOpenFeature.FEATURE_TASK:
                    UpdateMainTaskNotice();
                    break;
                case EOpenFeature.FEATURE_DAILY_TASK:
                    UpdateDailyTaskNotice();
                    break;
                case EOpenFeature.FEATURE_RECRUITMENT:
                    UpdateLotteryGoldNotice();
                    UpdateLotteryYuanbaoNotice();
                    break;
                case EOpenFeature.FEATURE_WEAPON:
                    UpdateLotterySwordTombNotice();
                    break;
                case EOpenFeature.FEATURE_CHAPTER_BOX:
                    UpdateGateBoxNotice();
                    UpdateEliteGateBoxNotice();
                    break;
                case EOpenFeature.FEATURE_TAOHUA:
                    UpdateTaoHuaNotice();
                    break;
                case EOpenFeature.FEATURE_HUNDREDS_TOWERS:
                    UpdateHundredsTowers();
                    break;
                case EOpenFeature.FEATURE_QINGYUAN:
                    UpdateAllYokeSkillNotice();
                    break;
                case EOpenFeature.FEATURE_LUNJIAN:
                    UpdateArenaNotice();
                    break;
                case EOpenFeature.FEATURE_YABIAO:
                    UpdateBiaoCheNotice();
                    break;
                case EOpenFeature.FEATURE_ENCHANT:
                    UpdateAllEnchantNotice();
                    break;
                case EOpenFeature.FEATURE_MERIDIAN:
                    UpdateAllMeridianNotice();
                    break;
            }
        }

        // 更新某英雄影响的提示，如技能/装备/心法
        public void UpdateHeroNotice(uint dwHeroID)
        {
            // Suit state is refreshed by several of these calls as well as by the final one.
            // Sublimate is refreshed only indirectly, through UpdateEnchantNotice.
            UpdateSkillNotice(dwHeroID);
            UpdateEvolutionNotice(dwHeroID);
            UpdateEquipNotice(dwHeroID);
            UpdateKungfuNotice(dwHeroID);
            UpdateHeroLevelUpNotice(dwHeroID);
            UpdateYokeSkillNotice(dwHeroID);
            UpdateEnchantNotice(dwHeroID);
            UpdateMeridianNotice(dwHeroID);
            UpdateSuitNotice(dwHeroID);
        }

        // 插入新英雄，创建结点
        public void InsertHero(uint dwHeroID)
        {
            // Needs the all-heroes tag node; without it the hero gets no nodes. A second call for
            // the same hero throws from Dictionary.Add. The new nodes start unlit until the hero's
            // Update methods run.
            NoticeNode oParentNode = GetNoticeNode3(ENoticeType.NOTICE_TYPE_ALL_HEROS, 0);
            if (oParentNode == null)
            {
                return;
            }

            NoticeNode oHeroNode = _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_ONE_HERO, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_KUNGFU, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_SKILL, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_EQUIP, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_EVOLUTION, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_HERO_LEVEL, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_YOKE_SKILL, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_ENCHANT, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_MERIDIAN, dwHeroID);
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_SUIT, dwHeroID);
            // The hero node's count becomes the number of these ten child notices that are
            // currently lit.
            _InsertNoticeNode(oHeroNode, ENoticeType.NOTICE_TYPE_SUBLIMATE, dwHeroID);
        }

        private void _InsertHeroCalling(uint dwHeroID)
        {
            // Calling nodes sit directly under the all-heroes node beside the owned hero nodes, so
            // lit calling notices add to its count too.
            NoticeNode oParentNode = GetNoticeNode3(ENoticeType.NOTICE_TYPE_ALL_HEROS, 0);
            if (oParentNode == null)
            {
                return;
            }

            _InsertNoticeNode(oParentNode, ENoticeType.NOTICE_TYPE_HERO_CALLING, dwHeroID);
        }

        /// <summary>
        /// Lights one node and adds one to each ancestor. Example: if hero 1001's skill node is
        /// dark and the all-heroes node holds 2, setting it gives the skill node 1, the hero node
        /// one more, and the all-heroes node 3.
        /// </summary>
        public void SetNotice(ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            if (!_CheckOpenFeature(eNoticeType))
            {
                return;
            }

            NoticeNode oNode = GetNoticeNode3(eNoticeType, dwIndexID);
            // An already-lit node returns early, so repeated calls never count twice, and a
            // missing node is ignored. The test is NoticeValue > 0, so a parent whose count is
            // already raised by its children cannot be lit on its own this way.
            if (oNode == null || oNode.NoticeValue > 0)
            {
                return;
            }

            // The node is pinned to 1 rather than incremented, which keeps the single decrement
            // per ancestor in CancelNotice in balance.
            oNode.NoticeValue = 1;
            while (oNode.ParentNode != null)
            {
                oNode = oNode.ParentNode;
                oNode.NoticeValue++;
            }
        }

        public void CancelNotice(ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            // Mirror of SetNotice without the feature gate. An unlit or missing node is ignored;
            // otherwise the node drops to 0 and each ancestor loses one.
            NoticeNode oNode = GetNoticeNode3(eNoticeType, dwIndexID);
            if (oNode == null || oNode.NoticeValue == 0)
            {
                return;
            }

            // Only the path above this node is adjusted; lit children below it keep their own
            // values.
            oNode.NoticeValue = 0;
            while (oNode.ParentNode != null)
            {
                oNode = oNode.ParentNode;
                oNode.NoticeValue--;
            }
        }

        /// <summary>
        /// Shared helper for the later notices. It only addresses index 0.
        /// </summary>
        private void UpdateNotice(ENoticeType type, bool result)
        {
            if (result) SetNotice(type);
            else CancelNotice(type);
        }

        public NoticeNode GetNoticeNode(ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            // Public lookup by enum. It goes through GetNoticeNode2, so any pending gold, item and
            // yuanbao recomputation runs first.
            return GetNoticeNode2(eNoticeType.ToString(), dwIndexID);
        }

        /// <summary>
        /// 得到某个icon红点
        /// noticeType 为对应icon的SceneName
        /// </summary>
        public NoticeNode GetNoticeNode2(string noticeType, uint dwIndexID = 0)
        {
            // Refreshes the account's home hero list before any node is read, when both the core
            // and the account exist.
            if (this.m_pCore != null && this.m_pCore.Account != null)
            {
                this.m_pCore.Account.CreateHomeHeroIDList();
            }
            // Deferred work from the dirty flags runs here, in the order gold, item, then yuanbao.
            // If several flags are set, UpdateAllHerosNotice runs once per flag. Recomputing
            // before the lookup means the returned node already reflects those changes.
            OnRealGoldChange();
            OnRealItemChange();
            OnRealYuanBaoChange();
            return GetNoticeNode4(noticeType, dwIndexID);
        }

        public NoticeNode GetNoticeNode4(string noticeType, uint dwIndexID = 0)
        {
            // Builds the same key as the concatenation in _InsertNoticeNode, so string and enum
            // lookups agree. Unknown keys return null. Unlike GetNoticeNode2, this never flushes
            // the dirty flags.
            string oKey = string.Format("{0}{1}", noticeType, dwIndexID);
            if (m_oNoticeNodeDict.ContainsKey(oKey))
            {
                return m_oNoticeNodeDict[oKey];
            }
            return null;
        }
        public NoticeNode GetNoticeNode3(ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            // This is the internal lookup used by Set, Cancel, HasNotice and the inserts.
            // Bypassing GetNoticeNode2 keeps those calls from triggering the flag flush.
            return GetNoticeNode4(eNoticeType.ToString(), dwIndexID);
        }

        public bool HasNotice(ENoticeType type)
        {
            // Reads the index-0 node without a null check, so the type must already have been
            // inserted by Init. Any count above 0, whether from the node itself or from its
            // descendants, reads as true.
            return GetNoticeNode3(type, 0).NoticeValue > 0;
        }

        public void RemoveNode(ENoticeType eNoticeType, uint dwIndexID = 0)
        {
            // Cancelling before removal takes this node's contribution off its ancestors. Removing
            // first would leave their counts too high, with no node left to cancel.
            this.CancelNotice(eNoticeType, dwIndexID);
            this.m_oNoticeNodeDict.Remove(eNoticeType.ToString() + dwIndexID.ToString());
        }

        public void OnGoldChange()
        {
            // Only flags the change. The hero and calling recomputation waits until the next
            // GetNoticeNode2 call, so many gold changes in a row cost one pass.
            this.m_bGoldChange = true;
        }

        public void OnItemChange()
        {
            // Item changes are batched the same way as gold changes and are applied in
            // OnRealItemChange.
            this.m_bItemChange = true;
        }

        public void OnYuanBaoChange()
        {
            // Yuanbao changes are batched the same way and are applied in OnRealYuanBaoChange.
            this.m_bYuanBaoChange = true;
        }

        private void OnRealYuanBaoChange()
        {
            // Yuanbao affects the seven-day activity checks, VIP package affordability and hero
            // development, so all three are recomputed. The flag is cleared only after they run.
            if (this.m_bYuanBaoChange == true)
            {
                UpdateActivityNotice();
                UpdateVipPackageNotice();
                UpdateAllHerosNotice();
                this.m_bYuanBaoChange = false;
            }
        }

        private void OnRealGoldChange()
        {
            // Gold feeds hero development and hero calling, so both are re-evaluated before the
            // flag is cleared.
            if (this.m_bGoldChange == true)
            {
                UpdateAllHerosNotice();
                UpdateHeroCallingNotice();
                this.m_bGoldChange = false;
            }
        }

        private void OnRealItemChange()
        {
            if (this.m_bItemChange == true)
            {
                // Items feed the lotteries, hero development, hero calling and festival exchange,
                // so all of them are re-evaluated in one pass.
                UpdateLotteryGoldNotice();
                UpdateLotteryYuanbaoNotice();
                UpdateLotterySwordTombNotice();
                UpdateAllHerosNotice();
                UpdateHeroCallingNotice();
                UpdateFestivalExchange();
                this.m_bItemChange = false;
            }
        }

        public void UpdateGateBoxNotice()
        {
            // The argument to CanBaoBoxNotice selects the chest kind: false here for normal
            // stages, true in UpdateEliteGateBoxNotice.
            if (this.m_pCore.GetCampaign().CanBaoBoxNotice(false))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_GATE_BOX);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_GATE_BOX);
            }
        }

        public void UpdateEliteGateBoxNotice()
        {
            // The elite chest notice has no case in _CheckOpenFeature, so only the normal gate box
            // notice waits on the chapter box feature.
            if (this.m_pCore.GetCampaign().CanBaoBoxNotice(true))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_ELITE_GATE_BOX);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_ELITE_GATE_BOX);
            }
        }

        public void UpdateAllHerosNotice()
        {
            // Only heroes the account owns are visited. Calling notices for unowned heroes are
            // handled by UpdateHeroCallingNotice.
            foreach (KeyValuePair<uint, HeroInfo> oPair in this.m_pCore.GetAccount().GetAllHero())
            {
                UpdateHeroNotice(oPair.Key);
            }
        }

        public void UpdateHeroCallingNotice()
        {
            SortedDictionary<uint, RoleItem> dict = this.m_pCore.RoleTableMgr.GetAllHeros();
            foreach (KeyValuePair<uint, RoleItem> kvPair in dict)
            {
                // Uses the same ownership and HideWithUncall test as _InitAllHeros, so only heroes
                // that received a calling node at Init are evaluated.
                if (this.m_pCore.GetAccount().GetSingleHero(kvPair.Key) != null || kvPair.Value.HideWithUncall)
                {
                    continue;
                }

                if (this.m_pCore.GetAccount().HeroDevelop.CanHeroCallingNotice(kvPair.Key))
                {
                    SetNotice(ENoticeType.NOTICE_TYPE_HERO_CALLING, kvPair.Key);
                }
                else
                {
                    CancelNotice(ENoticeType.NOTICE_TYPE_HERO_CALLING, kvPair.Key);
                }
            }
        }

        public void UpdateActivityNotice()
        {
            // Covers days 1 to 7, the same indices built by _InitSevenDaysPackage. Each of the
            // four checks lights or clears one child of that day's node.
            for (uint dwDay = 1; dwDay <= 7; dwDay++)
            {
                UpdateDailyBenefit(dwDay);
                UpdateThemeTask1(dwDay);
                UpdateThemeTask2(dwDay);
                UpdateBuyPackage(dwDay);
            }
        }

        public void UpdateDailyBenefit(uint dwDay)
        {
            // The account decides per day whether the benefit can be claimed. The day number is
            // also the node index, so day 3 maps to key NOTICE_TYPE_DAILY_BENEFIT3.
            if (this.m_pCore.Account.CanDailyBenefitNotice(dwDay))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_DAILY_BENEFIT, dwDay);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_DAILY_BENEFIT, dwDay);
            }
        }

        public void UpdateThemeTask1(uint dwDay)
        {
            if (this.m_pCore.Account.CanThemeTask1Notice(dwDay))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_THEME1_TASK, dwDay);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_THEME1_TASK, dwDay);
            }
        }

        public void UpdateThemeTask2(uint dwDay)
        {
            if (this.m_pCore.Account.CanThemeTask2Notice(dwDay))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_THEME2_TASK, dwDay);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_THEME2_TASK, dwDay);
            }
        }

        public void UpdateBuyPackage(uint dwDay)
        {
            if (this.m_pCore.Account.CanBuyPackageNotice(dwDay))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_BUY_PACKAGE, dwDay);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_BUY_PACKAGE, dwDay);
            }
        }

        public void UpdateMainTaskNotice()
        {
            // Main and daily task notices share TaskBag.CanTaskNotice and differ only in the task
            // type passed.
            if (this.m_pCore.GetAccount().TaskBag.CanTaskNotice(ETaskType.TASK_TYPE_MAIN))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_MAIN_TASK);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_MAIN_TASK);
            }
        }

        public void UpdateDailyTaskNotice()
        {
            // Lit if a daily task qualifies or CanDailyTaskActivityNotice is true; either
            // condition alone is enough.
            if (this.m_pCore.GetAccount().TaskBag.CanTaskNotice(ETaskType.TASK_TYPE_DAILY) || this.m_pCore.Account.TaskBag.CanDailyTaskActivityNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_DAILY_TASK);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_DAILY_TASK);
            }
        }

        public void UpdateSignNotice()
        {
            if (this.m_pCore.GetAccount().CanSignNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SIGN);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SIGN);
            }
        }

        public void UpdateLotteryGoldNotice()
        {
            // At set time this is gated by the recruitment feature in _CheckOpenFeature.
            if (this.m_pCore.GetAccount().CanGoldLotteryNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_LOTTERY_GOLD_FREE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_LOTTERY_GOLD_FREE);
            }
        }

        public void UpdateLotteryYuanbaoNotice()
        {
            if (this.m_pCore.GetAccount().CanYuanbaoLotteryNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_LOTTERY_YUANBAO_FREE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_LOTTERY_YUANBAO_FREE);
            }
        }

        public void UpdateLotterySwordTombNotice()
        {
            // Only the free sword tomb notice is refreshed here. NOTICE_TYPE_SWORDTOMB_LOTTERY
            // appears only in the feature gate.
            if (this.m_pCore.GetAccount().CanSwordTombLotteryNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SWORDTOMB_FREE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SWORDTOMB_FREE);
            }
        }

        public void UpdateMailNotice()
        {
            if (this.m_pCore.GetAccount().MailBag.CanMailNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_MAIL);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_MAIL);
            }
        }

        public void UpdateArenaNotice()
        {
            if (this.m_pCore.GetAccount().ArenaMgr.CanArenaNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_ARENA);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_ARENA);
            }
        }

        public void UpdateBiaoCheNotice()
        {
            // Lit if any of three escort conditions holds. The checks short-circuit, so later ones
            // run only while the earlier ones are false.
            if (this.m_pCore.GetYaBiao().HasNewArrivedBiaoChe() || this.m_pCore.GetYaBiao().HasNewRobTimes() || this.m_pCore.GetYaBiao().HasNotStartedHero())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_BIAOCHE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_BIAOCHE);
            }
        }

        public void UpdateAllEquipNotice()
        {
            // Re-runs the equip check for every owned hero, for example after the equip or
            // refining feature opens.
            foreach (KeyValuePair<uint, HeroInfo> oPair in this.m_pCore.GetAccount().GetAllHero())
            {
                UpdateEquipNotice(oPair.Key);
            }
        }

        public void UpdateEquipNotice(uint dwHeroID)
        {
            // Equipment can affect the suit notice, so suit state is refreshed after equip state.
            if (this.m_pCore.GetAccount().HeroDevelop.CanEquipNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_EQUIP, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_EQUIP, dwHeroID);
            }
            UpdateSuitNotice(dwHeroID);
        }

        public void UpdateAllKungfuNotice()
        {
            foreach (KeyValuePair<uint, HeroInfo> oPair in this.m_pCore.GetAccount().GetAllHero())
            {
                UpdateKungfuNotice(oPair.Key);
            }
        }

        public void UpdateKungfuNotice(uint dwHeroID)
        {
            // Gated at set time by the WUXUE feature. Suit state is refreshed afterwards, as for
            // equipment.
            if (this.m_pCore.GetAccount().HeroDevelop.CanKungfuNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_KUNGFU, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_KUNGFU, dwHeroID);
            }
            UpdateSuitNotice(dwHeroID);
        }

        public void UpdateAllEvolutionNotice()
        {
            foreach (KeyValuePair<uint, HeroInfo> oPair in this.m_pCore.GetAccount().GetAllHero())
            {
                UpdateEvolutionNotice(oPair.Key);
            }
        }

        public void UpdateEvolutionNotice(uint dwHeroID)
        {
            // Evolution does not touch the suit notice, unlike the equip, kungfu, skill, enchant
            // and meridian updates.
            if (this.m_pCore.GetAccount().HeroDevelop.CanEvolutionNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_EVOLUTION, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_EVOLUTION, dwHeroID);
            }
        }

        public void UpdateHeroLevelUpNotice(uint dwHeroID)
        {
            // No feature gate applies to hero level notices, so they can light as soon as the hero
            // node exists.
            if (this.m_pCore.GetAccount().HeroDevelop.CanHeroLevelUp(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_HERO_LEVEL, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_HERO_LEVEL, dwHeroID);
            }
        }

        public void UpdateAllSkillNotice()
        {
            foreach (KeyValuePair<uint, HeroInfo> oPair in this.m_pCore.GetAccount().GetAllHero())
            {
                UpdateSkillNotice(oPair.Key);
            }
        }

        public void UpdateSkillNotice(uint dwHeroID)
        {
            // Gated at set time by the skill level-up feature. Suit state is refreshed afterwards.
            if (this.m_pCore.GetAccount().HeroDevelop.CanSkillNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SKILL, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SKILL, dwHeroID);
            }
            UpdateSuitNotice(dwHeroID);
        }

        public void UpdateAllYokeSkillNotice()
        {
            foreach (KeyValuePair<uint, HeroInfo> oPair in this.m_pCore.GetAccount().GetAllHero())
            {
                UpdateYokeSkillNotice(oPair.Key);
            }
        }

        public void UpdateYokeSkillNotice(uint dwHeroID)
        {
            // Gated at set time by the QINGYUAN feature.
            if (this.m_pCore.GetAccount().HeroDevelop.CanYokeSkillNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_YOKE_SKILL, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_YOKE_SKILL, dwHeroID);
            }
        }

        public void UpdateSuitNotice(uint dwHeroID)
        {
            // Called from most per-hero updates, so it can run several times within one
            // UpdateHeroNotice. Set and Cancel return early when nothing changes, so the repeats
            // leave the counts unchanged.
            if (this.m_pCore.Account.HeroDevelop.CanSuitNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SUIT, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SUIT, dwHeroID);
            }
        }

        public void UpdateThemeShopNotice()
        {
            // The theme shop notice sits at index 0 and has no feature gate.
            if (this.m_pCore.Account.ShopBag.CanThemeShopNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_THEME_SHOP);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_THEME_SHOP);
            }
        }

        public void UpdateRechargeActivityNotice()
        {
            // Grouping call that refreshes each recharge-related notice. The growth entry fans out
            // again to the fund and welfare notices.
            UpdateFirstRechargeNotice();
            UpdateAccumulativeRechargeNotice();
            UpdateMonthCardNotice();
            UpdateBuyTiliNotice();
            UpdateGrowthPlayNotice();
            UpdateZhuanPanNotice();
        }

        public void UpdateFirstRechargeNotice()
        {
            // Needs both a charge package to exist and the account to be able to receive it.
            if (this.m_pCore.Account.HasChargePackage() && this.m_pCore.Account.CanGiveChargePackage())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_FIRST_RECHARGE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_FIRST_RECHARGE);
            }
        }

        public void UpdateAccumulativeRechargeNotice()
        {
            if (this.m_pCore.Account.CanAccumulativeRechargeNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_ACCUMULATIVE_RECHARGE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_ACCUMULATIVE_RECHARGE);
            }
        }

        public void UpdateMonthCardNotice()
        {
            // Either card type being usable is enough to light the notice.
            if (this.m_pCore.Account.CanUseMonthCard() || this.m_pCore.Account.CanUseForeverCard())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_MONTH_CARD);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_MONTH_CARD);
            }
        }

        public void UpdateGrowthPlayNotice()
        {
            UpdateGrowthFundNotice();
            UpdateNationalWelfareNotice();
        }

        public void UpdateGrowthFundNotice()
        {
            // Fund and welfare are separate notices, so the growth group can show either one
            // alone.
            if (this.m_pCore.Account.CanGrowthFundNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_GROWTH_FUND);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_GROWTH_FUND);
            }
        }

        public void UpdateNationalWelfareNotice()
        {
            if (this.m_pCore.Account.CanGetNationalWelfare())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_NATIONAL_WELFARE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_NATIONAL_WELFARE);
            }
        }

        public void UpdateBuyTiliNotice()
        {
            if (this.m_pCore.Account.CanBuyTiliNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_BUY_TILI);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_BUY_TILI);
            }
        }

        public void UpdateZhuanPanNotice()
        {
            if (this.m_pCore.Account.CanZhuanPanNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_ZHUANPAN);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_ZHUANPAN);
            }
        }

        public void UpdateLimitTimeLevelUpNotice()
        {
            // Groups the two limited-time level-up notices: level tasks and fighting grade tasks.
            UpdateLevelTaskNotice();
            UpdateFightingGradeTaskNotice();
        }

        public void UpdateLevelTaskNotice()
        {
            if (this.m_pCore.Account.CanLevelTaskNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_LEVEL_TASK);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_LEVEL_TASK);
            }
        }

        public void UpdateFightingGradeTaskNotice()
        {
            if (this.m_pCore.Account.CanFightingGradeTaskNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_FIGHTINGGRADE_TASK);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_FIGHTINGGRADE_TASK);
            }
        }

        public void UpdatePackageNotice()
        {
            if (this.m_pCore.Account.CanPackageNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_PACKAGE);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_PACKAGE);
            }
        }

        public void UpdateGuildNotice()
        {
            UpdateGuildDynamicNotice();
            UpdateGuildActivityNotice();
        }

        public void UpdateGuildDynamicNotice()
        {
            // Lit while the guild has applicants waiting for approval.
            if (this.m_pCore.GuildProcessor.HasApplierToApprove())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_GUILD_DYNAMIC);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_GUILD_DYNAMIC);
            }
        }

        public void UpdateGuildActivityNotice()
        {
            // Groups the guild activity notices; each one sets or clears its own index-0 node.
            UpdateGuildJiBaiNotice();
            UpdateGuildDefendKaifengNotice();
        }

        public void UpdateGuildJiBaiNotice()
        {
            // The condition is inverted: the notice stays lit until IsConstructedToday returns
            // true, and is then cleared.
            if (this.m_pCore.GuildProcessor.IsConstructedToday() == true)
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_GUILD_JIBAI);
            }
            else
            {
                SetNotice(ENoticeType.NOTICE_TYPE_GUILD_JIBAI);
            }
        }
        
        public void UpdateGuildDefendKaifengNotice()
        {
            // Either a final reward or a special reward being claimable is enough.
            if (this.m_pCore.GuardProcessor.CanGetFinalReward() || this.m_pCore.GuardProcessor.CanGetSpecialReward())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_GUILD_DEFEND_KAIFENG);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_GUILD_DEFEND_KAIFENG);
            }
        }
        
        public void UpdateTaoHuaNotice()
        {
            // At set time this is gated by the TAOHUA feature.
            if (this.m_pCore.GetTaoHua().CanPickAnyBaoBox())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_TAOHUA);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_TAOHUA);
            }
        }

        public void UpdateHundredsTowers()
        {
            // At set time this is gated by the hundreds-towers feature.
            if (this.m_pCore.GetHundredsTowers().CanOpenSomeStarsBox())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_HUNDREDS_TOWERS);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_HUNDREDS_TOWERS);
            }
        }

        public void UpdateBlackMarketNotice()
        {
            // The black market notice has no feature gate.
            if (this.m_pCore.Account.ShopBag.CanBlackMarketNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SHOP_BLACK_MARKET);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SHOP_BLACK_MARKET);
            }
        }

        public void UpdateVipPackageNotice()
        {
            SortedDictionary<byte, VipTableCfg> dict = this.m_pCore.TableMgr.VipTable.GetAllVipTableCfg();
            foreach (KeyValuePair<byte, VipTableCfg> kvPair in dict)
            {
                // All three conditions must hold: VIP level at least the package level,
                // CanBuyVipPackage true, and enough yuanbao for the price. Example: at VIP 4 with
                // 300 yuanbao, a level-2 package priced 200 lights if it is still buyable, while a
                // level-5 package stays dark because 4 < 5.
                if (this.m_pCore.Account.GetVipLevel() >= kvPair.Key && this.m_pCore.Account.CanBuyVipPackage(kvPair.Key) && this.m_pCore.Account.GetYuanBao() >= kvPair.Value.m_dwVipPackagePrice)
                {
                    SetNotice(ENoticeType.NOTICE_TYPE_VIP_PACKAGE, kvPair.Key);
                }
                else
                {
                    CancelNotice(ENoticeType.NOTICE_TYPE_VIP_PACKAGE, kvPair.Key);
                }
            }
        }
        public void UpdateAllEnchantNotice()
        {
            // Re-runs the enchant check for every owned hero after the enchant feature opens.
            foreach (KeyValuePair<uint, HeroInfo> oPair in this.m_pCore.GetAccount().GetAllHero())
            {
                UpdateEnchantNotice(oPair.Key);
            }
        }

        public void UpdateEnchantNotice(uint dwHeroID)
        {
            // Enchanting also affects suit and sublimate, so both are refreshed afterwards. This
            // is the only path by which UpdateHeroNotice refreshes sublimate.
            if (this.m_pCore.GetAccount().HeroDevelop.CanEnchantForNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_ENCHANT, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_ENCHANT, dwHeroID);
            }
            UpdateSuitNotice(dwHeroID);
            UpdateSublimateNotice(dwHeroID);
        }

        public void UpdateAllMeridianNotice()
        {
            foreach (KeyValuePair<uint, HeroInfo> oPair in this.m_pCore.GetAccount().GetAllHero())
            {
                UpdateMeridianNotice(oPair.Key);
            }
        }

        public void UpdateMeridianNotice(uint dwHeroID)
        {
            // Gated at set time by the meridian feature. Suit state is refreshed afterwards.
            if (this.m_pCore.GetAccount().HeroDevelop.CanMeridianForNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_MERIDIAN, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_MERIDIAN, dwHeroID);
            }
            UpdateSuitNotice(dwHeroID);
        }

        public void UpdateFriendNotice()
        {
            // Not part of the Init pass, so the friend notice changes only when a caller invokes
            // this method.
            if (this.m_pCore.FriendProcessor.CanFriendNotice())
            {
                SetNotice(ENoticeType.NOTICE_TYPE_FRIEND);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_FRIEND);
            }
        }

        public void UpdateFestivalExchange()
        {
            // The config comes from the account for each evaluation, and the result starts as
            // true.
            FestivalItemCfg cfg = this.m_pCore.GetAccount().GetSmallFestivalItemCfg();
            bool result = true;
            // Lit only when every required item is held in at least the required amount, so an
            // empty requirement list leaves the result true. Example: needing 5 of one item and 2
            // of another while holding 5 and 1 stops at the second item with false.
            for (int i = 0; i < cfg.m_oNeedItems.Count; i++)
            {
                if (this.m_pCore.Account.ItemBag.GetItemCount(cfg.m_oNeedItems[i].m_dwItemID) < cfg.m_oNeedItems[i].m_wItemDelta)
                {
                    result = false;
                    break;
                }
            }
            UpdateNotice(ENoticeType.NOTICE_TYPE_FESTIVL_EXCHANGE, result);
        }
        public void UpdateLevelReward()
        {
            // Scans the level reward rows for any unlocked level that has not yet been bought.
            var dict = m_pCore.TableMgr.LevelRewardsTable.GetAllLevelRewardsCfg();
            bool canBuyAny = false;
            foreach (var item in dict)
            {
                // Any CanBuy result other than HasBought counts, and the loop stops at the first
                // match. Example: at account level 30 with rows at 10 and 40, where 10 is
                // HasBought, nothing qualifies because 40 is still locked.
                if (m_pCore.Account.GetLevel() >= item.Value.m_wLevel
                    && m_pCore.Account.LevelRewards.CanBuy(item.Value.m_wLevel) != core.ativity.LevelRewards.ErrorCode.HasBought)
                {
                    canBuyAny = true;
                    break;
                }
            }

            UpdateNotice(ENoticeType.NOTICE_TYPE_LEVEL_REWARD, canBuyAny);
        }

        public void SetLimitLevelGoodsNotice()
        {
            // One call both sets and cancels; the boolean from CanBuyAny decides which.
            UpdateNotice(ENoticeType.NOTICE_TYPE_LIMIT_LEVEL_GOODS, m_pCore.Account.LevelGoods.CanBuyAny());
        }

        public bool HasLimitLevelGoodsNotice()
        {
           // Reflects the state last written by SetLimitLevelGoodsNotice and does not re-check the
           // goods.
           return HasNotice(ENoticeType.NOTICE_TYPE_LIMIT_LEVEL_GOODS);
        }

        public void UpdateSublimateNotice(uint dwHeroID)
        {
            // Called from UpdateEnchantNotice rather than directly from UpdateHeroNotice, and not
            // gated by any feature.
            if (this.m_pCore.GetAccount().HeroDevelop.CanSublimateForNotice(dwHeroID))
            {
                SetNotice(ENoticeType.NOTICE_TYPE_SUBLIMATE, dwHeroID);
            }
            else
            {
                CancelNotice(ENoticeType.NOTICE_TYPE_SUBLIMATE, dwHeroID);
            }
        }
    }
}
