/*
 * Groups many kinds of per-account data as nested CData objects, collections, and scalar counters
 * and timestamps. The constructor allocates every reference field so none is null, and Clear
 * resets them in place without reallocating. Marshal writes 47 values, and UnMarshal reads them
 * back in exactly the same sequence. Clone depends on that symmetry: it writes this object into a
 * temporary COctetsStream and reads it into a new instance made by CreateData. Any field added
 * must be added to the constructor, Clear, Marshal and UnMarshal, at matching positions in the
 * last two.
 */
using System.Collections.Generic;
using OBBENOR;
using System;

public class AccountMainData : CData 
{
    public Byte m_btFirstLogin;
    public PlayerBasicInfo m_oPlayerBasicInfo;
    public ItemBagDBData m_oItemBag;
    public ShopBagDBData m_oShopBag;
    public DropBagDBData m_oDropBag;
    public CampaignMissionInfo m_oCampaignMissionInfo;
    public TaskBagDBData m_oTaskBagDBData;
    public AccountChatTag m_oChatTag;
    public LotteryInfo m_oLottery;
    public WuShuangInfo m_oWuShuangInfo;
    public ArenaMainData m_oArenaData;
    public ChannelBlockInfo m_oChatChannelBlockInfo;
    public AccountGuildData m_oAccountGuildData;
    public EnChouInfo m_oEnChouInfo;
    public TaoHuaData m_oTaoHuaData;
    public AccountDianJinInfo m_oAccountDianJinInfo;
    /// <summary>
    /// Keyed by the EMapType enum, so the stream needs a dictionary overload for that key type.
    /// This map and the other SortedDictionary fields are passed to Marshal and UnMarshal as whole
    /// objects, not entry by entry.
    /// </summary>
    public SortedDictionary<EMapType, Byte> m_oMapAiState;
    public ActivityInfo m_oActivityInfo;		// 罗贯中
    public UInt16 m_wRenameCount;               // 改名次数
    public Byte m_btDayReceive;
    public HundredsTowersInfo m_oHundredsTowersInfo;
    /// <summary>
    /// Fully qualified because System.Collections.Generic, also imported, has a SortedSet of the
    /// same name, and the bare name would be ambiguous and fail to compile.
    /// </summary>
    public OBBENOR.SortedSet<UInt32> m_oSetHasBuyVipPackage;    // 已经购买VIP礼包列表
    public bool m_bHasGaveChangePackage;                // 是否已经赠送过转职礼包
    /// <summary>
    /// Nested collection in which each UInt32 key maps to its own set. Clear on the outer map drops
    /// the inner sets along with their entries instead of emptying them one by one.
    /// </summary>
    public SortedDictionary<UInt32, OBBENOR.SortedSet<UInt32>> m_oMapHasGaveSumCharge;
    public UInt32 m_dwMapEndCoolDownTime;               // 战役通关冷却结束时间
    public FundInfo m_oFundInfo;                        // 基金信息
    public Byte m_btTimeReceive;
    public List<UInt32> m_oVecTianTiHeroID;             // 天梯守擂武将列表
    public UInt16 m_wFestivalDropCount;                 // 节日掉落次数
    public UInt32 m_dwHasGiveDaySaoDangTicketCount;
    public UInt32 m_dwGiveDaySaoDangTicketTime;
    public UInt32 m_dwSumChargeBeginTime;               // 累积充值开始时间
    public UInt32 m_dwTianTiLastRewardTime;             // 天梯每日奖励上次领取时间
    public UInt32 m_dwTianTiLastRewardCount;            // 天梯每日奖励上次领取次数
    public ForbidTalkData m_oForbidTalkData;            // 禁言数据
    public OnlineRewardsInfo m_oOnlineRewards;          // 在线奖励
    public AntiCheatInfo m_oAntiCheatInfo;              // 反外挂
    public LevelRewardsInfo m_oLevelRewards;            // 等级奖励
    public SortedDictionary<UInt16, UInt16> m_oFestivalPackageCount;  // key: id, value : 次数
    public GuildBossHeroInfo m_oGuildBossHeroList;      // 家族伐魔臧有的武将列表
    public UInt32 m_dwKungfuExchangeValue;              // 武学置换值
    public List<SpendYuanBaoRecord> m_oVecSpendYuanBaoRecord;   // 消费的元宝记录（最近七天的数据）
    public UInt32 m_dwHasGiveSpendYuanBaoPackageTime;           // 开服1周消费大礼的赠送时间戳
    public OBBENOR.SortedSet<UInt32> m_oSetHasGiveSpendYuanBaoPackage;  // 開服1周消费大礼的赠送状态
    public FestivalLotteryInfo m_oFestivalLottery;				// 节日--抽蛋活动记录
    public bool m_bHasGive7DayHongBao;		            // 7天登录红包是否已发
    public UnlockFeatureInfo m_oUnlockFeature;          // 解锁功能

