/*
 * Holds one global configuration record of scalar settings, strings, lists and sorted maps, and
 * moves it through the CData contract of OBBENOR. The constructor and Clear both set every field
 * to zero, false or an empty string and leave each collection allocated and empty. Clear empties
 * the same collection objects instead of replacing them. Marshal writes the fields to a
 * COctetsStream in one fixed order, and UnMarshal reads them back in that same order: scalars
 * through ref, collections filled in place. Clone chains the two, writing this record to a scratch
 * stream and reading it into a fresh instance from CreateData, so a field must change in the
 * constructor, Clear, Marshal and UnMarshal together, and sit at the same position in the last
 * two.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//////////////////////////////////////////////////////
/// 全局静态配置
//////////////////////////////////////////////////////
public class GlobalCfg : OBBENOR.CData
{
    /// <summary>
    /// A 16-bit ID. It is the first value written and the first value read, so it goes through the
    /// UInt16 overloads on both sides.
    /// </summary>
    public UInt16          m_wID;                                    // 配置ID
    public bool            m_bDebug;                                 // 当前是否为调试状态
    /// <summary>
    /// Byte-wide, so only 0 to 255 can be held. It is written and read through the byte overload,
    /// unlike the UInt32 fields around it.
    /// </summary>
    public byte            m_btInitAccountType;                      // 初始玩家账户类型
	public UInt32		   m_dwTiLiRestoreTimeGap;                   // 体力恢复时间
    /// <summary>
    /// Kept as raw text. Nothing in this class parses or checks the hours and minutes format, and
    /// after construction or Clear it is string.Empty.
    /// </summary>
    public string          m_strDayPassTime;                         // 模拟日过去的时间 小时;分钟
    public string          m_strRealDayPassTime;                     // 真实日过去的时间
    public UInt32          m_dwFreeLotteryTimes;                     // 免费抽取次数
    public UInt32          m_dwQueueLocalServerExistTime;            // 帐号排队在本服务器存在的时间（主要是为了LoadingWindow显示）			
    /// <summary>
    /// These three arena matching values are stored as independent UInt32s. This class enforces no
    /// relation between the first delta, the later delta and the interval, and all three default to
    /// 0.
    /// </summary>
    public UInt32          m_dwArenaBattleDelta;                     // 天梯赛 积分差 查找对手
    public UInt32          m_dwArenaBattleFirstDelta;                // 天梯赛 第一次找对手 积分差
    public UInt32          m_dwArenaBattleIntervalTime;              // 天梯赛 积分差 时间间隔 查找对手
    /// <summary>
    /// Same three-part pattern as the arena matching values above: first delta, later delta and
    /// interval. None of them is checked against the others here.
    /// </summary>
    public UInt32          m_dwGuildTeamQueueLevelDelta;             // 工会团队赛 级别差 匹配
    public UInt32          m_dwGuildTeamQueueLevelFirstDelta;        // 工会团队赛 级别差 
    public UInt32          m_dwGuildTeamQueueLevelIntervalTime;      // 工会团队赛 级别差 时间间隔 查找对手
    public UInt32          m_dwTianTiQueueMatchedAckTime;            // 天梯 查到对手后 确认时间
    public UInt32          m_dwGuildTeamQueueMatchedAckTime;         // 工会团队 查到对手后 确认时间
    public string          m_strArenaRefreshNoticeTime;              // 天梯赛 开服后定时刷新此时候发邮件
    public string          m_strArenaRefreshTime;                    // 天梯赛 开服后定时刷新 具体时间
    public UInt32          m_dwRankLevelUpdateTime;                  // 0-50级 等级排行更新时间
    public UInt32          m_dwRankFightingGradeUpdateTime;          // 排行榜战力成绩一分钟更新
    /// <summary>
    /// Four save intervals as plain UInt32 values. No ordering between the quick and slow intervals
    /// is checked in this class.
    /// </summary>
    public UInt32          m_dwGameServerQuickSaveAccountTime;       // 游戏服务器 上传给账户服务器保存账户数据 重要数据
    public UInt32          m_dwGameServerSlowSaveAccountTime;        // 游戏服务器 上传给账户服务器保存账户数据 次要数据
    public UInt32          m_dwManagerServerSaveAccountTime;         // 账户服务器 保存账户数据的时间间隔
    public UInt32          m_dwManagerServerQuickSaveAccountTime;    // 账户服务器 快速保存的时间间隔
    public UInt32          m_dwAccountFightingGradeSyncTime;         // 完成一次同步战力成绩 到管理服务器的时长
    public UInt32          m_dwAccountFightingGradeUpdateTime;       // 完成一次战力成绩更新到排行且对其他人的关联（好友和列领袖）
    public UInt32          m_dwSaoDangTicket;                        // 扫荡的扫荡券ID
    public string          m_strTaoHuaEnemyFreshTime;                // 桃花坞敌人刷新时间
    /// <summary>
    /// Sorted by its 16-bit key, so each key appears once and enumeration runs in ascending key
    /// order. The map object is created once in the constructor; Clear empties it and UnMarshal
    /// fills it, always the same instance.
    /// </summary>
    public SortedDictionary<UInt16, UInt32>     m_oDianJinBaoJiRate;                      // 点将暴击概率
    public string          m_strLoopRewardStartTime;                 // 循环奖开始天数
    public string          m_strLoopRewardEndTime;                   // 循环奖结束天数
    /// <summary>
    /// Held only as text. Nothing here parses it against the format given in the note, so a
    /// malformed value passes through Marshal and UnMarshal unchanged.
    /// </summary>
    public string          m_strChargeRewardBeginTime;               // 活动开始充能奖励开始时间点   格式为 2013/08/14_00:00:00
    public bool            m_bNeedActivateCode;                      // 是否需要校验码
    // 计数器
    public UInt32          m_dwClientMaxTotalProtocolFrequency;      // 客户端 1秒钟接收协议总数 上限值    300个
    public UInt32          m_dwClientMaxPreProtocolFrequency;        // 客户端 1秒钟接收类协议个数 上限值  30个
    /// <summary>
    /// A whole-number UInt32. The percentage in the note is not applied or range-checked here, and
    /// the same holds for m_dwNextHeroHpLimit.
    /// </summary>
    public UInt32          m_dwChangeHeroHpLimit;                    // 多伦沙场 英雄换场HP限制比例   25%
    public UInt32          m_dwNextHeroHpLimit;                      // 多伦沙场 下一个英雄最低出场HP  50%
    /// <summary>
    /// A signed int, unlike most neighbouring durations, so both Marshal and UnMarshal use their
    /// int overloads for it. Changing its type changes the overload the compiler picks on both
    /// sides, so both must change together.
    /// </summary>
    public int             m_nChangeHeroColdTime;                    // 多伦沙场 自动挑战换场冷却时间
    public UInt32          m_dwFenForBuyOneYuanBao;                  // 1个元宝的等价分币数
    public UInt16          m_wEveryDayFlushTime;                    //日常任务刷新时间
    public UInt32          m_dwDianJinExp;                          //点金获得经验
    /// <summary>
    /// The online, linked, per-second and queue limits are four separate UInt32 values. This class
    /// keeps no relation among them and checks none of them.
    /// </summary>
    public UInt32          m_dwMaxOnLinePlayer;                     // 最大允许在线玩家
    public UInt32          m_dwMaxLinkedPlayer;                     // 最大允许登录玩家
    public UInt32          m_dwEverySecondLoginCount;               // 每秒允许登录的人数
    public UInt32          m_dwLoginQueueMax;                       // 登陆队列允许的最大人数
    public string          m_strQueueFullLogoutInfo;                // 排队满被踢掉的最后一句话
    public UInt32          m_dwExpMedicineID;                       // 武将经验药物ID
    public UInt16          m_wBuyExpMedicineCount;                  //经验药物每日可以购买次数
    public UInt32          m_dwBuyExpMedicineCost;                  // 购买恢复药物需要花费元宝数
    public UInt32          m_dwRobotCount;                          // 机器人数量
    public UInt32          m_dwDefaultHeadImageID;                  // 默认头像的ID
    /// <summary>
    /// An empty list after construction or Clear. UnMarshal receives it without ref, so the stream
    /// can only fill this same list object, never swap in another.
    /// </summary>
    public List<UInt32>    m_oRenameCost;                           // 改名花费元宝数
    public UInt16          m_wSendBonusMailFrequency;               // 发送红包的频率
    public string          m_strGlobalMailSender;                   // 全局邮件的发送人
    public string          m_strNewbieCardMailTitle;                // 发送新手卡的邮件标题
    public string          m_strNewbieCardMailContent;              // 发送新手卡的邮件内容
    public UInt32          m_dwChargePackageFenCount;               // 充值礼包分数
    public UInt32          m_dwChargePackageDropID;                 // 充值礼包掉落包ID
    public UInt32          m_dwSumChargeRewardDayCount;             // 累计充值奖励天数
	/// <summary>
	/// Card prices in fen and rewards in yuan bao are separate UInt32 fields. No conversion through
	/// m_dwFenForBuyOneYuanBao happens anywhere in this class.
	/// </summary>
	public UInt32 		   m_dwMonthCardFirstYuanBaoCount; 			// 月卡第一次奖励元宝数
    public UInt32 		   m_dwMonthCardDayCount;                   // 月卡奖励天数
    public UInt32          m_dwMonthCardSpendFen;                   // 月卡花费分数
    public UInt32          m_dwMonthCardEveryDayGiveYuanBao;        // 月卡每日赠送元宝数
    public UInt32 		   m_dwForeverCardSpendFen; 				// 永久卡花费分数
    public UInt32 		   m_dwForeverCardFirstYuanBaoCount; 	    // 永久卡第一次赠送元宝数
    public UInt32          m_dwForeverCardEveryDayGiveYuanBao;      // 永久卡的每日赠送元宝数
    public UInt32          m_dwChargeTiLiSpendFen;                  // 体力月卡需要话费数
    public UInt32          m_dwChargeTiLiCount;                     // 体力月卡每天赠送体力
    public UInt32          m_dwRankTowersStarsTime;                 // 推天塔最高层排行榜更新时间
    /// <summary>
    /// Still written and read in its fixed slot between m_dwRankTowersStarsTime and
    /// m_dwTowersResetLimit. Dropping it from only one of Marshal or UnMarshal would shift every
    /// field after it.
    /// </summary>
    public UInt32          m_dwFundYuanBao;                         //基金赠送元宝数(废弃)
    public UInt32          m_dwTowersResetLimit;                    // 天塔重置次数
    public UInt32          m_dwInitTianTiMaxScore;                  // 天梯 初始挑战最高分
    public UInt32          m_dwInitTianTiScore;                     // 天梯 初始挑战积分
   	public UInt32 		   m_dwAllServerTianTiSeasonEndRewardPlayCount; // 全服天梯赛段奖励发送次数
	public UInt32 		   m_dwLocalServerTianTiSeasonEndRewardPlayCount; // 本服天梯赛段奖励发送次数
    /// <summary>
    /// Holds unparsed time strings and may be empty. Like every list here it is reused in place
    /// rather than reallocated.
    /// </summary>
    public List<string>    m_oTianTiSeasonEveryDayOpenTime;         // 天梯赛每日开放时间
    public List<uint>      m_oZhengBaDefaultHeroID;                 //争霸赛，默认开局的英雄
    public UInt16          m_wDefendKaiFengBoxDropID;               //保卫开封击杀BOSS掉落
    /// <summary>
    /// Maps a UInt32 key to a double, kept sorted by key. This is the only double-valued
    /// collection; the other fractional settings are single floats, and the stream overload is
    /// chosen by this exact generic type.
    /// </summary>
    public SortedDictionary<UInt32, double> m_oTianTiFailDecreaseScoreRate; // 天梯 失败减分比例
    public List<uint>      m_oTowersResetCost;                      // 天塔重置元宝花费
    public UInt32          m_dwTestServerZoneID;                    //测试服的ZoneID
    public UInt32          m_dwTestServerCount;                     //测试服账户数量
    public UInt16          m_wMaxSkillPoint;                        //符文背包容量
    /// <summary>
    /// Byte-wide VIP level (0 to 255). It goes through the byte overload, as do
    /// m_btExtraTowersResetVipLevel and m_btJumpZhengBaVipLevel.
    /// </summary>
    public Byte 		   m_btVipForFund;						    //基金购买需要的VIP
    public UInt32          m_dwTianTiStartBattleBuffID;             //天梯竞技，bufferID
    public UInt32          m_dwTianTiStartBattleBuffLevel;          //天梯竞技，buffLevel
    public Byte            m_btExtraTowersResetVipLevel;            //额外重置次数需要的VIP等级
    /// <summary>
    /// The minimum, rate and maximum are three independent UInt32 values. Nothing here clamps or
    /// orders them against each other.
    /// </summary>
    public UInt32          m_dwChargeTiLiRewardMinYuanBao;          //充值体力赠送最低元宝数
    public UInt32          m_dwChargeTiLiRewardYuanBaoRate;         //充值体力赠送元宝比例
    public UInt32          m_dwChargeTiLiRewardMaxYuanBao;          //充值体力赠送最高元宝数
    public UInt16          m_wArenaBuffID;                          //竞技场BuffID
    public string          m_strFriendCloseMessage;                 //GM关闭好友功能个人消息
    public UInt32          m_dwTianTiRewardCountEveryDay;           //天梯每天最大获取次数
    public UInt32          m_dwReFreshTaoHuaCost;                   //刷新桃花花费元宝
    /// <summary>
    /// Open times as unparsed strings. It is written and read between m_dwReFreshTaoHuaCost and
    /// m_dwZhengBaMaxDamage.
    /// </summary>
    public List<string>    m_oDefendKaiFengOpenTime;
    public UInt32          m_dwZhengBaMaxDamage;                    //争霸赛合理最大伤害
    public Byte            m_btJumpZhengBaVipLevel;                 //跳过争霸赛需要达到的VIP等级
    public UInt32          m_dwDefendKaifengWeekDropID;             //保卫开封周奖励箱子掉落ID
    public UInt16          m_wArenaFightMap;                        //竞技场战斗地图编号
    public UInt32          m_dwAutoChargeOnLogin;                   //上线自动充值开关值
    public UInt32          m_dwForbidTalkTime;                      // 禁言时间
    public UInt32          m_dwForbidTalkCD;                        // 禁言冷却时间
    public UInt32          m_dwForbidTalkMaxAccountCount;           // 同时禁言玩家数量
    public Byte            m_btSendMailToMemberMaxCount;            // 工会一键发送邮件的最大数量
    public UInt16          m_wZhengbaMap;                           //争霸赛战斗地图ID
    /// <summary>
    /// A list of UInt32 values written just before m_strFestivalTitle and m_oFestivalDescriptions.
    /// Nothing here keeps its length in step with the descriptions list.
    /// </summary>
    public List<uint>      m_oFestivalTypes;
    public string          m_strFestivalTitle;                      //节日标题
    public List<string>    m_oFestivalDescriptions;                 //节日说明
    public UInt32          m_dwGuildViceLeaderLimit;                // 工会副员数量限制
    public UInt32          m_dwTaoHuaFightingBase;                  //桃花坞推荐战力
    public UInt16          m_wHundredsTowersBaseMap;                //百塔之王战斗地图
    public string          m_strFormatLogRankingClock;              //排行榜格式话日志时钟格式

    /// <summary>
    /// A byte-wide count, so values above 255 cannot be stored.
    /// </summary>
    public Byte            m_btGuildBossAccountCount;               // 工会BOSS每次战斗最大玩家个数
    public UInt32          m_dwInheritItemID;                       //传承符在背包中的ID
    public List<string>    m_oGuildBossOpenTime;                    // 工会BOSS开启时间
    public UInt32          m_dwTaoHuaRefreshVip;                    // 刷新桃花VIP等级
    public UInt32          m_dwHeroDecomposeItemID;                 //分解武将是武将的父映射物品id
    public UInt32          m_dwDefendKaiFengOpenLevel;              // 保卫开封开放等级
    public UInt32          m_dwGuildBossOpenLevel;                  // 工会BOSS开放等级
    /// <summary>
    /// Single-precision float, the first of six floats in the stream. Two UInt32 values follow it,
    /// then the five float fields from m_fQingYuanRestrictionInitCoef to
    /// m_fMessageDelayShowSecAfterInteraction.
    /// </summary>
    public float           m_f7DayHongBaoRate;                      //7日红包系数
    public UInt32          m_dwTianTiFailCount;                     //每天最大天梯战斗次数
    public UInt32          m_dwTianTiMinusScoreForFail;             //天梯调教失败轮次减少的积分数（新需求-1版本）
    public float           m_fQingYuanRestrictionInitCoef;          // 情缘限制的系数初始值，当还没有3名武将情缘等级为3时所有的武将的撮合系数都会乘以这个上限值
    public float           m_fQingYuanRestrictionIncreaseCoef;      // 情缘限制的系数的增量，只要有一名武将情缘等级为3，那么情缘值小于3的武将的撮合系数就会增加该增量值
    public float           m_fGuildBossTopRankRefreshSec;           // 工会BOSS战场排序刷新间隔
    public float           m_fGuildBossChangeHeroAfterDeadCountDownSec; // 工会BOSS英雄死亡后换英雄倒计时
    public float           m_fMessageDelayShowSecAfterInteraction; // 聊天信息在互动（如被攻击）后的隐藏延迟时间（秒）
    public UInt16          m_wSendChatVoiceAccountLevel;            //微信语音发送消息权限等级
    public List<UInt32>    m_oSystemMsgHeroID;                      // 种族争霸死亡后武将换切换英雄
    public UInt32          m_dwDefendKaiFengInviteCD;               // 保卫开封协助cd(分钟)
    /// <summary>
    /// The only other signed int in the class besides m_nChangeHeroColdTime. It is read and written
    /// through the int overload at the same slot on both sides.
    /// </summary>
    public int             m_nTianTiChangeHeroCD;                   // 天梯赛中换英雄的时间间隔
    public UInt32          m_dwInviteFightLevel;                     // 协助挑战开放等级
    public UInt32          m_dwInviteFightCD;                        // 协助挑战的时间
    public UInt32          m_dwExtraGuildContributionCount;          // 额外增加的工会分数
    /// <summary>
    /// The last field in the declarations, the constructor, Clear, Marshal and UnMarshal. A new
    /// field appended after it in all five places leaves every existing stream position where it
    /// is.
    /// </summary>
    public UInt16          m_wMinGuildBossMemberCount;              // 开启工会场景所需最小工会人数
    /// <summary>
    /// Sets every field to zero, false or string.Empty and allocates all eleven collections once.
    /// Clear and UnMarshal both use those collections in place and neither allocates, so they
    /// depend on them existing.
    /// </summary>
    public GlobalCfg()
    {
        m_wID = 0;
        m_bDebug = false;
        m_btInitAccountType = 0;
        m_dwTiLiRestoreTimeGap = 0;
        // Strings start as string.Empty rather than null, so a freshly built instance has no null
        // strings to hand to Marshal.
        m_strDayPassTime = string.Empty;
        m_strRealDayPassTime = string.Empty;
        m_dwFreeLotteryTimes = 0;
        m_dwQueueLocalServerExistTime = 0;
        m_dwArenaBattleDelta = 0;
        m_dwArenaBattleFirstDelta = 0;
        m_dwArenaBattleIntervalTime = 0;
        m_dwGuildTeamQueueLevelDelta = 0;
        m_dwGuildTeamQueueLevelFirstDelta = 0;
        m_dwGuildTeamQueueLevelIntervalTime = 0;
        m_dwTianTiQueueMatchedAckTime = 0;
        m_dwGuildTeamQueueMatchedAckTime = 0;
        m_strArenaRefreshNoticeTime = string.Empty;
        m_strArenaRefreshTime = string.Empty;
        m_dwRankLevelUpdateTime = 0;
        m_dwRankFightingGradeUpdateTime = 0;
        m_dwGameServerQuickSaveAccountTime = 0;
        m_dwGameServerSlowSaveAccountTime = 0;
        m_dwManagerServerSaveAccountTime = 0;
        m_dwManagerServerQuickSaveAccountTime = 0;
        m_dwAccountFightingGradeSyncTime = 0;
        m_dwAccountFightingGradeUpdateTime = 0;
        m_dwSaoDangTicket = 0;
        m_strTaoHuaEnemyFreshTime = string.Empty;
        // Allocated here and nowhere else in this class. Clear empties it and UnMarshal fills it,
        // both working on this same object.
        m_oDianJinBaoJiRate = new SortedDictionary<UInt16, UInt32>();
        m_strLoopRewardStartTime = string.Empty;
        m_strLoopRewardEndTime = string.Empty;
        m_strChargeRewardBeginTime = string.Empty;
        m_dwClientMaxTotalProtocolFrequency = 0;
        m_dwClientMaxPreProtocolFrequency = 0;
        m_dwChangeHeroHpLimit = 0;
        m_dwNextHeroHpLimit = 0;
        m_nChangeHeroColdTime = 0;
        m_dwFenForBuyOneYuanBao = 0;
        m_bNeedActivateCode = false;
        m_wEveryDayFlushTime = 0;
        m_dwDianJinExp = 0;
        m_dwMaxOnLinePlayer = 0;
        m_dwMaxLinkedPlayer = 0;
        m_dwEverySecondLoginCount = 0;
        m_dwLoginQueueMax = 0;
        m_strQueueFullLogoutInfo = string.Empty;
        m_dwExpMedicineID = 0;
        m_wBuyExpMedicineCount = 0;
        m_dwBuyExpMedicineCost = 0;
        m_dwRobotCount = 0;
        m_dwDefaultHeadImageID = 0;
        m_oRenameCost = new List<UInt32>();
        m_wSendBonusMailFrequency = 0;
        m_strGlobalMailSender = string.Empty;
        m_strNewbieCardMailTitle = string.Empty;
        m_strNewbieCardMailContent = string.Empty;
        m_dwChargePackageFenCount = 0;
        m_dwChargePackageDropID = 0;
        m_dwSumChargeRewardDayCount = 0;
        m_dwMonthCardFirstYuanBaoCount = 0;
        m_dwMonthCardDayCount = 0;
        m_dwMonthCardSpendFen = 0;
        m_dwMonthCardEveryDayGiveYuanBao = 0;
        m_dwForeverCardSpendFen = 0;
        m_dwForeverCardFirstYuanBaoCount = 0;
        m_dwForeverCardEveryDayGiveYuanBao = 0;
        m_dwChargeTiLiSpendFen = 0;
        m_dwChargeTiLiCount = 0;
        m_dwRankTowersStarsTime = 0;
        m_dwFundYuanBao = 0;
        m_dwTowersResetLimit = 0;
        m_dwInitTianTiMaxScore = 0;
        m_dwInitTianTiScore = 0;
        m_dwAllServerTianTiSeasonEndRewardPlayCount = 0;
        m_dwLocalServerTianTiSeasonEndRewardPlayCount = 0;
        m_oTianTiSeasonEveryDayOpenTime = new List<string>();
        m_oZhengBaDefaultHeroID = new List<uint>();
        m_wDefendKaiFengBoxDropID = 0;
        m_oTianTiFailDecreaseScoreRate = new SortedDictionary<UInt32, double>();
        m_oTowersResetCost = new List<uint>();
        m_dwTestServerZoneID = 0;
        m_dwTestServerCount = 0;
        m_wMaxSkillPoint = 0;
        m_btVipForFund = 0;
        m_dwTianTiStartBattleBuffID = 0;
        m_dwTianTiStartBattleBuffLevel = 0;
        m_btExtraTowersResetVipLevel = 0;
        m_dwChargeTiLiRewardMinYuanBao = 0;
        m_dwChargeTiLiRewardYuanBaoRate = 0;
        m_dwChargeTiLiRewardMaxYuanBao = 0;
        m_wArenaBuffID = 0;
        m_strFriendCloseMessage = string.Empty;
        m_dwTianTiRewardCountEveryDay = 0;
        m_dwReFreshTaoHuaCost = 0;
        m_oDefendKaiFengOpenTime = new List<string>();
        m_dwZhengBaMaxDamage = 0;
        m_btJumpZhengBaVipLevel = 0;
        m_dwDefendKaifengWeekDropID = 0;
        m_wArenaFightMap = 0;
        m_dwAutoChargeOnLogin = 0;
        m_dwForbidTalkTime = 0;
        m_dwForbidTalkCD = 0;
        m_dwForbidTalkMaxAccountCount = 0;
        m_btSendMailToMemberMaxCount = 0;
        m_wZhengbaMap = 0;
        m_oFestivalTypes = new List<uint>();
        m_strFestivalTitle = string.Empty;
        m_oFestivalDescriptions = new List<string>();
        m_dwGuildViceLeaderLimit = 0;
        m_dwTaoHuaFightingBase = 0;
        m_wHundredsTowersBaseMap = 0;
        m_strFormatLogRankingClock = string.Empty;
        m_btGuildBossAccountCount = 0;
        m_dwInheritItemID = 0;
        m_oGuildBossOpenTime = new List<string>();
        m_dwTaoHuaRefreshVip = 0;
        m_dwHeroDecomposeItemID = 0;
        m_dwDefendKaiFengOpenLevel = 0;
        m_dwGuildBossOpenLevel = 0;
        m_f7DayHongBaoRate = 0;
        m_dwTianTiFailCount = 0;
        m_dwTianTiMinusScoreForFail = 0;
        m_fQingYuanRestrictionInitCoef = 0;
        m_fQingYuanRestrictionIncreaseCoef = 0;
        m_fGuildBossTopRankRefreshSec = 0;
        m_fGuildBossChangeHeroAfterDeadCountDownSec = 0;
        m_fMessageDelayShowSecAfterInteraction = 0;
        m_wSendChatVoiceAccountLevel = 0;
        m_oSystemMsgHeroID = new List<UInt32>();
        m_dwDefendKaiFengInviteCD = 0;
        m_nTianTiChangeHeroCD = 0;
        m_dwInviteFightLevel = 0;
        m_dwInviteFightCD = 0;
        m_dwExtraGuildContributionCount = 0;
        m_wMinGuildBossMemberCount = 0;
    }		

	/// <summary>
	/// Returns the record to the constructor's state without allocating. Scalars and strings get
	/// the same defaults the constructor gives, and all eleven collections are emptied in place, so
	/// outside code holding a reference to one of them sees it become empty.
	/// </summary>
	public override void Clear()
	{
        m_wID = 0;
        m_bDebug = false;
        m_btInitAccountType = 0;
        m_dwTiLiRestoreTimeGap = 0;
        m_strDayPassTime = string.Empty;
        m_strRealDayPassTime = string.Empty;
        m_dwFreeLotteryTimes = 0;
        m_dwQueueLocalServerExistTime = 0;
        m_dwArenaBattleDelta = 0;
        m_dwArenaBattleFirstDelta = 0;
        m_dwArenaBattleIntervalTime = 0;
        m_dwGuildTeamQueueLevelDelta = 0;
        m_dwGuildTeamQueueLevelFirstDelta = 0;
        m_dwGuildTeamQueueLevelIntervalTime = 0;
        m_dwTianTiQueueMatchedAckTime = 0;
        m_dwGuildTeamQueueMatchedAckTime = 0;
        m_strArenaRefreshNoticeTime = string.Empty;
        m_strArenaRefreshTime = string.Empty;
        m_dwRankLevelUpdateTime = 0;
        m_dwRankFightingGradeUpdateTime = 0;
        m_dwGameServerQuickSaveAccountTime = 0;
        m_dwGameServerSlowSaveAccountTime = 0;
        m_dwManagerServerSaveAccountTime = 0;
        m_dwManagerServerQuickSaveAccountTime = 0;
        m_dwAccountFightingGradeSyncTime = 0;
        m_dwAccountFightingGradeUpdateTime = 0;
        m_dwSaoDangTicket = 0;
        m_strTaoHuaEnemyFreshTime = string.Empty;
        // Emptied in place rather than replaced. Because the field is public, a null assigned to
        // it from outside would make this call throw NullReferenceException.
        m_oDianJinBaoJiRate.Clear();
        m_strLoopRewardStartTime = string.Empty;
        m_strLoopRewardEndTime = string.Empty;
        m_strChargeRewardBeginTime = string.Empty;
        m_dwClientMaxTotalProtocolFrequency = 0;
        m_dwClientMaxPreProtocolFrequency = 0;
        m_dwChangeHeroHpLimit = 0;
        m_dwNextHeroHpLimit = 0;
        m_nChangeHeroColdTime = 0;
        m_dwFenForBuyOneYuanBao = 0;
        m_bNeedActivateCode = false;
        m_wEveryDayFlushTime = 0;
        m_dwDianJinExp = 0;
        m_dwMaxOnLinePlayer = 0;
        m_dwMaxLinkedPlayer = 0;
        m_dwEverySecondLoginCount = 0;
        m_dwLoginQueueMax = 0;
        m_strQueueFullLogoutInfo = string.Empty;
        m_dwExpMedicineID = 0;
        m_wBuyExpMedicineCount = 0;
        m_dwBuyExpMedicineCost = 0;
        m_dwRobotCount = 0;
        m_dwDefaultHeadImageID = 0;
        // Each collection the constructor allocates has a matching Clear call in this method, so a
        // cleared instance and a new one hold the same values.
        m_oRenameCost.Clear();
        m_wSendBonusMailFrequency = 0;
        m_strGlobalMailSender = string.Empty;
        m_strNewbieCardMailTitle = string.Empty;
        m_strNewbieCardMailContent = string.Empty;
        m_dwChargePackageFenCount = 0;
        m_dwChargePackageDropID = 0;
        m_dwSumChargeRewardDayCount = 0;
        m_dwMonthCardFirstYuanBaoCount = 0;
        m_dwMonthCardDayCount = 0;
        m_dwMonthCardSpendFen = 0;
        m_dwMonthCardEveryDayGiveYuanBao = 0;
        m_dwForeverCardSpendFen = 0;
        m_dwForeverCardFirstYuanBaoCount = 0;
        m_dwForeverCardEveryDayGiveYuanBao = 0;
        m_dwChargeTiLiSpendFen = 0;
        m_dwChargeTiLiCount = 0;
        m_dwRankTowersStarsTime = 0;
        m_dwFundYuanBao = 0;
        m_dwTowersResetLimit = 0;
        m_dwInitTianTiMaxScore = 0;
        m_dwInitTianTiScore = 0;
        m_dwAllServerTianTiSeasonEndRewardPlayCount = 0;
        m_dwLocalServerTianTiSeasonEndRewardPlayCount = 0;
        // Two lists cleared back to back, in the same order they appear in the stream.
        m_oTianTiSeasonEveryDayOpenTime.Clear();
        m_oZhengBaDefaultHeroID.Clear();
        m_wDefendKaiFengBoxDropID = 0;
        m_oTianTiFailDecreaseScoreRate.Clear();
        m_oTowersResetCost.Clear();
        m_dwTestServerZoneID = 0;
        m_dwTestServerCount = 0;
        m_wMaxSkillPoint = 0;
        m_btVipForFund = 0;
        m_dwTianTiStartBattleBuffID = 0;
        m_dwTianTiStartBattleBuffLevel = 0;
        m_btExtraTowersResetVipLevel = 0;
        m_dwChargeTiLiRewardMinYuanBao = 0;
        m_dwChargeTiLiRewardYuanBaoRate = 0;
        m_dwChargeTiLiRewardMaxYuanBao = 0;
        m_wArenaBuffID = 0;
        m_strFriendCloseMessage = string.Empty;
        m_dwTianTiRewardCountEveryDay = 0;
        m_dwReFreshTaoHuaCost = 0;
        m_oDefendKaiFengOpenTime.Clear();
        m_dwZhengBaMaxDamage = 0;
        m_btJumpZhengBaVipLevel = 0;
        m_dwDefendKaifengWeekDropID = 0;
        m_wArenaFightMap = 0;
        m_dwAutoChargeOnLogin = 0;
        m_dwForbidTalkTime = 0;
        m_dwForbidTalkCD = 0;
        m_dwForbidTalkMaxAccountCount = 0;
        m_btSendMailToMemberMaxCount = 0;
        m_wZhengbaMap = 0;
        m_oFestivalTypes.Clear();
        m_strFestivalTitle = string.Empty;
        m_oFestivalDescriptions.Clear();
        m_dwGuildViceLeaderLimit = 0;
        m_dwTaoHuaFightingBase = 0;
        m_wHundredsTowersBaseMap = 0;
        m_strFormatLogRankingClock = string.Empty;
        m_btGuildBossAccountCount = 0;
        m_dwInheritItemID = 0;
        m_oGuildBossOpenTime.Clear();
        m_dwTaoHuaRefreshVip = 0;
        m_dwHeroDecomposeItemID = 0;
        m_dwDefendKaiFengOpenLevel = 0;
        m_dwGuildBossOpenLevel = 0;
        m_f7DayHongBaoRate = 0;
        m_dwTianTiFailCount = 0;
        m_dwTianTiMinusScoreForFail = 0;
        m_fQingYuanRestrictionInitCoef = 0;
        m_fQingYuanRestrictionIncreaseCoef = 0;
        m_fGuildBossTopRankRefreshSec = 0;
        m_fGuildBossChangeHeroAfterDeadCountDownSec = 0;
        m_fMessageDelayShowSecAfterInteraction = 0;
        m_wSendChatVoiceAccountLevel = 0;
        m_oSystemMsgHeroID.Clear();
        m_dwDefendKaiFengInviteCD = 0;
        m_nTianTiChangeHeroCD = 0;
        m_dwInviteFightLevel = 0;
        m_dwInviteFightCD = 0;
        m_dwExtraGuildContributionCount = 0;
        // After this line every field matches the constructor's defaults, which is what UnMarshal
        // into a reused instance starts from when Clear is called first.
        m_wMinGuildBossMemberCount = 0;
	}

	/// <summary>
	/// Factory for an empty instance of this type. Clone calls it so the copy starts from
	/// constructor defaults, with collections of its own.
	/// </summary>
	public override OBBENOR.CData CreateData()
	{
		return new GlobalCfg();				// 创建一个新的配置
	}

	/// <summary>
	/// Copies by a round trip through a scratch stream: Marshal writes every field of this record,
	/// then UnMarshal reads them into a fresh instance. The copy owns its own collection objects,
	/// built by its constructor. A field handled by only one of Marshal or UnMarshal would not come
	/// back correctly. Example: with m_oRenameCost holding {10, 20}, the clone gets a different
	/// list object, filled from the stream.
	/// </summary>
	public override OBBENOR.CData Clone()
	{
        // A new stream for each call, used only inside Clone.
        COctetsStream s = new COctetsStream();
        // Created before any marshaling and read into next, so its collections start empty and no
        // stale entries mix with the values read.
        OBBENOR.CData cfg = this.CreateData();
		// The same stream s carries the bytes from this write to the read on the next line.
		s.Marshal(this);						// 序列化这个配置
		s.UnMarshal(cfg);						// 复制配置
		return cfg;								// 返回配置对象
	}

	/// <summary>
	/// Writes each field in a fixed order, and that order is the record's layout in the stream.
	/// UnMarshal must read the same fields, with the same types, in the same order. The compiler
	/// picks each Marshal overload from the field's declared type, so the UInt16 m_wID and the
	/// UInt32 m_dwTiLiRestoreTimeGap go through different overloads. Returns the stream it was
	/// given.
	/// </summary>
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
        // Explicit cast: any IOctetsStream that is not a COctetsStream throws InvalidCastException
        // here, before anything is written. s and os are the same object.
        COctetsStream s = (COctetsStream)os;
        s.Marshal(m_wID);
        s.Marshal(m_bDebug);
	    s.Marshal(m_btInitAccountType);
		s.Marshal(m_dwTiLiRestoreTimeGap);
		s.Marshal(m_strDayPassTime);
		s.Marshal(m_strRealDayPassTime);
        s.Marshal(m_dwFreeLotteryTimes);
        s.Marshal(m_dwQueueLocalServerExistTime);
        s.Marshal(m_dwArenaBattleDelta);
        s.Marshal(m_dwArenaBattleFirstDelta);
        s.Marshal(m_dwArenaBattleIntervalTime);
        s.Marshal(m_dwGuildTeamQueueLevelDelta);
        s.Marshal(m_dwGuildTeamQueueLevelFirstDelta);
        s.Marshal(m_dwGuildTeamQueueLevelIntervalTime);
        s.Marshal(m_dwTianTiQueueMatchedAckTime);
        s.Marshal(m_dwGuildTeamQueueMatchedAckTime);
        s.Marshal(m_strArenaRefreshNoticeTime);
        s.Marshal(m_strArenaRefreshTime);
        s.Marshal(m_dwRankLevelUpdateTime);
        s.Marshal(m_dwRankFightingGradeUpdateTime);
        s.Marshal(m_dwGameServerQuickSaveAccountTime);
        s.Marshal(m_dwGameServerSlowSaveAccountTime);
        s.Marshal(m_dwManagerServerSaveAccountTime);
        s.Marshal(m_dwManagerServerQuickSaveAccountTime);
        s.Marshal(m_dwAccountFightingGradeSyncTime);
        s.Marshal(m_dwAccountFightingGradeUpdateTime);
        s.Marshal(m_dwSaoDangTicket);
        s.Marshal(m_strTaoHuaEnemyFreshTime);
        // The first collection in the stream, placed between two strings. How its entries are laid
        // out is decided by the stream's SortedDictionary overload.
        s.Marshal(m_oDianJinBaoJiRate);
        s.Marshal(m_strLoopRewardStartTime);
        s.Marshal(m_strLoopRewardEndTime);
        s.Marshal(m_strChargeRewardBeginTime);
        s.Marshal(m_dwClientMaxTotalProtocolFrequency);
        s.Marshal(m_dwClientMaxPreProtocolFrequency);
        s.Marshal(m_dwChangeHeroHpLimit);
        s.Marshal(m_dwNextHeroHpLimit);
        s.Marshal(m_nChangeHeroColdTime);
        s.Marshal(m_dwFenForBuyOneYuanBao);
        // Written here, after m_dwFenForBuyOneYuanBao, not at its declaration position. UnMarshal
        // reads it at the matching spot.
        s.Marshal(m_bNeedActivateCode);
        s.Marshal(m_wEveryDayFlushTime);
        s.Marshal(m_dwDianJinExp);
        s.Marshal(m_dwMaxOnLinePlayer);
        s.Marshal(m_dwMaxLinkedPlayer);
        s.Marshal(m_dwEverySecondLoginCount);
        s.Marshal(m_dwLoginQueueMax);
        s.Marshal(m_strQueueFullLogoutInfo);
        s.Marshal(m_dwExpMedicineID);
        s.Marshal(m_wBuyExpMedicineCount);
        s.Marshal(m_dwBuyExpMedicineCost);
        s.Marshal(m_dwRobotCount);
        s.Marshal(m_dwDefaultHeadImageID);
        // A list written in its slot between m_dwDefaultHeadImageID and m_wSendBonusMailFrequency.
        // The reading side passes the same list without ref.
        s.Marshal(m_oRenameCost);
        s.Marshal(m_wSendBonusMailFrequency);
        s.Marshal(m_strGlobalMailSender);
        s.Marshal(m_strNewbieCardMailTitle);
        s.Marshal(m_strNewbieCardMailContent);
        s.Marshal(m_dwChargePackageFenCount);
        s.Marshal(m_dwChargePackageDropID);
        s.Marshal(m_dwSumChargeRewardDayCount);
        s.Marshal(m_dwMonthCardFirstYuanBaoCount);
        s.Marshal(m_dwMonthCardDayCount);
        s.Marshal(m_dwMonthCardSpendFen);
        s.Marshal(m_dwMonthCardEveryDayGiveYuanBao);
        s.Marshal(m_dwForeverCardSpendFen);
        s.Marshal(m_dwForeverCardFirstYuanBaoCount);
        s.Marshal(m_dwForeverCardEveryDayGiveYuanBao);
        s.Marshal(m_dwChargeTiLiSpendFen);
        s.Marshal(m_dwChargeTiLiCount);
        s.Marshal(m_dwRankTowersStarsTime);
        s.Marshal(m_dwFundYuanBao);
        s.Marshal(m_dwTowersResetLimit);
        s.Marshal(m_dwInitTianTiMaxScore);
        s.Marshal(m_dwInitTianTiScore);
        s.Marshal(m_dwAllServerTianTiSeasonEndRewardPlayCount);
        s.Marshal(m_dwLocalServerTianTiSeasonEndRewardPlayCount);
        s.Marshal(m_oTianTiSeasonEveryDayOpenTime);
        s.Marshal(m_oZhengBaDefaultHeroID);
        s.Marshal(m_wDefendKaiFengBoxDropID);
        // The UInt32-to-double map, written between the default hero list and the tower reset cost
        // list. Its read sits at the same position in UnMarshal.
        s.Marshal(m_oTianTiFailDecreaseScoreRate);
        s.Marshal(m_oTowersResetCost);
        s.Marshal(m_dwTestServerZoneID);
        s.Marshal(m_dwTestServerCount);
        s.Marshal(m_wMaxSkillPoint);
        s.Marshal(m_btVipForFund);
        s.Marshal(m_dwTianTiStartBattleBuffID);
        s.Marshal(m_dwTianTiStartBattleBuffLevel);
        s.Marshal(m_btExtraTowersResetVipLevel);
        s.Marshal(m_dwChargeTiLiRewardMinYuanBao);
        s.Marshal(m_dwChargeTiLiRewardYuanBaoRate);
        s.Marshal(m_dwChargeTiLiRewardMaxYuanBao);
        s.Marshal(m_wArenaBuffID);
        s.Marshal(m_strFriendCloseMessage);
        s.Marshal(m_dwTianTiRewardCountEveryDay);
        s.Marshal(m_dwReFreshTaoHuaCost);
        s.Marshal(m_oDefendKaiFengOpenTime);
        s.Marshal(m_dwZhengBaMaxDamage);
        s.Marshal(m_btJumpZhengBaVipLevel);
        s.Marshal(m_dwDefendKaifengWeekDropID);
        s.Marshal(m_wArenaFightMap);
        s.Marshal(m_dwAutoChargeOnLogin);
        s.Marshal(m_dwForbidTalkTime);
        s.Marshal(m_dwForbidTalkCD);
        s.Marshal(m_dwForbidTalkMaxAccountCount);
        s.Marshal(m_btSendMailToMemberMaxCount);
        s.Marshal(m_wZhengbaMap);
        // The festival type list, title and description list are written consecutively. Swapping
        // any two of them here without doing the same in UnMarshal would put data into fields of
        // the wrong type.
        s.Marshal(m_oFestivalTypes);
        s.Marshal(m_strFestivalTitle);
        s.Marshal(m_oFestivalDescriptions);
        s.Marshal(m_dwGuildViceLeaderLimit);
        s.Marshal(m_dwTaoHuaFightingBase);
        s.Marshal(m_wHundredsTowersBaseMap);
        s.Marshal(m_strFormatLogRankingClock);
        s.Marshal(m_btGuildBossAccountCount);
        s.Marshal(m_dwInheritItemID);
        s.Marshal(m_oGuildBossOpenTime);
        s.Marshal(m_dwTaoHuaRefreshVip);
        s.Marshal(m_dwHeroDecomposeItemID);
        s.Marshal(m_dwDefendKaiFengOpenLevel);
        s.Marshal(m_dwGuildBossOpenLevel);
        // Float written through the float overload. Two UInt32 values and then five floats follow,
        // and UnMarshal repeats that exact run.
        s.Marshal(m_f7DayHongBaoRate);
        s.Marshal(m_dwTianTiFailCount);
        s.Marshal(m_dwTianTiMinusScoreForFail);
        s.Marshal(m_fQingYuanRestrictionInitCoef);
        s.Marshal(m_fQingYuanRestrictionIncreaseCoef);
        s.Marshal(m_fGuildBossTopRankRefreshSec);
        s.Marshal(m_fGuildBossChangeHeroAfterDeadCountDownSec);
        s.Marshal(m_fMessageDelayShowSecAfterInteraction);
        s.Marshal(m_wSendChatVoiceAccountLevel);
        s.Marshal(m_oSystemMsgHeroID);
        s.Marshal(m_dwDefendKaiFengInviteCD);
        // An int written through the int overload, between two UInt32 values. The reader uses ref
        // int at the same slot.
        s.Marshal(m_nTianTiChangeHeroCD);
        s.Marshal(m_dwInviteFightLevel);
        s.Marshal(m_dwInviteFightCD);
        s.Marshal(m_dwExtraGuildContributionCount);
        // The last write. Whatever the stream holds after it belongs to the caller, not to this
        // record.
        s.Marshal(m_wMinGuildBossMemberCount);
        // Returns the caller's stream object; the cast on entry made no copy.
        return os;
    }

	/// <summary>
	/// Reads the fields back in exactly Marshal's order. Scalars and strings are passed by ref and
	/// overwritten. Lists and sorted dictionaries are passed without ref, so the stream can only
	/// fill the existing objects, never replace them, and they must be non-null. Nothing here
	/// empties a collection before filling it; Clone reads into a fresh instance, and calling Clear
	/// first also leaves them empty before the read.
	/// </summary>
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
        // Same explicit cast as in Marshal: a stream of another IOctetsStream type throws
        // InvalidCastException before any field is touched.
        COctetsStream s = (COctetsStream)os;
        // Must match the first write in both type and position: a 16-bit value read through ref
        // UInt16.
        s.UnMarshal(ref m_wID);
        s.UnMarshal(ref m_bDebug);
        s.UnMarshal(ref m_btInitAccountType);
        s.UnMarshal(ref m_dwTiLiRestoreTimeGap);
        s.UnMarshal(ref m_strDayPassTime);
        s.UnMarshal(ref m_strRealDayPassTime);
        s.UnMarshal(ref m_dwFreeLotteryTimes);
        s.UnMarshal(ref m_dwQueueLocalServerExistTime);
        s.UnMarshal(ref m_dwArenaBattleDelta);
        s.UnMarshal(ref m_dwArenaBattleFirstDelta);
        s.UnMarshal(ref m_dwArenaBattleIntervalTime);
        s.UnMarshal(ref m_dwGuildTeamQueueLevelDelta);
        s.UnMarshal(ref m_dwGuildTeamQueueLevelFirstDelta);
        s.UnMarshal(ref m_dwGuildTeamQueueLevelIntervalTime);
        s.UnMarshal(ref m_dwTianTiQueueMatchedAckTime);
        s.UnMarshal(ref m_dwGuildTeamQueueMatchedAckTime);
        s.UnMarshal(ref m_strArenaRefreshNoticeTime);
        s.UnMarshal(ref m_strArenaRefreshTime);
        s.UnMarshal(ref m_dwRankLevelUpdateTime);
        s.UnMarshal(ref m_dwRankFightingGradeUpdateTime);
        s.UnMarshal(ref m_dwGameServerQuickSaveAccountTime);
        s.UnMarshal(ref m_dwGameServerSlowSaveAccountTime);
        s.UnMarshal(ref m_dwManagerServerSaveAccountTime);
        s.UnMarshal(ref m_dwManagerServerQuickSaveAccountTime);
        s.UnMarshal(ref m_dwAccountFightingGradeSyncTime);
        s.UnMarshal(ref m_dwAccountFightingGradeUpdateTime);
        s.UnMarshal(ref m_dwSaoDangTicket);
        s.UnMarshal(ref m_strTaoHuaEnemyFreshTime);
        // No ref, so the map stays the object created by the constructor and is filled in place.
        s.UnMarshal(m_oDianJinBaoJiRate);
        s.UnMarshal(ref m_strLoopRewardStartTime);
        s.UnMarshal(ref m_strLoopRewardEndTime);
        s.UnMarshal(ref m_strChargeRewardBeginTime);
        s.UnMarshal(ref m_dwClientMaxTotalProtocolFrequency);
        s.UnMarshal(ref m_dwClientMaxPreProtocolFrequency);
        s.UnMarshal(ref m_dwChangeHeroHpLimit);
        s.UnMarshal(ref m_dwNextHeroHpLimit);
        // A signed int read through ref int, matching Marshal's int overload at the same position.
        s.UnMarshal(ref m_nChangeHeroColdTime);
        s.UnMarshal(ref m_dwFenForBuyOneYuanBao);
        s.UnMarshal(ref m_bNeedActivateCode);
        s.UnMarshal(ref m_wEveryDayFlushTime);
        s.UnMarshal(ref m_dwDianJinExp);
        s.UnMarshal(ref m_dwMaxOnLinePlayer);
        s.UnMarshal(ref m_dwMaxLinkedPlayer);
        s.UnMarshal(ref m_dwEverySecondLoginCount);
        s.UnMarshal(ref m_dwLoginQueueMax);
        s.UnMarshal(ref m_strQueueFullLogoutInfo);
        s.UnMarshal(ref m_dwExpMedicineID);
        s.UnMarshal(ref m_wBuyExpMedicineCount);
        s.UnMarshal(ref m_dwBuyExpMedicineCost);
        s.UnMarshal(ref m_dwRobotCount);
        s.UnMarshal(ref m_dwDefaultHeadImageID);
        // Filled in place like every collection read here; the list object assigned by the
        // constructor is kept.
        s.UnMarshal(m_oRenameCost);
        s.UnMarshal(ref m_wSendBonusMailFrequency);
        s.UnMarshal(ref m_strGlobalMailSender);
        s.UnMarshal(ref m_strNewbieCardMailTitle);
        s.UnMarshal(ref m_strNewbieCardMailContent);
        s.UnMarshal(ref m_dwChargePackageFenCount);
        s.UnMarshal(ref m_dwChargePackageDropID);
        s.UnMarshal(ref m_dwSumChargeRewardDayCount);
        s.UnMarshal(ref m_dwMonthCardFirstYuanBaoCount);
        s.UnMarshal(ref m_dwMonthCardDayCount);
        s.UnMarshal(ref m_dwMonthCardSpendFen);
        s.UnMarshal(ref m_dwMonthCardEveryDayGiveYuanBao);
        s.UnMarshal(ref m_dwForeverCardSpendFen);
        s.UnMarshal(ref m_dwForeverCardFirstYuanBaoCount);
        s.UnMarshal(ref m_dwForeverCardEveryDayGiveYuanBao);
        s.UnMarshal(ref m_dwChargeTiLiSpendFen);
        s.UnMarshal(ref m_dwChargeTiLiCount);
        s.UnMarshal(ref m_dwRankTowersStarsTime);
        s.UnMarshal(ref m_dwFundYuanBao);
        s.UnMarshal(ref m_dwTowersResetLimit);
        s.UnMarshal(ref m_dwInitTianTiMaxScore);
        s.UnMarshal(ref m_dwInitTianTiScore);
        s.UnMarshal(ref m_dwAllServerTianTiSeasonEndRewardPlayCount);
        s.UnMarshal(ref m_dwLocalServerTianTiSeasonEndRewardPlayCount);
        s.UnMarshal(m_oTianTiSeasonEveryDayOpenTime);
        s.UnMarshal(m_oZhengBaDefaultHeroID);
        s.UnMarshal(ref m_wDefendKaiFengBoxDropID);
        // The UInt32-to-double map is read in place at the same slot as in Marshal, between
        // m_wDefendKaiFengBoxDropID and m_oTowersResetCost.
        s.UnMarshal(m_oTianTiFailDecreaseScoreRate);
        s.UnMarshal(m_oTowersResetCost);
        s.UnMarshal(ref m_dwTestServerZoneID);
        s.UnMarshal(ref m_dwTestServerCount);
        s.UnMarshal(ref m_wMaxSkillPoint);
        s.UnMarshal(ref m_btVipForFund);
        s.UnMarshal(ref m_dwTianTiStartBattleBuffID);
        s.UnMarshal(ref m_dwTianTiStartBattleBuffLevel);
        s.UnMarshal(ref m_btExtraTowersResetVipLevel);
        s.UnMarshal(ref m_dwChargeTiLiRewardMinYuanBao);
        s.UnMarshal(ref m_dwChargeTiLiRewardYuanBaoRate);
        s.UnMarshal(ref m_dwChargeTiLiRewardMaxYuanBao);
        s.UnMarshal(ref m_wArenaBuffID);
        s.UnMarshal(ref m_strFriendCloseMessage);
        s.UnMarshal(ref m_dwTianTiRewardCountEveryDay);
        s.UnMarshal(ref m_dwReFreshTaoHuaCost);
        s.UnMarshal(m_oDefendKaiFengOpenTime);
        s.UnMarshal(ref m_dwZhengBaMaxDamage);
        s.UnMarshal(ref m_btJumpZhengBaVipLevel);
        s.UnMarshal(ref m_dwDefendKaifengWeekDropID);
        s.UnMarshal(ref m_wArenaFightMap);
        s.UnMarshal(ref m_dwAutoChargeOnLogin);
        s.UnMarshal(ref m_dwForbidTalkTime);
        s.UnMarshal(ref m_dwForbidTalkCD);
        s.UnMarshal(ref m_dwForbidTalkMaxAccountCount);
        s.UnMarshal(ref m_btSendMailToMemberMaxCount);
        s.UnMarshal(ref m_wZhengbaMap);
        // The festival fields are read in the same three-step order they were written: type list,
        // title, description list.
        s.UnMarshal(m_oFestivalTypes);
        s.UnMarshal(ref m_strFestivalTitle);
        s.UnMarshal(m_oFestivalDescriptions);
        s.UnMarshal(ref m_dwGuildViceLeaderLimit);
        s.UnMarshal(ref m_dwTaoHuaFightingBase);
        s.UnMarshal(ref m_wHundredsTowersBaseMap);
        s.UnMarshal(ref m_strFormatLogRankingClock);
        s.UnMarshal(ref m_btGuildBossAccountCount);
        s.UnMarshal(ref m_dwInheritItemID);
        s.UnMarshal(m_oGuildBossOpenTime);
        s.UnMarshal(ref m_dwTaoHuaRefreshVip);
        s.UnMarshal(ref m_dwHeroDecomposeItemID);
        s.UnMarshal(ref m_dwDefendKaiFengOpenLevel);
        s.UnMarshal(ref m_dwGuildBossOpenLevel);
        // A float read. As in Marshal, the run from here through
        // m_fMessageDelayShowSecAfterInteraction is one float, two UInt32 values, then five
        // floats.
        s.UnMarshal(ref m_f7DayHongBaoRate);
        s.UnMarshal(ref m_dwTianTiFailCount);
        s.UnMarshal(ref m_dwTianTiMinusScoreForFail);
        s.UnMarshal(ref m_fQingYuanRestrictionInitCoef);
        s.UnMarshal(ref m_fQingYuanRestrictionIncreaseCoef);
        s.UnMarshal(ref m_fGuildBossTopRankRefreshSec);
        s.UnMarshal(ref m_fGuildBossChangeHeroAfterDeadCountDownSec);
        s.UnMarshal(ref m_fMessageDelayShowSecAfterInteraction);
        s.UnMarshal(ref m_wSendChatVoiceAccountLevel);
        // A list of UInt32 filled in place. It is the last collection in the stream, and only
        // scalars follow.
        s.UnMarshal(m_oSystemMsgHeroID);
        s.UnMarshal(ref m_dwDefendKaiFengInviteCD);
        s.UnMarshal(ref m_nTianTiChangeHeroCD);
        s.UnMarshal(ref m_dwInviteFightLevel);
        s.UnMarshal(ref m_dwInviteFightCD);
        s.UnMarshal(ref m_dwExtraGuildContributionCount);
        // The last read. A field appended after m_wMinGuildBossMemberCount in Marshal needs its
        // read added after this line, and its default added to the constructor and Clear.
        s.UnMarshal(ref m_wMinGuildBossMemberCount);
        return os;
    }
}
