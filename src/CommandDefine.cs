/*
 * Declares shared game enumerations, and every member carries a DescriptionAttribute whose text
 * can be read back through reflection or TypeDescriptor. Most enums use implicit numbering, so a
 * member's value is its position after the last explicit value, and inserting or reordering
 * members renumbers everything after it. Several end with a sentinel such as QUALITY_END or
 * EQT_COUNT whose value is one past the last real member. No enum here is marked with
 * FlagsAttribute.
 */
using System.ComponentModel;

/// <summary>
/// Values are set explicitly from 1 to 50 with no zero member, so default(EOpenFeature) or an unset
/// field holds 0, which matches no named feature.
/// </summary>
public enum EOpenFeature
{
    [Description("经脉")]FEATURE_MERIDIAN = 1,
    [Description("附魔")]FEATURE_ENCHANT = 2,
    [Description("落霞峻机")]FEATURE_LUNJIAN = 3,
    [Description("决胜武双")]FEATURE_WUSHUANG = 4,
    [Description("恩仇录")]FEATURE_ENCHOULU = 5,
    [Description("改时无限")]FEATURE_GAISHIWUXIA = 6,
    [Description("桃花")]FEATURE_TAOHUA = 7,
    [Description("商店")]FEATURE_SHOP = 8,
    [Description("培养-武学")]FEATURE_WUXUE = 9,
    [Description("培养-装备")] FEATURE_EQUIP = 10,
    [Description("培养-升星")]FEATURE_STAR = 11,
    [Description("培养-情缘")]FEATURE_QINGYUAN = 12,
    [Description("任务任务")]FEATURE_TASK = 13,
    [Description("日常任务")]FEATURE_DAILY_TASK = 14,
    [Description("精英关卡")]FEATURE_ELITE_CAMPAIGN = 15,
    [Description("黑市")]FEATURE_BLACK_MARKET = 16,
    [Description("玲珑阁")]FEATURE_LINGLONGGE = 17,
    [Description("押镖")]FEATURE_YABIAO = 18,
    [Description("好友")]FEATURE_FRIEND = 19,
    [Description("帮派")]FEATURE_GUILD = 20,
    [Description("培养-技能升级")]FEATURE_SKILL_LEVELUP = 21,
    [Description("培养-英雄进阶")]FEATURE_HERO_JINGJIE = 22,
    [Description("培养-武将等级")]FEATURE_HERO_LEVELUP = 23,
    [Description("招募")]FEATURE_RECRUITMENT = 24,
    [Description("操作辅助")]FEATURE_OPERATION_ASSIST = 25,
    [Description("托管开关")]FEATURE_OPERATION_AUTO = 26,
    [Description("章节宝箱")]FEATURE_CHAPTER_BOX = 27,
    [Description("")]FEATURE_NEXT_BATTLE = 28,
    [Description("钱庄")]FEATURE_MONEY_SHOP = 29,
    [Description("赠录武将")]FEATURE_GIVE_HERO = 30,
    [Description("武器精炼1")]FEATURE_REFINING_MATERIAL1 = 31,
    [Description("武器精炼2")] FEATURE_REFINING_MATERIAL2 = 32,
    [Description("武器精炼3")] FEATURE_REFINING_MATERIAL3 = 33,
    [Description("武器精炼4")] FEATURE_REFINING_MATERIAL4 = 34,
    [Description("精炼材料获取按钮")]FEATURE_GET_REFINING_MATERIALS = 35,
    [Description("精炼材料一键设置")]FEATURE_SET_REFINING_MATERIALS = 36,
    [Description("精炼按钮")]FEATURE_REFINING = 37,
    [Description("百层塔")]FEATURE_HUNDREDS_TOWERS = 38,
    [Description("天梯赛")]FEATURE_TIANTI = 39,
    [Description("")]FEATURE_CAMPAIGN_FAILED = 40,
    [Description("混灵盒")]FEATURE_SOUL_BOX = 41,
    [Description("神兵谱")]FEATURE_WEAPON = 42,
    [Description("世界频道发送信息")]FEATURE_WORLD_SEND_MESSAGE = 43,  
    [Description("装备一键强化")]FEATURE_ONE_CLICK_ENHANCE = 44,
    [Description("技能一键提升")]FEATURE_ONE_CLICK_SKILL_UPGRADE = 45,
    [Description("双倍掉落")]FEATURE_DOUBLE_DROP = 46,
    [Description("取名")]FEATURE_ACCOUNT_NAME = 47,
    [Description("附魔一键升级")]FEATURE_ONE_CLICK_ENCHANT = 48,
    [Description("传功")]FEATURE_CHUAN_GONG = 49,
    [Description("熔炉商店")]FEATURE_RONG_LU_SHOP = 50,
}

