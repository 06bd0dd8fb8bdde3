// Game enums named by the tables, the protocol records and the core. Enums are marshalled as int
// (COctetsStream.StringKeyedTablesSetsAndEnums.cs) and table columns hold member names (Enum.Parse), so a member's name and
// value are part of the data format. Values run in declaration order except where the code fixes
// them; each such place is named beside the member.

/// <summary>
/// Map (scene) type of a MapCfg row. m_oVecHeroTeamInfo is indexed by it.
/// </summary>
public enum EMapType
{
    EMT_HOME = 0,                   // MapCfg default (MapCfgTable "EMT_HOME")
    EMT_CAMPAIGN,
    EMT_MAP_COPY,
    EMT_ONLINE_ARENA,
    EMT_OFFLINE_ARENA,
    EMT_ZHENGBA,
    EMT_ONLINE_CAMPAIGN,
    EMT_WUSHUANG = 7,               // WuShuangProcessor.GetRealMapType: 7 + challenge type
    EMT_WUSHUANG1 = 8,
    EMT_WUSHUANG2 = 9,
    EMT_TAOHUA = 10,
    EMT_ENCHOU = 11,                // EnChouProcessor.GetRealMapType: 11 + theme index
    EMT_ENCHOU1 = 12,
    EMT_ENCHOU2 = 13,
    EMT_ENCHOU3 = 14,
    EMT_ENCHOU4 = 15,
    EMT_ENCHOU5 = 16,
    EMT_ENCHOU6 = 17,
    EMT_REAL_ARENA,
    EMT_REAL_ZHENGBA,
    EMT_GUILD_BOSS,
    EMT_HUNDREDS_TOWERS,
    EMT_REAL_HUNDREDS_TOWERS,
    EMT_DEFEND_KAIFENG,
    EMT_COUNT,
    EMT_INVALID,
}

/// <summary>
/// NPC kind of a Role row (RoleTable "NpcType", default "ENT_INVALID_NPC").
/// </summary>
public enum ENpcType
{
    ENT_INVALID_NPC = 0,
    ENT_NORMAL_NPC,
    ENT_ELITE_NPC,
    ENT_BOSS,
    ENT_TRAP,
    ENT_BULLET,
    ENT_FOLLOW,
}

/// <summary>
/// Hero class. CCore.GetHerosByType accepts 1 to 3 only, so the three classes are 1..3.
/// </summary>
public enum EHeroType
{
    EHERO_TYPE_INVALIDE = 0,
    EHERO_TYPE_PHYSICS = 1,
    EHERO_TYPE_AGILITY = 2,
    EHERO_TYPE_CONTROL = 3,
}

/// <summary>
/// Item bag kind (BaseItemTable "ItemType", default "ITEMTYPE_NONE").
/// </summary>
public enum EItemType
{
    ITEMTYPE_NONE = 0,
}

/// <summary>
/// Movement state of a unit.
/// </summary>
public enum EMoveState
{
    MOVE_STATE_NULL = 0,
    MOVE_STATE_STAND,
    MOVE_STATE_IDLE,
    MOVE_STATE_WALK,
    MOVE_STATE_RUN,
    MOVE_STATE_DIR,
    MOVE_STATE_DOUBLECLICK,
    MOVE_STATE_ROTATE,
    MOVE_STATE_CHARGE,
    MOVE_STATE_SKILLCHARGE,
    MOVE_STATE_SMALLJUMP,
    MOVE_STATE_HITBACK,
    MOVE_STATE_HITDOWN,
    MOVE_STATE_HITFLOAT,
    MOVE_STATE_HITFLY,
    MOVE_STATE_HITRUSH,
}

/// <summary>
/// Damage kind. DamageShield indexes its shield lists by it, so Physical and Magical equal
/// core.unit.EShieldType.Physical (0) and Magical (1); Mixture is split between the two.
/// </summary>
public enum EDamageType
{
    Physical = 0,
    Magical = 1,
    Mixture = 2,
}

/// <summary>
/// Kungfu slot of a hero: the slots are 1 to 6 (HeroDevelop counts them so); KUNGFU_POS_END is
/// the end marker after them.
/// </summary>
public enum EKungfuPos
{
    KUNGFU_POS_NONE = 0,
    KUNGFU_POS_END = 7,
}

/// <summary>
/// Daily themed challenge. Themes are 0..6 in the order of EnChouCfg's map lists (YYL, CM, DN,
/// THD, SZZT, BWZQ, NZQT); INVALID lies outside them.
/// </summary>
public enum EEnChouType
{
    EECT_YYL = 0,
    EECT_CM,
    EECT_DN,
    EECT_THD,
    EECT_SZZT,
    EECT_BWZQ,
    EECT_NZQT,
    EECT_INVALID,
}

/// <summary>
/// Equipment slot. CoreProxy.GetEquipData walks EEP_WEAPON..EEP_JADEITE; the slots in between
/// follow HeroEquipTable's columns.
/// </summary>
public enum EEquipPart
{
    EQUIP_PART_NONE = 0,
    EEP_WEAPON,
    EEP_ARMOR,
    EEP_HAND,
    EEP_TROUSERS,
    EEP_NECKLACE,
    EEP_HELMET,
    EEP_JADEITE,
}

/// <summary>
/// Shop goods kind (ShopGoodsTable, default "GOODSTYPE_NONE").
/// </summary>
public enum EGoodsType
{
    GOODSTYPE_NONE = 0,
}

/// <summary>
/// Item use kind (ItemUseTable "UseType", default "EIUT_NONE").
/// </summary>
public enum EItemUseType
{
    EIUT_NONE = 0,
    EIUT_HERO_EVOLUTION,
}

