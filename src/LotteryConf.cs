/*
 * Holds one lottery configuration row: a key, a level range, gold and yuanbao costs, reward
 * library ids for each spend stage, consumable item ids, free refresh cooldowns and a bonus item.
 * All 28 fields are uint, and the constructor and Clear both set every one to 0. Marshal and
 * UnMarshal list the fields in declaration order, so a new field must go at the same position in
 * both, and in both resets; Clone copies through a round trip of those two methods.
 */
using OBBENOR;

public class LotteryConf : CData
{
    //总ID，每次可用的金钱类型不同
    public uint m_dwLotteryKey;
    //等级下限
    public uint m_dwMinLevel;
    //等级上限
    public uint m_dwMaxLevel;
    //每次抽奖使用的金币数
    public uint m_dwCycleUseGold;
    //每次抽奖使用的元宝数
    public uint m_dwCycleUseYuanbao;
    //每次抽奖未中使用的金币数
    public uint m_dwLossUseGold;
    //每次抽奖未中使用的元宝数
    public uint m_dwLossUseYuanbao;
    //第1次消费使用金币被纳入奖池
    public uint m_dwFirstUseGoldLibID;
    //第1次消费使用元宝被纳入奖池
    public uint m_dwFirstUseYuanbaoLibID;
    //第2次消费使用元宝被纳入奖池
    public uint m_dwSecondUseYuanbaoLibID;
    //抽奖前消费5次元宝使用的id
    public uint m_dwBeforeCycleUseYuanbaoLibID;
    //期间每次消费使用金币被奖池
    public uint m_dwCycleUseGoldLibID;
    //期间第1次消费使用元宝被纳入奖池
    public uint m_dwFirstCycleUseYuanbaoLibID;
    //期间每次消费使用元宝被纳入奖池
    public uint m_dwCycleUseYuanbaoLibID;
    //期间第1次消费使用元宝被纳入奖池
    public uint m_dwFirstCycleUseYuanbaoLibID2;
    //期间每次消费使用元宝被纳入奖池
    public uint m_dwCycleUseYuanbaoLibID2;
    //每次未中签使用金币被奖池
    public uint m_dwLossUseGoldLibID;
    //每次未中签使用元宝被纳入奖池
    public uint m_dwLossUseYuanbaoLibID;
    //金币一般奖池
    public uint m_dwGoldNormalLibID;
    //元宝一般奖池
    public uint m_dwYuanbaoNormalLibID;
    //金币抽奖消耗道具
    public uint m_dwGoldOnceItemID;
    //元宝抽奖消耗道具
    public uint m_dwYuanbaoOnceItemID;
    //元宝控制中元宝消费为X次的方案
    public uint m_dwOnceYuanbaoCount;
    //元宝控制中元宝消费为10次的方案
    public uint m_dwTenTimesYunabaoCount;
    //金币免费刷新CD
    public uint m_dwFreeGoldRefresh;
    //元宝免费刷新CD
    public uint m_dwFreeYuanbaoRefresh;
    //额外奖励道具
    public uint m_dwBonusItemID;
    //额外奖励道具数目
    public uint m_dwBonusItemCount;