    /// <summary>
    /// Every reference field gets a fresh instance here because Clear calls straight into these
    /// objects and UnMarshal fills them in place. A field left null would throw
    /// NullReferenceException on the first Clear.
    /// </summary>
    public AccountMainData()
    {
        m_btFirstLogin = 0;
        m_oPlayerBasicInfo = new PlayerBasicInfo();
        m_oItemBag = new ItemBagDBData();
        m_oShopBag = new ShopBagDBData();
        m_oDropBag = new DropBagDBData();
        m_oCampaignMissionInfo = new CampaignMissionInfo();
        m_oTaskBagDBData = new TaskBagDBData();
        m_oChatTag = new AccountChatTag();
        m_oLottery = new LotteryInfo();
        m_oWuShuangInfo = new WuShuangInfo();
        m_oArenaData = new ArenaMainData();
        m_oChatChannelBlockInfo = new ChannelBlockInfo();
        m_oAccountGuildData = new AccountGuildData();
        m_oEnChouInfo = new EnChouInfo();
        m_oTaoHuaData = new TaoHuaData();
        m_oAccountDianJinInfo = new AccountDianJinInfo();
        m_oMapAiState = new SortedDictionary<EMapType, Byte>();
        m_oActivityInfo = new ActivityInfo();
        m_wRenameCount = 0;
        m_btDayReceive = 0;
        m_oHundredsTowersInfo = new HundredsTowersInfo();
        m_oSetHasBuyVipPackage = new OBBENOR.SortedSet<UInt32>();
        m_bHasGaveChangePackage = false;
        m_oMapHasGaveSumCharge = new SortedDictionary<UInt32, OBBENOR.SortedSet<UInt32>>();
        m_dwMapEndCoolDownTime = 0;
        m_oFundInfo = new FundInfo();
        m_btTimeReceive = 0;
        m_oVecTianTiHeroID = new List<UInt32>();
        m_wFestivalDropCount = 0;
        m_dwHasGiveDaySaoDangTicketCount = 0;
        m_dwGiveDaySaoDangTicketTime = 0;
        m_dwSumChargeBeginTime = 0;
        m_dwTianTiLastRewardTime = 0;
        m_dwTianTiLastRewardCount = 0;
        m_oForbidTalkData = new ForbidTalkData();
        m_oOnlineRewards = new OnlineRewardsInfo();
        m_oAntiCheatInfo = new AntiCheatInfo();
        m_oLevelRewards = new LevelRewardsInfo();
        m_oFestivalPackageCount = new SortedDictionary<UInt16, UInt16>();
        m_oGuildBossHeroList = new GuildBossHeroInfo();
        m_dwKungfuExchangeValue = 0;
        m_oVecSpendYuanBaoRecord = new List<SpendYuanBaoRecord>();
        m_dwHasGiveSpendYuanBaoPackageTime = 0;
        m_oSetHasGiveSpendYuanBaoPackage = new OBBENOR.SortedSet<UInt32>();
        m_oFestivalLottery = new FestivalLotteryInfo();
        m_bHasGive7DayHongBao = false;
        m_oUnlockFeature = new UnlockFeatureInfo();
    }

	/// <summary>
	/// Scalars go back to the constructor's zeros and false. Sub-objects and collections are reused
	/// rather than reallocated, so references held elsewhere stay valid and see the reset.
	/// </summary>
	public override void Clear()
    {
        m_btFirstLogin = 0;
        m_oPlayerBasicInfo.Clear();
        m_oItemBag.Clear();
        m_oShopBag.Clear();
        m_oDropBag.Clear();
        m_oCampaignMissionInfo.Clear();
        m_oTaskBagDBData.Clear();
        m_oChatTag.Clear();
        m_oLottery.Clear();
        m_oWuShuangInfo.Clear();
        m_oArenaData.Clear();
        m_oChatChannelBlockInfo.Clear();
        m_oAccountGuildData.Clear();
        m_oEnChouInfo.Clear();
        m_oTaoHuaData.Clear();
        m_oAccountDianJinInfo.Clear();
        m_oMapAiState.Clear();
        m_oActivityInfo.Clear();
        m_wRenameCount = 0;
        m_btDayReceive = 0;
        m_oHundredsTowersInfo.Clear();
        m_oSetHasBuyVipPackage.Clear();
        m_bHasGaveChangePackage = false;
        m_oMapHasGaveSumCharge.Clear();
        m_dwMapEndCoolDownTime = 0;
        m_oFundInfo.Clear();
        m_btTimeReceive = 0;
        m_oVecTianTiHeroID.Clear();
        m_wFestivalDropCount = 0;
        m_dwHasGiveDaySaoDangTicketCount = 0;
        m_dwGiveDaySaoDangTicketTime = 0;
        m_dwSumChargeBeginTime = 0;
        m_dwTianTiLastRewardTime = 0;
        m_dwTianTiLastRewardCount = 0;
        m_oForbidTalkData.Clear();
        m_oOnlineRewards.Clear();
        m_oAntiCheatInfo.Clear();
        m_oLevelRewards.Clear();
        m_oFestivalPackageCount.Clear();
        m_oGuildBossHeroList.Clear();
        m_dwKungfuExchangeValue = 0;
        m_oVecSpendYuanBaoRecord.Clear();
        m_dwHasGiveSpendYuanBaoPackageTime = 0;
        m_oSetHasGiveSpendYuanBaoPackage.Clear();
        m_oFestivalLottery.Clear();
        m_bHasGive7DayHongBao = false;
        m_oUnlockFeature.Clear();
    }