public enum ELotteryType
{
    ELT_LOTTERY_NONE = 0,
}

/// <summary>
/// Red-dot notice node (NoticeTagTable "NoticeType"/"ParentNoticeType", default
/// "NOTICE_TYPE_ROOT").
/// </summary>
public enum ENoticeType
{
    NOTICE_TYPE_ROOT = 0,
    NOTICE_TYPE_ACITVITY,
    NOTICE_TYPE_SEVEN_DAY,
    NOTICE_TYPE_THEME1_TASK,
    NOTICE_TYPE_THEME2_TASK,
    NOTICE_TYPE_DAILY_BENEFIT,
    NOTICE_TYPE_BUY_PACKAGE,
    NOTICE_TYPE_VIP,
    NOTICE_TYPE_VIP_PACKAGE,
    NOTICE_TYPE_CHAT_PRIVATE,
    NOTICE_TYPE_CHAT_GUILD,
    NOTICE_TYPE_EQUIP,
    NOTICE_TYPE_EVOLUTION,
    NOTICE_TYPE_SKILL,
    NOTICE_TYPE_KUNGFU,
    NOTICE_TYPE_MAIN_TASK,
    NOTICE_TYPE_DAILY_TASK,
    NOTICE_TYPE_YOKE_SKILL,
    NOTICE_TYPE_LOTTERY_GOLD_FREE,
    NOTICE_TYPE_LOTTERY_YUANBAO_FREE,
    NOTICE_TYPE_SWORDTOMB_LOTTERY,
    NOTICE_TYPE_GATE_BOX,
    NOTICE_TYPE_TAOHUA,
    NOTICE_TYPE_HUNDREDS_TOWERS,
    NOTICE_TYPE_ARENA,
    NOTICE_TYPE_BIAOCHE,
    NOTICE_TYPE_ENCHANT,
    NOTICE_TYPE_MERIDIAN,
    NOTICE_TYPE_ALL_HEROS,
    NOTICE_TYPE_ONE_HERO,
    NOTICE_TYPE_HERO_LEVEL,
    NOTICE_TYPE_SUIT,
    NOTICE_TYPE_SUBLIMATE,
    NOTICE_TYPE_HERO_CALLING,
    NOTICE_TYPE_ELITE_GATE_BOX,
    NOTICE_TYPE_SIGN,
    NOTICE_TYPE_SWORDTOMB_FREE,
    NOTICE_TYPE_MAIL,
    NOTICE_TYPE_THEME_SHOP,
    NOTICE_TYPE_FIRST_RECHARGE,
    NOTICE_TYPE_ACCUMULATIVE_RECHARGE,
    NOTICE_TYPE_MONTH_CARD,
    NOTICE_TYPE_GROWTH_FUND,
    NOTICE_TYPE_NATIONAL_WELFARE,
    NOTICE_TYPE_BUY_TILI,
    NOTICE_TYPE_ZHUANPAN,
    NOTICE_TYPE_LEVEL_TASK,
    NOTICE_TYPE_FIGHTINGGRADE_TASK,
    NOTICE_TYPE_PACKAGE,
    NOTICE_TYPE_GUILD_DYNAMIC,
    NOTICE_TYPE_GUILD_JIBAI,
    NOTICE_TYPE_GUILD_DEFEND_KAIFENG,
    NOTICE_TYPE_SHOP_BLACK_MARKET,
    NOTICE_TYPE_FRIEND,
    NOTICE_TYPE_FESTIVL_EXCHANGE,
    NOTICE_TYPE_LEVEL_REWARD,
    NOTICE_TYPE_LIMIT_LEVEL_GOODS,
}

public enum EGMMessageType
{
    EGMMT_INVLAID = 0,
    EGMMT_SERVER_DEBUG,
}

/// <summary>
/// Answer to a team invite.
/// </summary>
public enum EInviteRes
{
    EINVITE_ACCEPT = 0,
}

public enum ELeaveTeamReason
{
    ETLEAVE_NORMAL = 0,
    ETLEAVE_DISBAND,
}

public enum EJoinQueueReason
{
    EJQR_LEADER_APPLY = 0,
}

public enum ELeaveQueueReason
{
    ELQR_QUEUE_SUCCESS = 0,
}

public enum ELogoutType
{
    ELT_INVALID = 0,
}

public enum EMemberState
{
    EMS_OFFLINE = 0,
}

public enum EGuildConstructType
{
    ECCT_NORMAL = 0,
}

public enum EGuildTitleType
{
    EGTT_INVALID = 0,
    EGTT_LEADER,
    EGTT_VICE_LEADER,
    EGTT_MEMBER,
}

public enum EGuildAccessType
{
    EGAT_NEED_APPROVE = 0,
}

public enum EGuildMsgType
{
    EGMT_GUILD_ENTER = 0,
}

public enum EGuildMemberState
{
    EGMS_NOT_JOINED = 0,
    EGMS_OFFLINE,
}

/// <summary>
/// Only marshalled (COctetsStream.StringKeyedTablesSetsAndEnums.cs); no member is named by the code.
/// </summary>
public enum ECommonDefine
{
}

/// <summary>
/// Record ID in GlobalTable. All global settings, the guild boss ones included, are read from
/// record 1.
/// </summary>
public enum EGlobalCfgType
{
    EGCT_GuildBoss = 1,
}

namespace OBBENOR
{
    public enum CFG_KEY_DEFINE
    {
        /// <summary>
        /// Line number of data row 0 in a tab file: a title row and a column-name row come first,
        /// and lines count from 1.
        /// </summary>
        CFG_BEGIN_LINENO = 3,
    }
}