    /// <summary>
    /// Zero is the only default, and this class keeps no flag that tells an unset field apart from
    /// one that was loaded as 0.
    /// </summary>
    public LotteryConf()
    {
        m_dwLotteryKey = 0;
        m_dwMinLevel = 0;
        // Nothing here checks that m_dwMinLevel is at most m_dwMaxLevel; both start at 0 and reset
        // to 0.
        m_dwMaxLevel = 0;
        m_dwCycleUseGold = 0;
        m_dwCycleUseYuanbao = 0;
        m_dwLossUseGold = 0;
        m_dwLossUseYuanbao = 0;
        m_dwFirstUseGoldLibID = 0;
        m_dwFirstUseYuanbaoLibID = 0;
        m_dwSecondUseYuanbaoLibID = 0;
        m_dwBeforeCycleUseYuanbaoLibID = 0;
        m_dwCycleUseGoldLibID = 0;
        m_dwFirstCycleUseYuanbaoLibID = 0;
        m_dwCycleUseYuanbaoLibID = 0;
        // The fields ending in 2 are separate values with their own slots in the serialized order,
        // not aliases of the similarly named fields two lines above.
        m_dwFirstCycleUseYuanbaoLibID2 = 0;
        m_dwCycleUseYuanbaoLibID2 = 0;
        m_dwLossUseGoldLibID = 0;
        m_dwLossUseYuanbaoLibID = 0;
        m_dwGoldNormalLibID = 0;
        m_dwYuanbaoNormalLibID = 0;
        m_dwGoldOnceItemID = 0;
        m_dwYuanbaoOnceItemID = 0;
        m_dwOnceYuanbaoCount = 0;    
        // The name is spelled Yunabao here and in every method that uses it, so a rename must
        // change each of those places.
        m_dwTenTimesYunabaoCount = 0;    
        m_dwFreeGoldRefresh = 0;
        m_dwFreeYuanbaoRefresh = 0;
        m_dwBonusItemID = 0;    
        m_dwBonusItemCount = 0;
    }

    /// <summary>
    /// Resets the same 28 fields to the same zeros as the constructor, so for these fields a reused
    /// object matches a freshly built one.
    /// </summary>
    public override void Clear()
    {
        m_dwLotteryKey = 0;
        m_dwMinLevel = 0;
        m_dwMaxLevel = 0;
        m_dwCycleUseGold = 0;
        m_dwCycleUseYuanbao = 0;
        m_dwLossUseGold = 0;
        m_dwLossUseYuanbao = 0;
        m_dwFirstUseGoldLibID = 0;
        m_dwFirstUseYuanbaoLibID = 0;
        m_dwSecondUseYuanbaoLibID = 0;
        m_dwBeforeCycleUseYuanbaoLibID = 0;
        m_dwCycleUseGoldLibID = 0;
        m_dwFirstCycleUseYuanbaoLibID = 0;
        m_dwCycleUseYuanbaoLibID = 0;
        m_dwFirstCycleUseYuanbaoLibID2 = 0;
        m_dwCycleUseYuanbaoLibID2 = 0;
        m_dwLossUseGoldLibID = 0;
        m_dwLossUseYuanbaoLibID = 0;
        m_dwGoldNormalLibID = 0;
        m_dwYuanbaoNormalLibID = 0;
        m_dwGoldOnceItemID = 0;
        m_dwYuanbaoOnceItemID = 0;
        m_dwOnceYuanbaoCount = 0; 
        m_dwTenTimesYunabaoCount = 0;
        m_dwFreeGoldRefresh = 0;
        m_dwFreeYuanbaoRefresh = 0;
        m_dwBonusItemID = 0; 
        m_dwBonusItemCount = 0;
    }

    public override CData CreateData()
    {
        return new LotteryConf();
    }

    /// <summary>
    /// Clone reuses Marshal and UnMarshal instead of copying fields by hand, so the copy holds
    /// exactly what Marshal writes and UnMarshal reads back, and it stays correct only while the
    /// two methods agree.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData rt = CreateData();