/// <summary>
/// Values rise with rank: QUALITY_NONE is 0, QUALITY_WHITE 1, QUALITY_GLOD5 22 and QUALITY_END 23.
/// Numeric comparison therefore follows declaration order, and a loop from 1 while below
/// QUALITY_END visits each real quality once.
/// </summary>
public enum EQuality
{
    [Description("无效值")]QUALITY_NONE = 0,    //无效值
    [Description("白")]QUALITY_WHITE,
    [Description("绿")]QUALITY_GREEN,
    [Description("蓝")]QUALITY_BLUE,
    [Description("蓝+1")]QUALITY_BLUE1,
    [Description("紫")]QUALITY_PURPLE,
    [Description("紫+1")]QUALITY_PURPLE1,
    [Description("紫+2")]QUALITY_PURPLE2,    
    [Description("橙")]QUALITY_ORANGE,
    [Description("橙+1")]QUALITY_ORANGE1,
    [Description("橙+2")]QUALITY_ORANGE2,
    [Description("橙+3")]QUALITY_ORANGE3,
    [Description("红")]QUALITY_RED,
    [Description("红+1")]QUALITY_RED1,
    [Description("红+2")]QUALITY_RED2,
    [Description("红+3")]QUALITY_RED3,
    [Description("红+4")]QUALITY_RED4,
    [Description("金")]QUALITY_GLOD,
    [Description("金+1")]QUALITY_GLOD1,
    [Description("金+2")]QUALITY_GLOD2,
    [Description("金+3")]QUALITY_GLOD3,
    [Description("金+4")]QUALITY_GLOD4,
    [Description("金+5")]QUALITY_GLOD5,
    [Description("结束用")]QUALITY_END,
}

/// <summary>
/// EQIT_COUNT is 2, the number of item types declared before it.
/// </summary>
public enum EQueueItemType
{
    [Description("个人交友排队")]EQIT_ROLE,
    [Description("副本自建队伍交友排队")]EQIT_TEAM,
    [Description("最大")]EQIT_COUNT
};

/// <summary>
/// EQT_COUNT is 4, and that count includes EQT_INVALID at 0, so the three real queue types occupy 1
/// to 3.
/// </summary>
public enum EQueueType
{
    [Description("无效")]EQT_INVALID,
    [Description("个人随机排队")]EQT_SINGLE,
    [Description("自建队伍")]EQT_TEAM,
    [Description("帮派特殊队伍")]EQT_GUILD_TEAM,
    [Description("结束")]EQT_COUNT,
};

/// <summary>
/// ERT_RANK_NONE is 0 and ERT_RANK_END is 10, so the nine real ranking kinds take 1 to 9.
/// </summary>
public enum ERankType
{
    [Description("无效值")]ERT_RANK_NONE = 0,   //无效值
    [Description("战斗力排行")]ERT_RANK_FIGHTINGGRADE,
    [Description("战队等级排行")]ERT_RANK_LEVEL,
    [Description("竞技场排行")]ERT_RANK_ARENA,
    [Description("个性挑衅伤害排行")]ERT_RANK_ZHENGBA_MAX_DAMAGE,
    [Description("挑衅总伤害排行")]ERT_RANK_ZHENGBA_ALL_DAMAGE,
    [Description("帮派排名")]ERT_RANK_GUILD, 
    [Description("百层塔层数排行")]ERT_RANK_TOWERS_STARS,
    [Description("天梯排名")]ERT_RANK_TIANTI,
    [Description("帮派BOSS排行")]ERT_RANK_GUILDBOSS,
    [Description("结尾")]ERT_RANK_END,  //结尾
}

/// <summary>
/// Only CURRENCYTYPE_NONE is set explicitly, and the four currencies after it follow as 1 to 4.
/// </summary>
public enum EShopCurrencyType
{
	[Description("无效值")]	CURRENCYTYPE_NONE=0,
	[Description("金币")]CURRENCYTYPE_GOLD,
	[Description("元宝")]CURRENCYTYPE_YUANBAO,
	[Description("铜钱币")]CURRENCYTYPE_CURRENCY,
    [Description("帮贡")]CURRENCYTYPE_CONTRIBUTION,
};

