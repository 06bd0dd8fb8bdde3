/*
 * Acts as a single shared facade that UI and Lua scripts call for account data, config tables and
 * per-feature processors, all taken from the core singleton on each call, not cached here. Server
 * result messages go to static On* methods; each one looks up the Lua function registered for that
 * message type and calls it with either the whole message or only its return code. The class also
 * keeps hero selection state: the display hero objects, the callable and uncalled hero lists
 * rebuilt by RefreshUncalledHeroData, and an item dictionary filled before a fragment exchange or
 * decompose request is sent. Hero ordering helpers merge owned heroes, table heroes and fragment
 * progress into the lists the UI shows.
 */
using System.Collections.Generic;
using core.message;
using GameCore;
using core.buff;
using core.chat;
using core.common.skill;
using core.friend;
using core.guild;
using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// Provide interface for UI to get account data.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// Shared instance that the static message handlers use to find their Lua callbacks, so
        /// handlers must be registered on this object and not on a new Player.
        /// </summary>
        public static readonly Player Instance = new Player();
        /// <summary>
        /// Holds one handler object per message type; the On* methods cast each stored value to a
        /// LuaFunction before calling it.
        /// </summary>
        Dictionary<MessageType, System.Object> m_luaHandler = new Dictionary<core.message.MessageType, object>();
        public bool isConnected = true;
        public EGameState gameState;
        /// <summary>
        /// Item id to count pairs that are sent by KungfuFragmentExchange and HeroDecompose; being
        /// a SortedDictionary, they are passed in ascending item id order.
        /// </summary>
        private SortedDictionary<uint, ushort> mUseItemDic = new SortedDictionary<uint, ushort>();

        /// <summary>
        /// Scene hero objects whose names must parse as integer hero ids, because PlayDefaultAction
        /// looks each one up by its name.
        /// </summary>
        public List<GameObject> m_kHeroList = new List<GameObject>();
        public List<uint> m_kCampainHeroTeam = new List<uint>();
        /// <summary>
        /// Unowned heroes with enough fragments to call, filled only by RefreshUncalledHeroData.
        /// </summary>
        private List<RoleItem> m_kCallingHeros = new List<RoleItem>();
        /// <summary>
        /// Unowned heroes still short of fragments, each paired with (fragments held, fragments
        /// needed); filled by RefreshUncalledHeroData and sorted by GetUncalledHeroList.
        /// </summary>
        private List<KeyValuePair<RoleItem, KeyValuePair<uint, uint>>> m_kUncalledHeros = new List<KeyValuePair<RoleItem, KeyValuePair<uint, uint>>>();
        private List<EOpenFeature> m_kOpenFeatureList = new List<EOpenFeature>();
        private TianTiScoreLevelCfg m_kTianTiScoreLevelCfg = new TianTiScoreLevelCfg();

        /// <summary>
        /// Returns the stored list itself, so callers that add or remove entries change what every
        /// other reader sees.
        /// </summary>
        public List<EOpenFeature> OpenFeatureList
        {
            get
            {
                return m_kOpenFeatureList;
            }
        }
        public TianTiScoreLevelCfg TianTiScoreLevelCfg
        {
            get
            {
                return m_kTianTiScoreLevelCfg;
            }
            set
            {
                m_kTianTiScoreLevelCfg = value;
            }
        }

        /// <summary>
        /// Adds or replaces the handler for a message type; registering again for the same type
        /// overwrites the old handler, and registering null makes the On* method for that type do
        /// nothing.
        /// </summary>
        public void RegisterLuaHandler(MessageType msgType, System.Object luaHandler)
        {
            if (!m_luaHandler.ContainsKey(msgType)) m_luaHandler.Add(msgType, null);
            m_luaHandler[msgType] = luaHandler;
        }

        /// <summary>
        /// Returns null for unregistered types, which every On* handler checks before calling.
        /// </summary>
        public System.Object  GetLuaHandler(MessageType msgType)
        {
            if (!m_luaHandler.ContainsKey(msgType)) return null;
            return m_luaHandler[msgType];
        }

        /// <summary>
        /// Sends only the error code to Lua; msg must really be a BuyTiLiResultMessage, since a
        /// different type makes the as-cast null and reading ErrCode then throws.
        /// </summary>
        public static void OnBuyTiLiResult(core.message.Message msg)
        {
            ECliRetCode ret = (msg as BuyTiLiResultMessage).ErrCode;
            System.Object luaHandler = Instance.GetLuaHandler(msg.Type);
            if (luaHandler != null)
            {
                LuaInterface .LuaFunction fun = (LuaInterface.LuaFunction)luaHandler;
                fun.Call(ret);
            }
        }

        /// <summary>
        /// Passes the whole message to Lua, so the script reads whatever fields it needs from it.
        /// </summary>
        public static void OnKungfuCompound(core.message.Message msg)
        {
            System.Object luaHandler = Instance.GetLuaHandler(msg.Type);
            if (luaHandler != null)
            {
                LuaInterface.LuaFunction fun = (LuaInterface.LuaFunction)luaHandler;
                fun.Call(msg);
            }
        }

        public static void OnKungfuLevelup(core.message.Message msg)
        {
            System.Object luaHandler = Instance.GetLuaHandler(msg.Type);
            if (luaHandler != null)
            {
                LuaInterface .LuaFunction fun = (LuaInterface.LuaFunction)luaHandler;
                fun.Call(msg);
            }
        }

        /// <summary>
        /// Like OnBuyTiLiResult, passes only the return code; msg must be a LearnKungfuMessage or
        /// the Code read throws.
        /// </summary>
        public static void OnLearnKungFu(core.message.Message msg)
        {
            ECliRetCode ret = (msg as LearnKungfuMessage).Code;
            System.Object luaHandler = Instance.GetLuaHandler(msg.Type);
            if (luaHandler != null)
            {
                LuaInterface.LuaFunction fun = (LuaInterface.LuaFunction)luaHandler;
                fun.Call(ret);
            }
        }

        public static void OnSkillLevelup(core.message.Message msg)
        {
            System.Object luaHandler = Instance.GetLuaHandler(msg.Type);
            if (luaHandler != null)
            {
                LuaInterface .LuaFunction fun = (LuaInterface.LuaFunction)luaHandler;
                fun.Call(msg);
            }
        }

        public static void OnBuySkillPoint(core.message.Message msg)
        {
            System.Object luaHandler = Instance.GetLuaHandler(msg.Type);
            if (luaHandler != null)
            {
                LuaInterface.LuaFunction fun = (LuaInterface.LuaFunction)luaHandler;
                fun.Call(msg);
            }
        }

        public static void OnHeroLevelup(core.message.Message msg)
        {
            System.Object luaHandler = Instance.GetLuaHandler(msg.Type);
            if (luaHandler != null)
            {
                LuaInterface .LuaFunction fun = (LuaInterface.LuaFunction)luaHandler;
                fun.Call(msg);
            }
        }

        public static void OnMailChanged(core.message.Message msg)
        {
            System.Object luaHandler = Instance.GetLuaHandler(msg.Type);
            if (luaHandler != null)
            {
                LuaInterface .LuaFunction fun = (LuaInterface.LuaFunction)luaHandler;
                fun.Call(msg);
            }
        }

        /// <summary>
        /// Passes only Code; if msg is not a HeroEvolutionMessage the cast gives null, and the
        /// failure shows up only when a handler is registered and Code is read.
        /// </summary>
        public static void OnHeroEvolution(core.message.Message msg)
        {
            HeroEvolutionMessage retMessage = msg as HeroEvolutionMessage;
            System.Object luaHandler = Instance.GetLuaHandler(msg.Type);
            if (luaHandler != null)
            {
                LuaInterface.LuaFunction fun = (LuaInterface.LuaFunction)luaHandler;
                fun.Call(retMessage.Code);
            }
        }

        public static void OnEquipRefresh(core.message.Message msg)
        {
            System.Object luaHandler = Instance.GetLuaHandler(msg.Type);
            if (luaHandler != null)
            {
                LuaInterface.LuaFunction fun = (LuaInterface.LuaFunction)luaHandler;
                fun.Call(msg);
            }
        }

        public static void OnHeroCalling(core.message.Message msg)
        {
            System.Object luaHandler = Instance.GetLuaHandler(msg.Type);
            if (luaHandler != null)
            {
                LuaInterface.LuaFunction fun = (LuaInterface.LuaFunction)luaHandler;
                fun.Call(msg);
            }
        }

        /// <summary>
        /// Handles a tap on a hero model: casts a ray from the touch-end point against the "Player"
        /// layer, plays a random display action on the first suitable hit, then queues the default
        /// action after it.
        /// </summary>
        bool IsClicked()
        {
            Vector3 mousePosition = Vector3.zero;
            // Nothing happens without both a finished touch and a main camera.
            if (BRAVANIAInput.GetTouchEnd(out mousePosition.x, out mousePosition.y) && null != Camera.main)
            {
                Ray ray = Camera.main.ScreenPointToRay(mousePosition);

                RaycastHit[] hits = Physics.RaycastAll(ray, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Player"));

                foreach(RaycastHit hit in hits)
                {
                    GameObject go = hit.collider.gameObject;

                    // Objects with fewer than two children are passed over; the name of any object
                    // that gets past this check must be numeric, or Convert.ToInt32 throws.
                    if (go.transform.childCount < 2) continue;
                    HeroInfo heroInfo = GetHeroInfo(System.Convert.ToInt32(go.name));
                    if (heroInfo == null) continue;
                    var action = BRAVANIA.Data.DisplayActionTable.Instance.GetRoleDisplayAction((int)heroInfo.m_dwTemplateID);
                    Animation anim = go.GetComponentInChildren<Animation>();
                    if (anim == null) continue;
                    // A hit whose model is not in its default idle action ends the whole scan and
                    // returns false, so a tap during a running action is ignored rather than tried
                    // on heroes further along the ray.
                    if (!anim.IsPlaying(action.DefaultAction)) break;
                    // One random index picks both the animation and its sound, so AudioList needs
                    // at least as many entries as ActionList; Random.Range with ints excludes the
                    // upper bound, giving 0 to Count-1.
                    int index = Random.Range(0, action.ActionList.Count);
                    anim.CrossFade(action.ActionList[index]);
                    anim.CrossFadeQueued(action.DefaultAction);
                    AudioManager.Instance.Play(action.AudioList[index]);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resets every visible hero in m_kHeroList to its default animation at once; a fade time
        /// of 0 switches instantly instead of blending.
        /// </summary>
        public void PlayDefaultAction()
        {
            int length = m_kHeroList.Count;
            for (int i = 0; i < length; i++)
            {
                GameObject go = m_kHeroList[i];
                // Inactive or disabled heroes are skipped; every remaining object must have an
                // Animation in its children and a name that resolves to an owned hero, as both are
                // dereferenced.
                if (!go.activeInHierarchy) continue;

                Animation anim = go.GetComponentInChildren<Animation>();
                if (!anim.enabled) continue;

                HeroInfo heroInfo = GetHeroInfo(System.Convert.ToInt32(go.name));
                var action = BRAVANIA.Data.DisplayActionTable.Instance.GetRoleDisplayAction((int)heroInfo.m_dwTemplateID);
                if (action.DefaultAction != string.Empty)
                    anim.CrossFade(action.DefaultAction, 0f);
            }
        }

        /// <summary>
        /// Runs only the click check and discards its result.
        /// </summary>
        public void Update()
        {
            IsClicked();
        }

        /// <summary>
        /// A missing type argument (-1) is turned into 4 before the lookup, while
        /// GetLastTeamHeroInfoList passes -1 through unchanged.
        /// </summary>
        public HeroTeamInfo GetLastCampainHeroTeam(int iMapType, int eWuShuangType = -1)
        {
            if (eWuShuangType == -1) eWuShuangType = 4;
            CAccount oAccount = GameCore.CSingletonCore.Instance().Core.GetAccount();
            return oAccount.GetHeroTeamInfo((EMapType)iMapType, eWuShuangType);
        }

        public List<HeroInfo> GetLastTeamHeroInfoList(EMapType eMapType, int eWuShuangType = -1)
        {
            CAccount oAccount = GameCore.CSingletonCore.Instance().Core.GetAccount();
            return HeroTeamInfo2HeroInfoList(oAccount.GetHeroTeamInfo(eMapType, eWuShuangType));
        }

        /// <summary>
        /// Turns the team's hero id list into HeroInfo objects in team order; a null team gives an
        /// empty list, not null.
        /// </summary>
        public List<HeroInfo> HeroTeamInfo2HeroInfoList(HeroTeamInfo heroTeamInfo)
        {
            CAccount account = GameCore.CSingletonCore.Instance().Core.GetAccount();
            List<HeroInfo> retList = new List<HeroInfo>();
            if (heroTeamInfo != null)
            {
                foreach (var heroID in heroTeamInfo.m_oHeros)
                {
                    retList.Add(account.GetSingleHero(heroID));
                }
            }
            return retList;
        }

        public GuildLevelTable GetGuildLevelTable()
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.GuildLevelTable;
        }

        public CAccount GetAccount()
        {
            return GameCore.CSingletonCore.Instance().Core.GetAccount();
        }

        public AccountSummary GetAccountSummary()
        {
            return GetAccount().AccountInfo.m_oAccountSummary;
        }

        public AccountMainData GetAccountMainData()
        {
            return GetAccount().AccountInfo.m_oAccountMainData;
        }

        /// <summary>
        /// Reads global config entry 1 whatever key is passed.
        /// </summary>
        public GlobalCfg GetGlobalConfig(uint key)
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.GlobalTable.GetGlobalCfg(1);
        }

        public LotteryConf GetLotteryConfig(uint key)
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.LotteryTable.GetLotteryConf(key);
        }

        public ItemUseCfg GetItemUseCfg(uint itemID)
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.ItemUseTable.GetItemUseCfg(itemID);
        }

        public ItemConf GetItem(uint itemID)
        {
            return GetItemMgr().GetItem(itemID);
        }

        public uint GetItemCount(uint itemID)
        {
            return GetItemBag().GetItemCount(itemID);
        }

        /// <summary>
        /// Scans the item use table in ascending item id and returns the first item whose use type
        /// is hero evolution and whose numerical value equals heroID; returns null when none
        /// matches.
        /// </summary>
        public ItemConf GetHeroFragmentItem(uint heroID)
        {
            SortedDictionary<uint, ItemUseCfg> itemUseTable = GameCore.CSingletonCore.Instance().Core.TableMgr.ItemUseTable.GetAllItemUseCfg();
            foreach (KeyValuePair<uint, ItemUseCfg> kv in itemUseTable)
            {
                if (kv.Value.m_dwNumerical == heroID && kv.Value.m_eUseType == EItemUseType.EIUT_HERO_EVOLUTION)
                {
                    return GetItem(kv.Key);
                }
            }
            return null;
        }

        /// <summary>
        /// With bCreate set, a hero the account does not own but the role table knows is returned
        /// as a new level 1, star 1 placeholder; the placeholder is only returned, not added to the
        /// account. Without bCreate, or for an unknown role, an unowned hero gives null.
        /// </summary>
        public HeroInfo GetHeroInfo(int iHeroID, bool bCreate = false)
        {
            CAccount account = GameCore.CSingletonCore.Instance().Core.GetAccount();
            HeroInfo heroInfo = account.GetSingleHero((uint)iHeroID);
            if (heroInfo == null && bCreate)
            {
                var item = GetRoleTableMgr().GetRole((uint)iHeroID);
                if (null != item)
                {
                    heroInfo = new HeroInfo();
                    heroInfo.m_wLevel = 1;
                    heroInfo.m_dwTemplateID = (uint)iHeroID;
                    heroInfo.m_wStarLevel = 1;
                }
            }
            return heroInfo;
        }

        public ulong GetGold()
        {
            CAccount account = GameCore.CSingletonCore.Instance().Core.GetAccount();
            return account.GetGold();
        }

        public bool HasHero(uint iHeroID)
        {
            return GameCore.CSingletonCore.Instance().Core.HasHero(iHeroID);
        }

        /// <summary>
        /// Keeps heroes whose level lies in the inclusive range, so min 10 and max 20 keeps levels
        /// 10 and 20 both; order is kept.
        /// </summary>
        public List<HeroInfo> FilterHeroByLevel(List<HeroInfo> heroInfoList, ushort minLevel, ushort maxLevel)
        {
            List<HeroInfo> retList = new List<HeroInfo>();
            foreach (HeroInfo iter in heroInfoList)
            {
                if (iter.m_wLevel >= minLevel && iter.m_wLevel <= maxLevel)
                {
                    retList.Add(iter);
                }
            }
            return retList;
        }

        /// <summary>
        /// Comparer that puts the higher fighting grade first: a left grade of 300 against 500
        /// returns 1, moving the left hero after the right one.
        /// </summary>
        static int FightingComparison(HeroInfo kLHero, HeroInfo kRHero)
        {
            //武将战力排序
            int iLeftHeroFighting = Player.Instance.GetHeroDevelop().GetHeroFightingGradeForU3D(kLHero.m_dwTemplateID);
            int iRightHeroFighting = Player.Instance.GetHeroDevelop().GetHeroFightingGradeForU3D(kRHero.m_dwTemplateID);
            if (iLeftHeroFighting < iRightHeroFighting) return 1;
            else if (iLeftHeroFighting > iRightHeroFighting) return -1;
            else return 0;
        }

        public SkillGroupTable GetSkillGroupTable()
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.SkillGroupTable;
        }

        /// <summary>
        /// The role must exist in the role table, as its Name is read without a null check.
        /// </summary>
        public string GetHeroName(uint iID)
        {
            RoleItem item = GameCore.CSingletonCore.Instance().Core.RoleTableMgr.GetRole(iID);
            return item.Name; 
        }

        public GameCore.RoleTable GetRoleTableMgr()
        {
            return GameCore.CSingletonCore.Instance().Core.RoleTableMgr;
        }

        public HeroDevelop GetHeroDevelop()
        {
            CAccount account = GameCore.CSingletonCore.Instance().Core.GetAccount();
            return account.HeroDevelop;
        }

        public GuildProcessor GetGuildProcessor()
        {
            return GameCore.CSingletonCore.Instance().Core.GuildProcessor;
        }
        /// <summary>
        /// 取得公会守护管理器
        /// </summary>
        /// <returns></returns>
        public core.guild.GuardProcessor GetGuardProcessor()
        {
            return GameCore.CSingletonCore.Instance().Core.GuardProcessor;
        }

        public ChatProcessor GetChatProcessor()
        {
            return GameCore.CSingletonCore.Instance().Core.ChatProcessor;
        }

        /// <summary>
        /// Collects up to four (item id, count) pairs for a refining request; an id of 0 marks an
        /// unused slot and drops its count. Repeating a non-zero id throws, because
        /// SortedDictionary.Add refuses duplicate keys.
        /// </summary>
        public bool EquipRefining(uint dwTemplateID, uint iEquipPart, uint e1, uint num1, uint e2, uint num2, uint e3, uint num3, uint e4, uint num4)
        {
            uint[] itemID = new uint[4];
            SortedDictionary<uint, uint> itemMap = new SortedDictionary<uint, uint>();
            if (e1 > 0)
            {
                itemMap.Add(e1, num1);
            }
            if (e2 > 0)
            {
                itemMap.Add(e2, num2);
            }
            if (e3 > 0)
            {
                itemMap.Add(e3, num3);
            }
            if (e4 > 0)
            {
                itemMap.Add(e4, num4);
            }
            CAccount account = GameCore.CSingletonCore.Instance().Core.GetAccount();
            return account.HeroDevelop.EquipRefining(dwTemplateID, iEquipPart, itemMap);
        }

        public KungfuMgr GetKungfuMgr()
        {
            return GameCore.CSingletonCore.Instance().Core.KungfuMgr;
        }

        public KungfuTable GetKungfuTable()
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.KungfuTable;
        }

        /// <summary>
        /// Treats index as 1-based position in the table's ascending key order: with keys 10, 20,
        /// 30, index 2 gives the entry for key 20. Index 0, a negative index or one past the count
        /// returns null.
        /// </summary>
        public FirstChargeReward GetRechargeCfg(int index)
        {
            SortedDictionary<uint, FirstChargeReward> table = GameCore.CSingletonCore.Instance().Core.TableMgr.FirstChargeRewardTable.GetAllFirstChargeReward();
            int i = 1;
            foreach (KeyValuePair<uint, FirstChargeReward> kv in table)
            {
                if (i == index)
                    return kv.Value;
                i++;
            }
            return null;
        }

        public EquipTable GetEquipTableMgr()
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.EquipTable;
        }

        /// <summary>
        /// For a known equipment id, always returns five entries in fixed order (max HP, physical
        /// attack, magical attack, physical defence, magical defence), including zero values; an
        /// unknown id gives an empty list.
        /// </summary>
        public List<EffectItem> GetEquipEffectItems(uint key)
        {
            List<EffectItem> infoList = new List<EffectItem>();
            EquipCfg equip = GameCore.CSingletonCore.Instance().Core.TableMgr.EquipTable.GetEquipCfg(key);
            if (equip == null)
            {
                return infoList;
            }
            _AddEffectList(infoList, EAttribute.ATTR_MAX_HP, equip.m_dwInitAttrMaxHP);
            _AddEffectList(infoList, EAttribute.ATTR_PHYSICS_ATTACK, equip.m_dwInitAttrPhysicsAttack);
            _AddEffectList(infoList, EAttribute.ATTR_MAGICAL_ATTACK, equip.m_dwInitAttrMagicalAttack);
            _AddEffectList(infoList, EAttribute.ATTR_PHYSICS_DEFENCE, equip.m_dwInitAttrPhysicsDefence);
            _AddEffectList(infoList, EAttribute.ATTR_MAGICAL_DEFENCE, equip.m_dwInitAttrMagicalDefence);
            return infoList;
        }
        private void _AddEffectList(List<EffectItem> oEffectList,EAttribute eAttr,uint dwValue)
        {
            EffectItem item = new EffectItem();
            item.nAttrType = eAttr;
            item.dwEffectValue = dwValue;
            oEffectList.Add(item);
        }

        public int GetHeroFightingCapacity(uint iHeroID)
        {
            CAccount account = GameCore.CSingletonCore.Instance().Core.GetAccount();
            return account.HeroDevelop.GetHeroFightingGrade(iHeroID);
        }

        /// <summary>
        /// Adds up each hero's fighting grade; a null list counts as 0 and an empty list also sums
        /// to 0.
        /// </summary>
        public int GetHeroTeamFightingCapacity(List<uint> heroList)
        {
            if(null == heroList)
            {
                return 0;
            }
            CAccount account = GameCore.CSingletonCore.Instance().Core.GetAccount();
            int fightingCapty = 0;
            for (int i = 0; i < heroList.Count; ++i)
            {
                fightingCapty += account.HeroDevelop.GetHeroFightingGradeForU3D(heroList[i]);
            }

            return fightingCapty;
        }

        /// <summary>
        /// Takes all owned heroes in the order SortHeroByFighting gives and keeps at most the first
        /// four, so an account with three heroes gets a team of three.
        /// </summary>
        public List<uint> GetBestHeroTeam()
        {
            List<uint> myHeroIDList = GetOwnedHeroIDList(EHeroType.EHERO_TYPE_INVALIDE, true);
            if(myHeroIDList.Count > 4)
            {
                myHeroIDList.RemoveRange(4, myHeroIDList.Count - 4);
            }

            return myHeroIDList;
        }

        /// <summary>
        /// Null in gives null out, while an empty list gives an empty list.
        /// </summary>
        public List<uint> HeroInfoList2HeroIDList(List<HeroInfo> heroInfoList)
        {
            if(null == heroInfoList)
            {
                return null;
            }
            List<uint> heroIDList = new List<uint>();
            for(int i = 0; i < heroInfoList.Count; ++i)
            {
                heroIDList.Add(heroInfoList[i].m_dwTemplateID);
            }
            return heroIDList;
        }

        public BuffManager GetBuffManager()
        {
            return GameCore.CSingletonCore.Instance().Core.BuffManager;
        }

        public SkillManager GetSkillManager()
        {
            return GameCore.CSingletonCore.Instance().Core.SkillManager;
        }

        public ItemTable GetItemMgr()
        {
            return GameCore.CSingletonCore.Instance().Core.ItemTableMgr;
        }

        public SkillLevelTable GetSkillLevelMgr()
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.SkillLevelTable;
        }

        public SystemBuyCostTable GetSystemBuyCostTable()
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.SystemBuyCostTable;
        }

        public CItemBag GetItemBag()
        {
            return GameCore.CSingletonCore.Instance().Core.Account.ItemBag;
        }

        public CMailBag GetMailBag()
        {
            return GameCore.CSingletonCore.Instance().Core.Account.MailBag;
        }
        public GameCore.MapCfgTable GetMapMgr()
        {
            return GameCore.CSingletonCore.Instance().Core.MapTableMgr;
        }

        public CRankMgr GetRankMgr()
        {
            return GameCore.CSingletonCore.Instance().Core.Account.RankMgr;
        }

        public GuildConstructRewardTable GetGuildConstructRewardTable()
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.GuildConstructRewardTable;
        }
        public GuildConstructTable GetGuildConstructTable()
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.GuildConstructTable;
        }

        /// <summary>
        /// One output entry per input in the same order, taken straight from the attribute table by
        /// type with no null filtering, unlike GetHeroAttributes.
        /// </summary>
        public List<BRAVANIA.Data.AttributeItem> GetAttributeItem(List<TowersBuffValueInfo> attList)
        {
            List<BRAVANIA.Data.AttributeItem> list = new List<BRAVANIA.Data.AttributeItem>();
            BRAVANIA.Data.AttributeTable attrTable = BRAVANIA.Data.AttributeTable.Instance;
            for (int i = 0; i < attList.Count; ++i)
            {
                list.Add(attrTable.GetItem(attList[i].m_etype));
            }
            return list;
        }

        /// <summary>
        /// Maps each hero id to current HP divided by max HP, where max HP is base plus extra of
        /// the ATTR_MAX_HP attribute; for example 500 HP with base 800 and extra 200 gives 0.5.
        /// </summary>
        public SortedDictionary<uint, float> GetCurrentHeroHPRate(SortedDictionary<uint, uint> hp)
        {
            SortedDictionary<uint, float> retMap = new SortedDictionary<uint, float>();
            foreach(var kv in hp)
            {
                // A hero with no max HP attribute gets no entry here, and if owned it receives 1.0
                // in the loop below.
                List<UIAttribute> attrs = GetHeroAttributes((int)kv.Key);
                for (int i = 0; i < attrs.Count; ++i)
                {
                    if (attrs[i].attrIndex == EAttribute.ATTR_MAX_HP)
                    {
                        retMap.Add(kv.Key, ((float)kv.Value * 1.0f) / (float)(attrs[i].baseValue + attrs[i].extraValue));
                        break;
                    }
                }
            }
            // Owned heroes missing from the input count as full health (1.0), so every owned hero
            // ends up with a rate.
            List<uint> ownedHeroIDList = GetOwnedHeroIDList(EHeroType.EHERO_TYPE_INVALIDE, false);
            for(int i = 0; i < ownedHeroIDList.Count; ++i)
            {
                if(false == retMap.ContainsKey(ownedHeroIDList[i]))
                {
                    retMap.Add(ownedHeroIDList[i], 1.0f);
                }
            }

            return retMap;
        }

        /// <summary>
        /// Changes and returns the passed dictionary itself: each owned hero not yet present is
        /// added with 0 revives, and existing counts stay as they are.
        /// </summary>
        public SortedDictionary<uint, ushort> GetCurrentHeroReviveCount(SortedDictionary<uint, ushort> reviveCount)
        {
            List<uint> ownedHeroIDList = GetOwnedHeroIDList(EHeroType.EHERO_TYPE_INVALIDE, false);
            for (int i = 0; i < ownedHeroIDList.Count; ++i)
            {
                if (false == reviveCount.ContainsKey(ownedHeroIDList[i]))
                {
                    reviveCount.Add(ownedHeroIDList[i], 0);
                }
            }

            return reviveCount;
        }

        /// <summary>
        /// Adds the UI attribute config to a detail attribute so a view can read values and display
        /// settings from one object.
        /// </summary>
        public class UIAttribute : HeroDevelop.DetailAttribute
        {
            public BRAVANIA.Data.AttributeItem config;
            public UIAttribute(HeroDevelop.DetailAttribute detailAttr, BRAVANIA.Data.AttributeItem config) : base(detailAttr)
            {
                this.config = config;
            }
        }

        /// <summary>
        /// Wraps each detail attribute of the hero with its UI config, skipping attributes the
        /// attribute table has no entry for, so the result can be shorter than the detail list.
        /// </summary>
        public List<UIAttribute> GetHeroAttributes(int iHeroID)
        {
            List<HeroDevelop.DetailAttribute> detailAttrs = GetHeroDevelop().GetDetailAttributes(iHeroID);
            List<UIAttribute> uIAttributes = new List<UIAttribute>();
            for (int i = 0; i < detailAttrs.Count; ++i)
            {
                BRAVANIA.Data.AttributeItem config = BRAVANIA.Data.AttributeTable.Instance.GetItem((EAttribute)detailAttrs[i].attrIndex);
                if (null == config)
                    continue;
                UIAttribute item = new UIAttribute(detailAttrs[i], config);
                uIAttributes.Add(item);
            }
            return uIAttributes;
        }

        public void RequestTaskList()
        {
            CAccount account = GameCore.CSingletonCore.Instance().Core.GetAccount();
            account.TaskBag.SendTaskListReq();
        }

        public void RequesDrawTaskPrize(ushort wTaskID)
        {
            CAccount account = GameCore.CSingletonCore.Instance().Core.GetAccount();
            account.TaskBag.SendDrawTaskPrizeReq(wTaskID);
        }

        public VipTable GetVipTableMgr()
        {
            return GameCore.CSingletonCore.Instance().Core.TableMgr.VipTable;
        }

       public FriendProcessor GetFriendProcessor()
       {
           return GameCore.CSingletonCore.Instance().Core.FriendProcessor;
       }

       public NoticeProcessor GetNoticeProcessor()
       {
           return GameCore.CSingletonCore.Instance().Core.NoticeProcessor;
       }

       public ArenaDBData GetArenaData()
       {
           return GameCore.CSingletonCore.Instance().Core.Account.AccountInfo.m_oAccountSummary.m_oArenaData;
       }

       public ArenaMainData GetArenaMainData()
       {
           return GameCore.CSingletonCore.Instance().Core.Account.AccountInfo.m_oAccountMainData.m_oArenaData;
       }

       public OpenFeatureTable GetOpenFeatureTable()
       {
           return GameCore.CSingletonCore.Instance().Core.TableMgr.OpenFeatureTable;
       }

       public List<ItemChangeInfo> GetItemChangeInfoList()
       {
           return new List<ItemChangeInfo>();
       }

       /// <summary>
       /// Returns the growth data for one kungfu level, or a new default object when that level is
       /// absent, so callers never get null for a missing level; the growth config for templeID
       /// itself must exist.
       /// </summary>
       public KungfuGrowExtraData GetKungfuGrowExtraData(uint templeID, ushort kungfuLevel)
       {
           KungfuGrowExtraData extraData = null;
           SortedDictionary<ushort, KungfuGrowExtraData> growItem = GameCore.CSingletonCore.Instance().Core.TableMgr.KungfuGrowExtraTable.GetKungfuGrowExtraCfg(templeID).m_oKungfuGrowExtraMap;
           if (growItem.ContainsKey(kungfuLevel))
           {
               extraData = growItem[kungfuLevel];
           }
           else
           {
               extraData = new KungfuGrowExtraData();
           }
           return extraData;
       }

       /// <summary>
       /// Adds a skill group id only when the list exists, the id is non-zero, not already present,
       /// found in the skill group table and its buff flag matches bIsBuf. The table lookup uses
       /// the id cut to 16 bits by the ushort cast.
       /// </summary>
       void AddSkillGroupID(ref List<uint> kList, uint iID, bool bIsBuf)
       {
           if (null == kList || iID <= 0)
               return;
           if (kList.Contains(iID))
               return;
           SkillGroupTable groupTable = GameCore.CSingletonCore.Instance().Core.TableMgr.SkillGroupTable;
           SkillGroupConf group = groupTable.GetSkillGroupConf((ushort)iID);
           if (null == group || bIsBuf != group.m_bIsBuff)
               return;
           kList.Add(iID);
       }

       /// <summary>
       /// Collects distinct non-buff skill groups over every growth level in ascending level order,
       /// checking slots 1 to 3 per level; the hero must have a growth config.
       /// </summary>
       public List<uint> GetActiveSkillGroupList(uint iHeroID)
       {
           KungfuGrowExtraCfg extraConf = GameCore.CSingletonCore.Instance().Core.TableMgr.KungfuGrowExtraTable.GetKungfuGrowExtraCfg(iHeroID);
           List<uint> idList = new List<uint>();
           foreach (KeyValuePair<ushort, KungfuGrowExtraData> kv in extraConf.m_oKungfuGrowExtraMap)
           {
               AddSkillGroupID(ref idList, kv.Value.m_dwSkillGroupID1, false);
               AddSkillGroupID(ref idList, kv.Value.m_dwSkillGroupID2, false);
               AddSkillGroupID(ref idList, kv.Value.m_dwSkillGroupID3, false);
           }
           return idList;
       }

       /// <summary>
       /// Same walk as GetActiveSkillGroupList but keeps only groups flagged as buff.
       /// </summary>
       public List<uint> GetPassiveSkillList(uint iHeroID)
       {
           KungfuGrowExtraCfg extraConf = GameCore.CSingletonCore.Instance().Core.TableMgr.KungfuGrowExtraTable.GetKungfuGrowExtraCfg(iHeroID);
           List<uint> idList = new List<uint>();
           foreach (KeyValuePair<ushort, KungfuGrowExtraData> kv in extraConf.m_oKungfuGrowExtraMap)
           {
               AddSkillGroupID(ref idList, kv.Value.m_dwSkillGroupID1, true);
               AddSkillGroupID(ref idList, kv.Value.m_dwSkillGroupID2, true);
               AddSkillGroupID(ref idList, kv.Value.m_dwSkillGroupID3, true);
           }
           return idList;
       }

       /// <summary>
       /// Call before filling the dictionary for a new request; the send methods below do not clear
       /// it themselves.
       /// </summary>
       public void ClearUseItemDic()
       {
           mUseItemDic.Clear();
       }

       /// <summary>
       /// Adding the same item id twice without clearing first throws, as Dictionary.Add refuses
       /// duplicate keys.
       /// </summary>
       public void AddToUseItemDic(uint itemID, ushort itemCount)
       {
           mUseItemDic.Add(itemID, itemCount);
       }

       /// <summary>
       /// Sends whatever ClearUseItemDic and AddToUseItemDic have left in the dictionary, so those
       /// calls must come first.
       /// </summary>
       public void KungfuFragmentExchange(uint itemID)
       {
           CSingletonCore.Instance().Core.GetAccount().HeroDevelop.KungfuFragmentExchange(itemID, mUseItemDic);
       }

       public void HeroDecompose()
       {
           CSingletonCore.Instance().Core.GetAccount().HeroDevelop.HeroDecompose(mUseItemDic);
       }

       /// <summary>
       /// Reads the sweep ticket item id from global config entry 1 and returns how many of that
       /// item the bag holds.
       /// </summary>
       public uint GetSaoDangTicket()
       {
           CCore oCore = CSingletonCore.Instance().Core;
           uint saoDangTicket = oCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwSaoDangTicket;
           return oCore.Account.ItemBag.GetItemCount(saoDangTicket);
       }

       /// <summary>
       /// Lists owned heroes whose inherit cost is strictly below that of heroID, optionally only
       /// of one hero type; a hero with equal cost, including heroID itself, is left out. Sorting
       /// happens before filtering, so order follows SortHeroByFighting.
       /// </summary>
       public List<HeroInfo> GetInheritHeroInfoList(uint heroID, EHeroType filterHeroType, bool sorted)
       {
           List<HeroInfo> heroInfoList = CSingletonCore.Instance().Core.GetAllHeros();
           if (sorted)
           {
               GetHeroDevelop().SortHeroByFighting(heroInfoList);
           }
           List<HeroInfo> retList = new List<HeroInfo>();
           uint srcCoinCost = GetHeroDevelop().GetInheritCost(heroID);
           for (int i = 0; i < heroInfoList.Count; ++i)
           {
               RoleItem item = CSingletonCore.Instance().Core.RoleTableMgr.GetRole(heroInfoList[i].m_dwTemplateID);
               uint desCoinCost = GetHeroDevelop().GetInheritCost(heroInfoList[i].m_dwTemplateID);
               // EHERO_TYPE_INVALIDE means no type filter here and in the other hero list methods.
               if (filterHeroType == EHeroType.EHERO_TYPE_INVALIDE || item.nHeroType == filterHeroType)
               {
                   if (desCoinCost < srcCoinCost)
                   {
                       retList.Add(heroInfoList[i]);
                   }
               }
           }
           return retList;
       }

       /// <summary>
       /// Without a type filter the list from GetAllHeros is returned as it is, not copied; with a
       /// filter a new list keeps the matching heroes in order.
       /// </summary>
       public List<HeroInfo> GetOwnedHeroInfoList(EHeroType heroType, bool sorted)
       {
           List<HeroInfo> heroInfoList = CSingletonCore.Instance().Core.GetAllHeros();
           if(sorted)
           {
               GetHeroDevelop().SortHeroByFighting(heroInfoList);
           }
           if (heroType == EHeroType.EHERO_TYPE_INVALIDE)
           {
               return heroInfoList;
           }
           List<HeroInfo> retList = new List<HeroInfo>();
           for (int i = 0; i < heroInfoList.Count; ++i)
           {
               RoleItem item = CSingletonCore.Instance().Core.RoleTableMgr.GetRole(heroInfoList[i].m_dwTemplateID);
               if (item.nHeroType == heroType)
               {
                   retList.Add(heroInfoList[i]);
               }
           }
           return retList;
       }

       /// <summary>
       /// Puts heroes with an HP rate of exactly 0 first, then all others, keeping the input order
       /// within each group. Every hero in tobeSort needs an hpRate entry, since the indexer throws
       /// on a missing key; GetCurrentHeroHPRate supplies one for every owned hero.
       /// </summary>
       public List<HeroInfo> SortHeroInfoForSelect(List<HeroInfo> tobeSort, SortedDictionary<uint, float> hpRate, SortedDictionary<uint, ushort> reviveCount)
       {
           List<HeroInfo> retList = new List<HeroInfo>();
           HashSet<uint> heroIDSet = new HashSet<uint>();
           for(int i = 0; i < tobeSort.Count; ++i)
           {
               if(hpRate[tobeSort[i].m_dwTemplateID] == 0)
               {
                   retList.Add(tobeSort[i]);
                   // The set lets the second pass skip heroes already placed, so each hero appears
                   // once.
                   heroIDSet.Add(tobeSort[i].m_dwTemplateID);
               }
           }

           for(int i = 0; i < tobeSort.Count; ++i)
           {
               if(heroIDSet.Contains(tobeSort[i].m_dwTemplateID))
               {
                   continue;
               }

               retList.Add(tobeSort[i]);
           }

           return retList;
       }

       public List<uint> GetOwnedHeroIDList(EHeroType heroType, bool sorted)
       {
           return HeroInfoList2HeroIDList(GetOwnedHeroInfoList(heroType, sorted));
       }

       /// <summary>
       /// Names every hero in the hero item table, owned or not, in ascending table key order,
       /// filtered by type unless the filter is EHERO_TYPE_INVALIDE.
       /// </summary>
       public List<string> GetAllHeroNameList(EHeroType heroType)
       {
           List<string> nameList = new List<string>();
           SortedDictionary<uint, HeroItemTableCfg> heroIDList = GameCore.CSingletonCore.Instance().Core.TableMgr.HeroItemTable.GetAllHeroItemTableCfg();
           foreach (KeyValuePair<uint, HeroItemTableCfg> kv in heroIDList)
           {
               RoleItem item = GameCore.CSingletonCore.Instance().Core.RoleTableMgr.GetRole(kv.Value.m_dwHeroID);
               if (heroType == EHeroType.EHERO_TYPE_INVALIDE || heroType == item.nHeroType)
                   nameList.Add(item.Name);
           }
           return nameList;
       }

       /// <summary>
       /// Starts from the real arena team and, if it has fewer than four heroes, adds owned heroes
       /// in fighting order that are not already in it until it holds four or runs out. Example:
       /// team [7] with owned [3, 7, 9, 12] gives [7, 3, 9, 12].
       /// </summary>
       public List<uint> GetHomeHeroIDList()
       {
           CAccount account = GameCore.CSingletonCore.Instance().Core.GetAccount();
           List<uint> listRet = account.GetHeroTeamInfo(EMapType.EMT_REAL_ARENA, -1).m_oHeros;
           if (listRet.Count < 4)
           {
               List<uint> listOwnedHero = GetOwnedHeroIDList(EHeroType.EHERO_TYPE_INVALIDE, true);
               int nIndex = 0;
               while (listRet.Count < 4 && nIndex < listOwnedHero.Count)
               {
                   if (!listRet.Contains(listOwnedHero[nIndex]))
                   {
                       listRet.Add(listOwnedHero[nIndex]);
                   }
                   nIndex++;
               }
           }
           return listRet;
       }

       /// <summary>
       /// Owned heroes come first in owned order, then unowned table heroes not hidden while
       /// uncalled. Callable ones (fragments at least the star level's requirement) are inserted at
       /// the front, unready ones appended, so callable heroes precede owned ones and appear in
       /// reverse table order.
       /// </summary>
       public List<uint> GetAllHeroIDList(EHeroType heroType, bool sorted)
       {
           List<uint> idList = GetOwnedHeroIDList(heroType, sorted);
           SortedDictionary<uint, HeroItemTableCfg> heroIDList = GameCore.CSingletonCore.Instance().Core.TableMgr.HeroItemTable.GetAllHeroItemTableCfg();
           foreach (KeyValuePair<uint, HeroItemTableCfg> kv in heroIDList)
           {
               if (idList.Contains(kv.Value.m_dwHeroID))
                   continue;
               uint id = kv.Value.m_dwHeroID;
               RoleItem item = GameCore.CSingletonCore.Instance().Core.RoleTableMgr.GetRole(id);
               if (item.HideWithUncall)
                   continue;
               if (heroType == EHeroType.EHERO_TYPE_INVALIDE || heroType == item.nHeroType)
               {
                   uint carrySoulNumber = GetHeroDevelop().GetHeroFragmentCount(id);
                   uint needSoulNumber = GetHeroDevelop().GetNeedSoulNumber(item.StarLevel);
                   if (carrySoulNumber >= needSoulNumber)
                   {
                       // Inserting each callable hero at index 0 reverses them: with callable ids
                       // 5 then 8 in table order and owned [2], the result starts [8, 5, 2].
                       idList.Insert(0, id);
                   }
                   else
                   {
                       idList.Add(id);
                   }
               }
           }

           return idList;
       }

       /// <summary>
       /// Rebuilds the callable and uncalled lists that GetCallingHeroList and GetUncalledHeroList
       /// return, so call this first and again after fragments or ownership change. The ownership
       /// check covers every type; heroType only filters which unowned heroes are listed.
       /// </summary>
       public void RefreshUncalledHeroData(EHeroType heroType)
       {
           m_kCallingHeros.Clear();
           m_kUncalledHeros.Clear();
           List<uint> idList = GetOwnedHeroIDList(EHeroType.EHERO_TYPE_INVALIDE, false);
           SortedDictionary<uint, HeroItemTableCfg> heroIDList = GameCore.CSingletonCore.Instance().Core.TableMgr.HeroItemTable.GetAllHeroItemTableCfg();
           foreach (KeyValuePair<uint, HeroItemTableCfg> kv in heroIDList)
           {
               if (idList.Contains(kv.Value.m_dwHeroID))
                   continue;
               uint id = kv.Value.m_dwHeroID;
               RoleItem item = GameCore.CSingletonCore.Instance().Core.RoleTableMgr.GetRole(id);
               if (item.HideWithUncall)
                   continue;
               if (heroType == EHeroType.EHERO_TYPE_INVALIDE || heroType == item.nHeroType)
               {
                   uint carrySoulNumber = GetHeroDevelop().GetHeroFragmentCount(id);
                   uint needSoulNumber = GetHeroDevelop().GetNeedSoulNumber(item.StarLevel);
                   if (carrySoulNumber >= needSoulNumber)
                   {
                       m_kCallingHeros.Add(item);
                   }
                   else
                   {
                       // Stores fragments held and fragments needed so GetUncalledHeroList can
                       // sort by progress without asking again.
                       m_kUncalledHeros.Add(new KeyValuePair<RoleItem, KeyValuePair<uint, uint>>(item, new KeyValuePair<uint, uint>(carrySoulNumber, needSoulNumber)));
                   }
               }
           }
       }

       public List<RoleItem> GetCallingHeroList()
       {
           return m_kCallingHeros;
       }

       /// <summary>
       /// Returns the stored list; with sorted set it is reordered in place by progress
       /// held/needed, highest first, and equal progress by descending role ID. Example: 30/50
       /// (0.6) comes before 10/50 (0.2). The sorted order stays for later calls.
       /// </summary>
       public List<KeyValuePair<RoleItem, KeyValuePair<uint, uint>>> GetUncalledHeroList(bool sorted)
       {
           if (sorted)
               m_kUncalledHeros.Sort((KeyValuePair<RoleItem, KeyValuePair<uint, uint>> hero1, KeyValuePair<RoleItem, KeyValuePair<uint, uint>> hero2) =>
               {
                   float percent1 = (float)hero1.Value.Key / hero1.Value.Value;
                   float percent2 = (float)hero2.Value.Key / hero2.Value.Value;
                   if (percent1 == percent2)
                   {
                       if (hero1.Key.ID == hero2.Key.ID) { return 0; }
                       return (hero1.Key.ID < hero2.Key.ID) ? 1 : -1;
                   }
                   return (percent1 < percent2) ? 1 : -1;
               });

           return m_kUncalledHeros;
       }

       /// <summary>
       /// The System.DateTime constructor throws ArgumentOutOfRangeException for an invalid date
       /// such as 2-30.
       /// </summary>
       public System.DateTime NewDateTime(int year, int month, int day)
       {
           return new System.DateTime(year, month, day);
       }

       /// <summary>
       /// Builds a date-only value from the Date fields; the time of day is midnight and the same
       /// range checks apply.
       /// </summary>
       public System.DateTime NewDateTime(Date date)
       {
           return new System.DateTime(date.m_wYear, date.m_wMonth, date.m_wDay);
       }
    }
}