        // The order matters: rt can be filled only after this instance has been written into os.
        os.Marshal(this);
        os.UnMarshal(rt);
        return rt;
    }

    /// <summary>
    /// Writes the 28 values in declaration order, starting with m_dwLotteryKey and ending with
    /// m_dwBonusItemCount.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // This explicit cast throws InvalidCastException if the stream passed in is some other
        // IOctetsStream implementation.
        COctetsStream cos = (COctetsStream)os;
        os.Marshal(m_dwLotteryKey);
        os.Marshal(m_dwMinLevel);
        os.Marshal(m_dwMaxLevel);
        os.Marshal(m_dwCycleUseGold);
        os.Marshal(m_dwCycleUseYuanbao);
        os.Marshal(m_dwLossUseGold);
        os.Marshal(m_dwLossUseYuanbao);
        os.Marshal(m_dwFirstUseGoldLibID);
        os.Marshal(m_dwFirstUseYuanbaoLibID);
        os.Marshal(m_dwSecondUseYuanbaoLibID);
        os.Marshal(m_dwBeforeCycleUseYuanbaoLibID);
        os.Marshal(m_dwCycleUseGoldLibID);
        os.Marshal(m_dwFirstCycleUseYuanbaoLibID);
        os.Marshal(m_dwCycleUseYuanbaoLibID);
        os.Marshal(m_dwFirstCycleUseYuanbaoLibID2);
        os.Marshal(m_dwCycleUseYuanbaoLibID2);
        os.Marshal(m_dwLossUseGoldLibID);
        os.Marshal(m_dwLossUseYuanbaoLibID);
        os.Marshal(m_dwGoldNormalLibID);
        os.Marshal(m_dwYuanbaoNormalLibID);
        os.Marshal(m_dwGoldOnceItemID);
        os.Marshal(m_dwYuanbaoOnceItemID);
        os.Marshal(m_dwOnceYuanbaoCount);
        os.Marshal(m_dwTenTimesYunabaoCount);
        os.Marshal(m_dwFreeGoldRefresh);
        os.Marshal(m_dwFreeYuanbaoRefresh);
        os.Marshal(m_dwBonusItemID);
        os.Marshal(m_dwBonusItemCount);
        return os;
    }

    /// <summary>
    /// Each field is overwritten in place through ref, in the same order Marshal writes, so calling
    /// this on a reused instance replaces all 28 values without needing a Clear first.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        os.UnMarshal(ref m_dwLotteryKey);
        os.UnMarshal(ref m_dwMinLevel);
        os.UnMarshal(ref m_dwMaxLevel);
        os.UnMarshal(ref m_dwCycleUseGold);
        os.UnMarshal(ref m_dwCycleUseYuanbao);
        os.UnMarshal(ref m_dwLossUseGold);
        os.UnMarshal(ref m_dwLossUseYuanbao);
        os.UnMarshal(ref m_dwFirstUseGoldLibID);
        os.UnMarshal(ref m_dwFirstUseYuanbaoLibID);
        os.UnMarshal(ref m_dwSecondUseYuanbaoLibID);
        os.UnMarshal(ref m_dwBeforeCycleUseYuanbaoLibID);
        os.UnMarshal(ref m_dwCycleUseGoldLibID);
        os.UnMarshal(ref m_dwFirstCycleUseYuanbaoLibID);
        os.UnMarshal(ref m_dwCycleUseYuanbaoLibID);
        os.UnMarshal(ref m_dwFirstCycleUseYuanbaoLibID2);
        os.UnMarshal(ref m_dwCycleUseYuanbaoLibID2);
        os.UnMarshal(ref m_dwLossUseGoldLibID);
        os.UnMarshal(ref m_dwLossUseYuanbaoLibID);
        os.UnMarshal(ref m_dwGoldNormalLibID);
        os.UnMarshal(ref m_dwYuanbaoNormalLibID);
        os.UnMarshal(ref m_dwGoldOnceItemID);
        os.UnMarshal(ref m_dwYuanbaoOnceItemID);
        os.UnMarshal(ref m_dwOnceYuanbaoCount);
        os.UnMarshal(ref m_dwTenTimesYunabaoCount);
        os.UnMarshal(ref m_dwFreeGoldRefresh);
        os.UnMarshal(ref m_dwFreeYuanbaoRefresh);
        os.UnMarshal(ref m_dwBonusItemID);
        os.UnMarshal(ref m_dwBonusItemCount);
        return os;
    }
}