/// <summary>
/// Numbering starts at 0 with ECT_YUANBAO, so a default-valued field reads as ECT_YUANBAO rather
/// than as an empty choice.
/// </summary>
public enum ERMBChargeType
{
    [Description("充元宝")] ECT_YUANBAO,
    [Description("月卡")] ECT_MONTH_CARD,
    [Description("永久卡")] ECT_FOREVER_CARD,
    [Description("购买体力")] ECT_TILI,
    [Description("限量限时等级礼包")] ECT_LEVEL_GOODS,
}

/// <summary>
/// ESEX_INVALIDE is 0, so an unset field reads as the invalid member.
/// </summary>
public enum ESex 
{
	[Description("ESEX_INVALIDE")]ESEX_INVALIDE,
	[Description("ESEX_MALE")]ESEX_MALE,
	[Description("ESEX_FEMALE")]ESEX_FEMALE,
	[Description("ESEX_MIDDLE")]ESEX_MIDDLE,
}

/// <summary>
/// The type itself also carries a DescriptionAttribute, in addition to the one on each member.
/// </summary>
[Description("充值类型")]
public enum ESkillChargeType
{
    [Description("固定速度充能")]ESCT_SPEED,
    [Description("固定时间满充耗能")]ESCT_TIME,
    [Description("自由充能")]ESCT_FREE,
    [Description("固定时间定点满充")]ESCT_STATICPOS_TIME,
}

/// <summary>
/// ESKILL_TYPE_UNKNOWN is 0 and ESKILL_TYPE_END is 7, leaving 1 to 6 for the six real skill types.
/// </summary>
public enum ESkillType
{
	[Description("ESKILL_TYPE_UNKNOWN")]	ESKILL_TYPE_UNKNOWN=0,
	[Description("ESKILL_TYPE_XU")]	ESKILL_TYPE_XU,
	[Description("ESKILL_TYPE_PO")]	ESKILL_TYPE_PO,
	[Description("ESKILL_TYPE_ZHI")]	ESKILL_TYPE_ZHI,
	[Description("ESKILL_TYPE_JUE")]	ESKILL_TYPE_JUE,
	[Description("ESKILL_TYPE_KONG")]	ESKILL_TYPE_KONG,
	[Description("ESKILL_TYPE_CHAIN")]	ESKILL_TYPE_CHAIN,
	[Description("ESKILL_TYPE_END")]	ESKILL_TYPE_END,
}

/// <summary>
/// Success is 0, so a default-valued result reads as Success, not as Miss or Dodge.
/// </summary>
[Description("技能结果")]
public enum ESkillResult
{
	[Description("成功")]Success,
	[Description("暴击")]Mortal,
	[Description("未命中")]Miss,
	[Description("被躲")]Dodge,
}

public enum EStarBaoBoxState
{
    [Description("不能打开")]ESBBS_CAN_NOT_OPEN,
    [Description("可以打开")]ESBBS_CAN_OPEN,
    [Description("已经打开")]ESBBS_OPENED,   
}