    /// <summary>
    /// Factory used by Clone. It must return this concrete type, because UnMarshal is then called
    /// on its result and writes every AccountMainData field.
    /// </summary>
    public override CData CreateData()
    {
        return new AccountMainData();
    }

    /// <summary>
    /// Order matters: the temporary stream is filled by Marshal(this) first and then read into ret.
    /// ret therefore ends up with the same values held in its own newly constructed sub-objects,
    /// sharing none of this object's collections.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream tmp = new COctetsStream();
        CData ret = CreateData();
        tmp.Marshal(this);
        tmp.UnMarshal(ret);
        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // Because of the downcast, only a COctetsStream can be passed; any other IOctetsStream
        // throws InvalidCastException here before anything is written.
        COctetsStream tmp_os = (COctetsStream)os;
        // Field order in this method is the wire layout. For example, swapping m_oItemBag and
        // m_oShopBag here but not in UnMarshal would make UnMarshal read the item bag's bytes into
        // m_oShopBag. If the two encodings differ in length, every later field would also be
        // misread.
        tmp_os.Marshal((Byte)m_btFirstLogin);
        tmp_os.Marshal(m_oPlayerBasicInfo);
        tmp_os.Marshal(m_oItemBag);
        tmp_os.Marshal(m_oShopBag);
        tmp_os.Marshal(m_oDropBag);
        tmp_os.Marshal(m_oCampaignMissionInfo);
        tmp_os.Marshal(m_oTaskBagDBData);
        tmp_os.Marshal(m_oChatTag);
        tmp_os.Marshal(m_oLottery);
        tmp_os.Marshal(m_oWuShuangInfo);
        tmp_os.Marshal(m_oArenaData);
        tmp_os.Marshal(m_oChatChannelBlockInfo);
        tmp_os.Marshal(m_oAccountGuildData);
        tmp_os.Marshal(m_oEnChouInfo);
        tmp_os.Marshal(m_oTaoHuaData);
        tmp_os.Marshal(m_oAccountDianJinInfo);
        tmp_os.Marshal(m_oMapAiState);
        tmp_os.Marshal(m_oActivityInfo);
        // Each scalar is cast to its declared type so the stream picks the overload of that width.
        // This UInt16 write pairs with the ref read of the UInt16 m_wRenameCount in UnMarshal.
        tmp_os.Marshal((UInt16)m_wRenameCount);
        tmp_os.Marshal((Byte)m_btDayReceive);
        tmp_os.Marshal(m_oHundredsTowersInfo);
        // This set type comes from OBBENOR, not System.Collections.Generic, and must match the
        // overload the stream provides.
        tmp_os.Marshal(m_oSetHasBuyVipPackage);
        // Booleans go through the bool overload, and each flag written here is read back by ref
        // into the same field in UnMarshal.
        tmp_os.Marshal((bool)m_bHasGaveChangePackage);
        tmp_os.Marshal(m_oMapHasGaveSumCharge);
        tmp_os.Marshal((UInt32)m_dwMapEndCoolDownTime);
        tmp_os.Marshal(m_oFundInfo);
        tmp_os.Marshal((Byte)m_btTimeReceive);
        // List fields like this one are passed whole. Reading back needs the same element type,
        // which is UInt32 here.
        tmp_os.Marshal(m_oVecTianTiHeroID);
        tmp_os.Marshal((UInt16)m_wFestivalDropCount);
        tmp_os.Marshal((UInt32)m_dwHasGiveDaySaoDangTicketCount);
        tmp_os.Marshal((UInt32)m_dwGiveDaySaoDangTicketTime);
        tmp_os.Marshal((UInt32)m_dwSumChargeBeginTime);
        tmp_os.Marshal((UInt32)m_dwTianTiLastRewardTime);
        tmp_os.Marshal((UInt32)m_dwTianTiLastRewardCount);
        tmp_os.Marshal(m_oForbidTalkData);
        tmp_os.Marshal(m_oOnlineRewards);
        tmp_os.Marshal(m_oAntiCheatInfo);
        tmp_os.Marshal(m_oLevelRewards);
        tmp_os.Marshal(m_oFestivalPackageCount);
        tmp_os.Marshal(m_oGuildBossHeroList);
        tmp_os.Marshal((UInt32)m_dwKungfuExchangeValue);
        tmp_os.Marshal(m_oVecSpendYuanBaoRecord);
        tmp_os.Marshal((UInt32)m_dwHasGiveSpendYuanBaoPackageTime);
        tmp_os.Marshal(m_oSetHasGiveSpendYuanBaoPackage);
        tmp_os.Marshal(m_oFestivalLottery);
        tmp_os.Marshal((bool)m_bHasGive7DayHongBao);
        // m_oUnlockFeature is the last value written, so new fields appended after it keep the
        // earlier positions unchanged. Data written before such an addition would lack the new
        // trailing values.
        tmp_os.Marshal(m_oUnlockFeature);
        // Returns the same stream object that was passed in, so calls can be chained.
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Reads into the fields in the same 47-step order that Marshal wrote them. Value-type
        // fields use ref so the stream can assign them, while reference fields are filled through
        // the instances the constructor created.
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(ref m_btFirstLogin);
        tmp_os.UnMarshal(m_oPlayerBasicInfo);
        tmp_os.UnMarshal(m_oItemBag);
        tmp_os.UnMarshal(m_oShopBag);
        tmp_os.UnMarshal(m_oDropBag);
        tmp_os.UnMarshal(m_oCampaignMissionInfo);
        tmp_os.UnMarshal(m_oTaskBagDBData);
        tmp_os.UnMarshal(m_oChatTag);
        tmp_os.UnMarshal(m_oLottery);
        tmp_os.UnMarshal(m_oWuShuangInfo);
        tmp_os.UnMarshal(m_oArenaData);
        tmp_os.UnMarshal(m_oChatChannelBlockInfo);
        tmp_os.UnMarshal(m_oAccountGuildData);
        tmp_os.UnMarshal(m_oEnChouInfo);
        tmp_os.UnMarshal(m_oTaoHuaData);
        tmp_os.UnMarshal(m_oAccountDianJinInfo);
        tmp_os.UnMarshal(m_oMapAiState);
        tmp_os.UnMarshal(m_oActivityInfo);
        tmp_os.UnMarshal(ref m_wRenameCount);
        tmp_os.UnMarshal(ref m_btDayReceive);
        tmp_os.UnMarshal(m_oHundredsTowersInfo);
        tmp_os.UnMarshal(m_oSetHasBuyVipPackage);
        tmp_os.UnMarshal(ref m_bHasGaveChangePackage);
        tmp_os.UnMarshal(m_oMapHasGaveSumCharge);
        tmp_os.UnMarshal(ref m_dwMapEndCoolDownTime);
        tmp_os.UnMarshal(m_oFundInfo);
        tmp_os.UnMarshal(ref m_btTimeReceive);
        tmp_os.UnMarshal(m_oVecTianTiHeroID);
        tmp_os.UnMarshal(ref m_wFestivalDropCount);
        tmp_os.UnMarshal(ref m_dwHasGiveDaySaoDangTicketCount);
        tmp_os.UnMarshal(ref m_dwGiveDaySaoDangTicketTime);
        tmp_os.UnMarshal(ref m_dwSumChargeBeginTime);
        tmp_os.UnMarshal(ref m_dwTianTiLastRewardTime);
        tmp_os.UnMarshal(ref m_dwTianTiLastRewardCount);
        tmp_os.UnMarshal(m_oForbidTalkData);
        tmp_os.UnMarshal(m_oOnlineRewards);
        tmp_os.UnMarshal(m_oAntiCheatInfo);
        tmp_os.UnMarshal(m_oLevelRewards);
        tmp_os.UnMarshal(m_oFestivalPackageCount);
        tmp_os.UnMarshal(m_oGuildBossHeroList);
        tmp_os.UnMarshal(ref m_dwKungfuExchangeValue);
        tmp_os.UnMarshal(m_oVecSpendYuanBaoRecord);
        tmp_os.UnMarshal(ref m_dwHasGiveSpendYuanBaoPackageTime);
        tmp_os.UnMarshal(m_oSetHasGiveSpendYuanBaoPackage);
        tmp_os.UnMarshal(m_oFestivalLottery);
        tmp_os.UnMarshal(ref m_bHasGive7DayHongBao);
        // This final read pairs with the final write of m_oUnlockFeature. A field added to Marshal
        // must get its read at the same position here.
        tmp_os.UnMarshal(m_oUnlockFeature);
        return os;
    }

};