/// <summary>
/// There is no end sentinel. The 47 members run from TASK_FINISH_NONE at 0 to
/// TASK_FINISH_MERIDIANS_COUNT at 46, so adding a member anywhere before the last renumbers every
/// later one.
/// </summary>
public enum ETaskFinishType
{
    [Description("无效值")]TASK_FINISH_NONE,    //无效值
    [Description("首次通过关卡")]TASK_FINISH_FIRSTPASS_GATE,
    [Description("过完第几关")]TASK_FINISH_PASS_GATE,
    [Description("过完普通关卡第几关")]TASK_FINISH_PASS_NORMAL_GATE,
    [Description("过完精英关卡第几关")]TASK_FINISH_PASS_ELITE_GATE,
    [Description("人达到第几级")]TASK_FINISH_ROLELEVEL,
    [Description("拥有N个武将")]TASK_FINISH_HERO,
    [Description("拥有N个M品质的武将")]TASK_FINISH_HERO_WITH_QUALITY,
    [Description("拥有N个M星级的武将")]TASK_FINISH_HERO_WITH_STARS,
    [Description("抽卡N次")]TASK_FINISH_DRAW_CARD,
    [Description("获得指定武将名")]TASK_FINISH_SPECIAL_HERO,
    [Description("时间段到来，领奖励")]TASK_FINISH_TIME,
    [Description("拥有月卡并取得奖励")]TASK_FINISH_MONTHCARD,
    [Description("装备强化N次")]TASK_FINISH_STRENGTHEN_EQUIP,
    [Description("技能提升N次")]TASK_FINISH_UPGRADE_SKILL,
    [Description("竞技场N次")]TASK_FINISH_ARENA,
    [Description("购买体力N次")]TASK_FINISH_BUY_TILI,
    [Description("装备精炼N次")]TASK_FINISH_REFINING_EQUIP,
    [Description("劫镖N次")]TASK_FINISH_JIEBIAO,
    [Description("护镖N小时")]TASK_FINISH_HUBIAO,
    [Description("比武双N次")]TASK_FINISH_WUSHUANG,
    [Description("个性挑衅N次")]TASK_FINISH_ZHENGBA,
    [Description("桃花关卡N详")]TASK_FINISH_TAOHUA,
    [Description("恩仇录N次")]TASK_FINISH_ENCHOU,
    [Description("")]TASK_FINISH_EQUIP_WITH_QUALITY,
    [Description("")]TASK_FINISH_EQUIP_WITH_COUNT,
    [Description("拥有技能达到N件")]TASK_FINISH_SKILL_LEVEL,
    [Description("点金N次")]TASK_FINISH_DIANJIN,
    [Description("点金等级达到N")]TASK_FINISH_DIANJIN_LEVEL,
    [Description("闯关评分达到N")]TASK_FINISH_CAMPAIGN_GRADE,
    [Description("竞技场达到第N名")]TASK_FINISH_ARENA_RANK,
    [Description("某章节评分达到N")]TASK_FINISH_SINGLE_CAMPAIGN_GRADE,
    [Description("vip达到N级")]TASK_FINISH_VIP,
    [Description("打通N条经脉")]TASK_FINISH_MERIDIANS,
    [Description("打通某条经脉的N个穴位")]TASK_FINISH_ACUPOINT,
    [Description("附魔等级达到N级")]TASK_FINISH_ENCHANT_LEVEL,
    [Description("附魔N次")]TASK_FINISH_ENCHANT_COUNT,
    [Description("百层塔达到N层")]TASK_FINISH_HUNDRED_TOWERS_STAR,
    [Description("打开N次百层塔")]TASK_FINISH_HUNDRED_TOWERS_COUNT,
    [Description("桃花副本达到第N关")]TASK_FINISH_TAOHUA_GATE,
    [Description("任意英雄战力达到N值")]TASK_FINISH_HERO_FIGHTINGGRADE,
    [Description("英雄总战力达到N值")]TASK_FINISH_ALL_FIGHTINGGRADE,
    [Description("个性挑衅留刀对boss造成伤害达到N值")]TASK_FINISH_ZHENGBA_DAMAGE,
    [Description("打通穴位总数")]TASK_FINISH_ACUPOINT_COUNT,
    [Description("天梯赛达到N代N名")]TASK_FINISH_TIANTI_LEVEL,
    [Description("打开N次天梯")]TASK_FINISH_TIANTI_COUNT,
    [Description("打开N次经脉")]TASK_FINISH_MERIDIANS_COUNT,
}

/// <summary>
/// TASKLINK_TYPE_NONE is 0 and TASKLINK_TYPE_END is 14, so the thirteen link targets take 1 to 13.
/// </summary>
public enum ETaskLinkType
{
    [Description("无效值")]TASKLINK_TYPE_NONE,  //无效值
    [Description("前往关卡")]TASKLINK_TYPE_GATE,
    [Description("前往充值")]TASKLINK_TYPE_RECHARGE,
    [Description("英雄列表界面")]TASKLINK_TYPE_HEROLIST,
    [Description("竞技场")]TASKLINK_TYPE_ARENA,
    [Description("比武")]TASKLINK_TYPE_WUSHUANG,
    [Description("个性挑衅入口")]TASKLINK_TYPE_ZHENGBA,
    [Description("培养界面")]TASKLINK_TYPE_DEVELOP,
    [Description("桃花活动界面")]TASKLINK_TYPE_TAOHUA,
    [Description("抽卡界面")]TASKLINK_TYPE_LOTTERY,
    [Description("点金界面")]TASKLINK_TYPE_DIANJIN,
    [Description("恩仇录界面")]TASKLINK_TYPE_ENCHOU,
    [Description("押镖界面")]TASKLINK_TYPE_YABIAO,
    [Description("体力界面")]TASKLINK_TYPE_BUYHP,
    [Description("结尾")]TASKLINK_TYPE_END,    //结尾
}

/// <summary>
/// TASK_STATE_END is 3 but is not the last member. TASK_STATE_DELETE is 4 and
/// TASK_STATE_WAIT_REFRESH is 5, so TASK_STATE_END cannot serve as an upper bound for the range.
/// </summary>
public enum ETaskState {
    [Description("无效值")] TASK_STATE_NONE = 0,//无效值
    [Description("已接")] TASK_STATE_ACCEPTED,//已接
    [Description("已完成可发奖励")] TASK_STATE_CAN_REWARD,//已完成可发奖励
    [Description("结束任务")] TASK_STATE_END,//结束任务
    [Description("任务可删除")] TASK_STATE_DELETE,//任务可删除
    [Description("日常任务等待刷新")]TASK_STATE_WAIT_REFRESH,
};

/// <summary>
/// TASK_TYPE_END is 4, one past the three real task types.
/// </summary>
public enum ETaskType {
    [Description("无效值")] TASK_TYPE_NONE = 0,//无效
    [Description("主线任务")] TASK_TYPE_MAIN,//主线任务
    [Description("日常任务")] TASK_TYPE_DAILY,//日常任务
    [Description("特殊任务")] TASK_TYPE_SPECIAL,//特殊任务
    [Description("结束")] TASK_TYPE_END,//结束
};

/// <summary>
/// Values are set explicitly from 1 to 3 with no zero member, so default(ETeamChangeLeaderReason)
/// matches no named reason.
/// </summary>
public enum ETeamChangeLeaderReason
{
    [Description("队长离开队伍")]ETCLR_LEADER_LEAVE = 1,
    [Description("队长断线")]ETCLR_LEADER_OFFLINE = 2,
    [Description("队长转让")]ETCLR_LEADER_TRANSFER = 3,
}

/// <summary>
/// ETT_COUNT is set to 2, equal to the two team types above it.
/// </summary>
public enum ETeamType
{
    [Description("正常队伍")]ETT_NORMAL_TEAM = 0,
    [Description("系统队伍")]ETT_SYSTEM_TEAM = 1,
    [Description("队伍总数")]ETT_COUNT = 2,
}

/// <summary>
/// EUT_END is 3, one past EUT_HERO (1) and EUT_NPC (2).
/// </summary>
public enum EUnitType
{
	[Description("无效ID")]EUT_INVALID = 0,
	[Description("英雄")]EUT_HERO = 1,
	[Description("npc")]EUT_NPC = 2,
	[Description("结尾用")]EUT_END = 3, 
}



/// <summary>
/// EWST_COUNT is 3, counting the three modes before it. EWST_INVALID comes after it at 4, so the
/// default value 0 is EWST_YCHG, not the invalid marker.
/// </summary>
public enum EWuShuangType
{
	[Description("夜色偷袭")]EWST_YCHG,
	[Description("斩战沙漠")]EWST_ZZDM,
	[Description("蛋牛无缝")]EWST_DNWF,
	[Description("总数")]EWST_COUNT,
	[Description("非法")]EWST_INVALID,
}

public enum EYaBiaoEvent
{
	[Description("拾取镖")]EYBE_PICK,
	[Description("卖镖伤")]EYBE_SOLD,
	[Description("遇战斗")]EYBE_FIGHT,
}

/// <summary>
/// EUS_INVALID is -1, so the default value 0 reads as EUS_IDLE.
/// </summary>
public enum EUnitState
{
    [Description("非法值")]EUS_INVALID = -1,	//非法值
    [Description("空闲")]EUS_IDLE = 0,	//空闲
    [Description("战斗")]EUS_BATTLE = 1,	//战斗
    [Description("死亡")]EUS_DEAD = 2,	//死亡
}

/// <summary>
/// Statuses run 0 to 5 in sequence, and Count at 6 equals the number of statuses. Because the
/// values are sequential rather than single bits, they cannot be OR-ed together as combinable
/// flags.
/// </summary>
[Description("单位状态类型")]
public enum EUnitStatus
{
    [Description("眩晕")] Stun = 0, //眩晕
    [Description("睡眠")] Sleep, //睡眠
    [Description("沉默")] Silence,//沉默
    [Description("禁锢")] Rigid,//禁锢
    [Description("恐惧")] Dread,//恐惧
    [Description("坚固（不受击退）")] Solid,
    [Description("单元状态总数")] Count,//单元状态总数
}
