/// <summary>
/// Owns one instance of each of 109 table classes, created with the manager, and walks them through
/// shared phases in one fixed order. Init stores the file reader, builds each path from the
/// resource directory, a relative path under Tables/ and an optional ".bytes" ending, and calls
/// Load on each table, returning false at the first failure; only after all 109 succeed does
/// _CheckAll run each Check in the same order. RealLoadAll and CreateAllOctetsFile repeat that walk
/// with RealLoad and CreateOctetsFile, stopping at the first failure. Read-only properties share
/// the instances; UnInit nulls every table field, after which each phase would throw on its first
/// table.
/// </summary>
public class CTableMgr
{
    //IFileReader
    private OBBENOR.IFileReader m_pFileReader;

    /// <summary>
    /// Public; Init copies its strTableFileNameSuffix argument here before any table loads, and
    /// none of the 109 paths Init builds include it.
    /// </summary>
    public string m_strTableFileNameSuffix;

    //各个表
    private GlobalTable m_oGlobalTable = new GlobalTable();
    /// <summary>
    /// Second in every phase; Init reads it from the common/ subfolder rather than directly under
    /// Tables/.
    /// </summary>
    private DianJinCfgTable m_oDianJinCfgTable = new DianJinCfgTable();
    /// <summary>
    /// Its file SkillLevel.txt sits directly under Tables/ and keeps the class's capitalisation,
    /// which Init passes through unchanged.
    /// </summary>
    private SkillLevelTable m_oSkillLevelTable = new SkillLevelTable();
    /// <summary>
    /// Filled from Tables/item/useitem.txt, whose words run in the reverse order of the class name,
    /// so search by file name when tracing its data.
    /// </summary>
    private ItemUseTable m_oItemUseTable = new ItemUseTable();
    /// <summary>
    /// Fifth in every phase, so its Load is reached only after the first four tables have each
    /// returned true.
    /// </summary>
    private WuShuangTable m_oWuShuangTable = new WuShuangTable();
    private HeroChainTable m_oHeroChainTable = new HeroChainTable();
    /// <summary>
    /// Source file is taohuafightgrade.txt, which lacks the "ing" that appears in the class name.
    /// </summary>
    private TaoHuaFightingGradeTable m_oTaoHuaFightingGradeTable = new TaoHuaFightingGradeTable();
    /// <summary>
    /// Handled between TaoHuaFightingGradeTable and TaoHuaDropTable, so the three TaoHua tables
    /// always run one after another in each phase.
    /// </summary>
    private TaoHuaTable m_oTaoHuaTable = new TaoHuaTable();
    private TaoHuaDropTable m_oTaoHuaDropTable = new TaoHuaDropTable();
    /// <summary>
    /// Always handled just before EnChouHeroTable, so in Init its Load has returned true before
    /// EnChouHeroTable's Load is called.
    /// </summary>
    private EnChouTable m_oEnChouTable = new EnChouTable();
    private EnChouHeroTable m_oEnChouHeroTable = new EnChouHeroTable();
    /// <summary>
    /// First of a run of six tables, ending with YaBiaoTable, whose files all sit directly under
    /// Tables/.
    /// </summary>
    private JieBiaoBonusTable m_oJieBiaoBonusTable = new JieBiaoBonusTable();
    private YaBiaoSoldTable m_oYaBiaoSoldTable = new YaBiaoSoldTable();
    private YaBiaoFightReasonTable m_oYaBiaoFightReasonTable = new YaBiaoFightReasonTable();
    private YaBiaoFightTable m_oYaBiaoFightTable = new YaBiaoFightTable();
    private BiaoCheTable m_oBiaoCheTable = new BiaoCheTable();
    /// <summary>
    /// Comes after YaBiaoSoldTable, YaBiaoFightReasonTable, YaBiaoFightTable and BiaoCheTable, but
    /// well before YaBiaoFightingTable, which sits much later in the order.
    /// </summary>
    private YaBiaoTable m_oYaBiaoTable = new YaBiaoTable();
    /// <summary>
    /// Starts a run of five tables, EquipGrowTable through HeroGrowTable, whose file names keep the
    /// same capitalisation as the classes.
    /// </summary>
    private EquipGrowTable m_oEquipGrowTable = new EquipGrowTable();
    private EquipLevelTable m_oEquipLevelTable = new EquipLevelTable();
    private HeroEquipTable m_oHeroEquipTable = new HeroEquipTable();
    private HeroEvolutionTable m_oHeroEvolutionTable = new HeroEvolutionTable();
    private HeroGrowTable m_oHeroGrowTable = new HeroGrowTable();
    /// <summary>
    /// Read from the task/ subfolder, which it shares only with DailyTaskActivityTable.
    /// </summary>
    private TaskTable m_oTaskTable = new TaskTable();
    private PlayerLevelTable m_oPlayerLevelTable = new PlayerLevelTable();
    /// <summary>
    /// Read from Tables/common/tili.txt and handled between PlayerLevelTable and VipTable.
    /// </summary>
    private TiLiTable m_oTiLiTable = new TiLiTable();
    private VipTable m_oVipTable = new VipTable();
    /// <summary>
    /// Source file is Tables/item/item.txt; the "Base" in the class name has no counterpart in the
    /// file name.
    /// </summary>
    private BaseItemTable m_oBaseItemTable = new BaseItemTable();
    /// <summary>
    /// First of eleven tables read from the guild/ subfolder; Init's relative path for it is
    /// Tables/guild/level.txt.
    /// </summary>
    private GuildLevelTable m_oGuildLevelTable = new GuildLevelTable();
    private GuildConstructTable m_oGuildConstructTable = new GuildConstructTable();
    private GuildConstructRewardTable m_oGuildConstructRewardTable = new GuildConstructRewardTable();
    /// <summary>
    /// Source file is YokeSkillSet.txt, not YokeSkill.txt, which matters when matching a log line
    /// to a resource file.
    /// </summary>
    private YokeSkillTable m_oYokeSkillTable = new YokeSkillTable();
    /// <summary>
    /// Read from guild/EnemyHead.txt, yet placed after YokeSkillTable rather than next to the first
    /// three guild tables.
    /// </summary>
    private EnemyHeadTable m_oEnemyHeadTable = new EnemyHeadTable();
    private KaiFengRewardTable m_oKaiFengRewardTable = new KaiFengRewardTable();
    /// <summary>
    /// Its file Equip.txt sits directly under Tables/; the table is handled after the guild tables
    /// EnemyHeadTable and KaiFengRewardTable, not next to EquipGrowTable and EquipLevelTable.
    /// </summary>
    private EquipTable m_oEquipTable = new EquipTable();
    private DefendKaiFengTable m_oDefendKaiFengTable = new DefendKaiFengTable();
    private GuildBossTable m_oGuildBossTable = new GuildBossTable();
    private GuildBossRankRewardTable m_oGuildBossRankRewardTable = new GuildBossRankRewardTable();
    /// <summary>
    /// Placed ahead of KungfuTable and KungfuGrowTable, so in every phase it is handled before
    /// them.
    /// </summary>
    private KungfuGrowExtraTable m_oKungfuGrowExtraTable = new KungfuGrowExtraTable();
    private KungfuTable m_oKungfuTable = new KungfuTable();
    private KungfuGrowTable m_oKungfuGrowTable = new KungfuGrowTable();
    /// <summary>
    /// Source file is Tables/Map.txt; "Cfg" appears only in the class name.
    /// </summary>
    private MapCfgTable m_oMapCfgTable = new MapCfgTable();
    /// <summary>
    /// Source file is Tables/CampaignChapter.txt, sharing only the word Chapter with the class
    /// name.
    /// </summary>
    private ChapterCfgTable m_oChapterCfgTable = new ChapterCfgTable();
    private RoleTable m_oRoleTable = new RoleTable();
    /// <summary>
    /// Third of the four tables read from the item/ subfolder, as heroitem.txt.
    /// </summary>
    private HeroItemTable m_oHeroItemTable = new HeroItemTable();
    /// <summary>
    /// First of the three tables read from the shop/ subfolder, handled one after another with
    /// ShopGoodsTable and ShopRefreshTable.
    /// </summary>
    private ShopTable m_oShopTable = new ShopTable();
    private ShopGoodsTable m_oShopGoodsTable = new ShopGoodsTable();
    private ShopRefreshTable m_oShopRefreshTable = new ShopRefreshTable();
    private LotteryTable m_oLotteryTable = new LotteryTable();
    /// <summary>
    /// Read from battle/Faction.txt; SystemFactionTable is a separate instance with its own file
    /// directly under Tables/.
    /// </summary>
    private FactionTable m_oFactionTable = new FactionTable();
    private ArenaBonusTable m_oArenaBonusTable = new ArenaBonusTable();
    private ArenaPurchaseTable m_oArenaPurchaseTable = new ArenaPurchaseTable();
    private SystemFactionTable m_oSystemFactionTable = new SystemFactionTable();
    /// <summary>
    /// Kept apart from the other YaBiao tables, after SystemFactionTable; its file
    /// yabiaofighting.txt is distinct from the yabiaofight.txt used by YaBiaoFightTable.
    /// </summary>
    private YaBiaoFightingTable m_oYaBiaoFightingTable = new YaBiaoFightingTable();
    private ZhengBaTable m_oZhengBaTable = new ZhengBaTable();
    private AttributeGrowTable m_oAttributeGrowTable = new AttributeGrowTable();
    private MeridianTable m_oMeridianTable = new MeridianTable();
    private SystemBuyCostTable m_oSystemBuyCostTable = new SystemBuyCostTable();
    /// <summary>
    /// Second of the two tables under battle/, read as Drop.txt.
    /// </summary>
    private DropTable m_oDropTable = new DropTable();
    private ForbidTalkTable m_oForbidTalkTable = new ForbidTalkTable();
    private ChatCDTable m_oChatCDTable = new ChatCDTable();
    /// <summary>
    /// Filled from Tables/Enchant.txt, a file name that shares nothing with the class name, while
    /// every log line for it still says PurifyTable.
    /// </summary>
    private PurifyTable m_oPurifyTable = new PurifyTable();
    /// <summary>
    /// First of the two tables read from the charge/ subfolder, handled just before
    /// RewardChargeTable.
    /// </summary>
    private FirstChargeRewardTable m_oFirstChargeRewardTable = new FirstChargeRewardTable();
    private RewardChargeTable m_oRewardChargeTable = new RewardChargeTable();
    private SwordTombTable m_oSwordTombTable = new SwordTombTable();
    private SoulBoxTable m_oSoulBoxTable = new SoulBoxTable();
    /// <summary>
    /// Handled right after SoulBoxTable; its file is soulboxstartserver.txt directly under Tables/.
    /// </summary>
    private SoulBoxStartServerTable m_oSoulBoxStartServerTable = new SoulBoxStartServerTable();
    /// <summary>
    /// Starts a run through DayReceiveTable whose files are under common/, except skillgroup.txt
    /// and Restriction.txt, which sit directly under Tables/.
    /// </summary>
    private SignTable m_oSignTable = new SignTable();
    private ActivityTable m_oActivityTable = new ActivityTable();
    private PackageTable m_oPackageTable = new PackageTable();
    private SkillGroupTable m_oSkillGroupTable = new SkillGroupTable();
    private NoticeTagTable m_oNoticeTagTable = new NoticeTagTable();
    private OpenFeatureTable m_oOpenFeatureTable = new OpenFeatureTable();
    /// <summary>
    /// Read from common/dianjinlevel.txt, far later in the order than DianJinCfgTable, which is
    /// second.
    /// </summary>
    private DianJinLevelTable m_oDianJinLevelTable = new DianJinLevelTable();
    private SystemMsgTable m_oSystemMsgTable = new SystemMsgTable();
    private RestrictionTable m_oRestrictionTable = new RestrictionTable();
    private DayReceiveTable m_oDayReceiveTable = new DayReceiveTable();
    private InheritLevelTable m_oInheritLevelTable = new InheritLevelTable();
    private InheritQualityTable m_oInheritQualityTable = new InheritQualityTable();
    /// <summary>
    /// Its file TowersBuffTable.txt carries the word Table, as do the files of
    /// TowersLayerPrizeTable, TowersStarsPrizeTable, FundPrizeTable, NationalWelfareTable,
    /// KaiFengAttrTable, KaiFengAttrTypeTable, SublimateTable and QingYuanRestrictionTable.
    /// </summary>
    private TowersBuffTable m_oTowersBuffTable = new TowersBuffTable();
    /// <summary>
    /// Read from task/dailytaskactivity.txt and handled between TowersBuffTable and
    /// TowersLayerPrizeTable.
    /// </summary>
    private DailyTaskActivityTable m_oDailyTaskActivityTable = new DailyTaskActivityTable();
    private TowersLayerPrizeTable m_oTowersLayerPrizeTable = new TowersLayerPrizeTable();
    private TowersStarsPrizeTable m_oTowersStarsPrizeTable = new TowersStarsPrizeTable();
    private FundPrizeTable m_oFundPrizeTable = new FundPrizeTable();
    private NationalWelfareTable m_oNationalWelfareTable = new NationalWelfareTable();
    /// <summary>
    /// Read from zhengbaboss.txt directly under Tables/, unlike the TianTi and season tables that
    /// follow it under common/.
    /// </summary>
    private ZhengBaBossTable m_oZhengBaBossTable = new ZhengBaBossTable();
    private TianTiSeasonTable m_oTianTiSeasonTable = new TianTiSeasonTable();
    private TimeReceiveTable m_oTimeReceiveTable = new TimeReceiveTable();
    private RankSeasonTable m_oRankSeasonTable = new RankSeasonTable();
    private TianTiScoreLevelTable m_oTianTiScoreLevelTable = new TianTiScoreLevelTable();
    /// <summary>
    /// Read from guild/KaiFengAttrTable.txt; the only guild/ files handled after it are
    /// KaiFengAttrTypeTable.txt and GuildBossHeroRevive.txt.
    /// </summary>
    private KaiFengAttrTable m_oKaiFengAttrTable = new KaiFengAttrTable();
    private KaiFengAttrTypeTable m_oKaiFengAttrTypeTable = new KaiFengAttrTypeTable();
    /// <summary>
    /// Fourth and last table read from the item/ subfolder.
    /// </summary>
    private ItemExchangeTable m_oItemExchangeTable = new ItemExchangeTable();
    private SuitTable m_oSuitTable = new SuitTable();
    private TianTiHeroAttrTable m_oTianTiHeroAttrTable = new TianTiHeroAttrTable();
    private ZhengBaBonusTable m_oZhengBaBonusTable = new ZhengBaBonusTable();
    private YokeBuffEffectTable m_oYokeBuffEffectTable = new YokeBuffEffectTable();
    /// <summary>
    /// Starts a run of six common/ files: festivaldrop, festivalitem, doubledrop, OnlineRewards,
    /// LevelRewards and festivalpackage.
    /// </summary>
    private FestivalDropTable m_oFestivalDropTable = new FestivalDropTable();
    private FestivalItemTable m_oFestivalItemTable = new FestivalItemTable();
    private DoubleDropTable m_oDoubleDropTable = new DoubleDropTable();
    private OnlineRewardsTable m_oOnlineRewardsTable = new OnlineRewardsTable();
    private LevelRewardsTable m_oLevelRewardsTable = new LevelRewardsTable();
    private FestivalPackageTable m_oFestivalPackageTable = new FestivalPackageTable();
    private SublimateTable m_oSublimateTable = new SublimateTable();
    private LevelGoodsTable m_oLevelGoodsTable = new LevelGoodsTable();
    /// <summary>
    /// Last of the eleven guild/ tables, handled after LevelGoodsTable.
    /// </summary>
    private GuildBossHeroReviveTable m_oGuildBossHeroReviveTable = new GuildBossHeroReviveTable();
    private HeroDecomposeTable m_oHeroDecomposeTable = new HeroDecomposeTable();
    /// <summary>
    /// Its file spendyuanbaofestivalpackage.txt is under common/ but handled apart from the
    /// FestivalPackageTable run.
    /// </summary>
    private SpendYuanBaoFestivalPackageTable m_oSpendYuanBaoFestivalPackageTable = new SpendYuanBaoFestivalPackageTable();
    private QingYuanRestrictionTable m_oQingYuanRestrictionTable = new QingYuanRestrictionTable();
    /// <summary>
    /// Last in every phase: its Load runs only when all 108 earlier loads succeeded, and its Check
    /// is the final step before Init returns true.
    /// </summary>
    private UnlockFeatureTable m_oUnlockFeatureTable = new UnlockFeatureTable();


    //加载表
    public bool Init(string ResourceDirPath, OBBENOR.IFileReader pFileReader, bool bRealLoad, string strTableFileNameSuffix, bool bIsTabFile = true)
    {
	    //设置IFileReader
        m_pFileReader = pFileReader;

        // Stored, like the reader above, before any table loads; if a later Load fails and Init
        // returns false, both fields keep the values from this call.
        m_strTableFileNameSuffix = strTableFileNameSuffix;

        // Reused for every table: each step overwrites it with that table's full path, which is
        // then passed to Load and, on failure, to the log.
        string strFileName;
        // Stays empty for tab files, so paths end in .txt; otherwise ".bytes" is appended after
        // ".txt". Example: ResourceDirPath "Res/" gives "Res/Tables/global.txt" by default and
        // "Res/Tables/global.txt.bytes" when bIsTabFile is false.
        string BytesFileExt1 = string.Empty;
        // Decided once for all tables, and the same bIsTabFile is also forwarded to every Load, so
        // the file ending and the format flag each table receives always agree.
        if (!bIsTabFile)
        {
            BytesFileExt1 = ".bytes";
        }


        // ResourceDirPath is joined by plain concatenation with no separator added, so it must end
        // in one: "Res" would yield "ResTables/global.txt". GlobalTable is the first of 109 loads.
        strFileName = ResourceDirPath + "Tables/global.txt" + BytesFileExt1;
        // Each Load receives the manager itself, the reader stored above, the path, and bRealLoad
        // and bIsTabFile unchanged from Init's arguments; the same five-argument call repeats for
        // every table.
        if (!m_oGlobalTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            // Logs at critical level with the path that failed, then stops; _CheckAll is never
            // reached, so nothing from this call is checked.
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GlobalTable load{0} fail!", strFileName);
            // Returns without calling Load on the remaining 108 tables.
            return false;
        }
        // The common/ subfolder sits between Tables/ and the file name: "Res/" gives
        // "Res/Tables/common/dianjincfg.txt".
        strFileName = ResourceDirPath + "Tables/common/dianjincfg.txt" + BytesFileExt1;
        // Runs only after GlobalTable loaded; if this Load reaches another table through the
        // manager passed in, only GlobalTable has been loaded by then.
        if (!m_oDianJinCfgTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinCfgTable load{0} fail!", strFileName);
            return false;
        }
        // The mixed-case name SkillLevel.txt is handed to Load exactly as written, so the file's
        // case on disk must match whatever the reader requires.
        strFileName = ResourceDirPath + "Tables/SkillLevel.txt" + BytesFileExt1;
        if (!m_oSkillLevelTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SkillLevelTable load{0} fail!", strFileName);
            // A failure here leaves 106 tables unloaded.
            return false;
        }
        // The log for this step says ItemUseTable while the path it prints ends in useitem.txt, so
        // the two names must be matched by hand.
        strFileName = ResourceDirPath + "Tables/item/useitem.txt" + BytesFileExt1;
        if (!m_oItemUseTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemUseTable load{0} fail!", strFileName);
            return false;
        }
        // Fifth load; if it fails, the four tables before it remain loaded and the 104 after it
        // are not touched.
        strFileName = ResourceDirPath + "Tables/wushuang.txt" + BytesFileExt1;
        if (!m_oWuShuangTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("WuShuangTable load{0} fail!", strFileName);
            return false;
        }
        // Path resolves to ResourceDirPath + "Tables/herochain.txt", plus ".bytes" when bIsTabFile
        // is false.
        strFileName = ResourceDirPath + "Tables/herochain.txt" + BytesFileExt1;
        if (!m_oHeroChainTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroChainTable load{0} fail!", strFileName);
            return false;
        }
        // The file name drops the "ing" of the class name; a failure is logged as
        // TaoHuaFightingGradeTable with a path ending taohuafightgrade.txt.
        strFileName = ResourceDirPath + "Tables/taohuafightgrade.txt" + BytesFileExt1;
        if (!m_oTaoHuaFightingGradeTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable load{0} fail!", strFileName);
            return false;
        }
        // Second of the three consecutive TaoHua loads.
        strFileName = ResourceDirPath + "Tables/taohua.txt" + BytesFileExt1;
        if (!m_oTaoHuaTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable load{0} fail!", strFileName);
            return false;
        }
        // Completes the TaoHua run; a failure here leaves 100 tables unloaded.
        strFileName = ResourceDirPath + "Tables/taohuadrop.txt" + BytesFileExt1;
        if (!m_oTaoHuaDropTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable load{0} fail!", strFileName);
            return false;
        }
        // Tenth load; EnChouTable must succeed before EnChouHeroTable's Load is ever called.
        strFileName = ResourceDirPath + "Tables/enchou.txt" + BytesFileExt1;
        if (!m_oEnChouTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnChouTable load{0} fail!", strFileName);
            return false;
        }
        // Reached only if EnChouTable loaded, since each failure returns at once.
        strFileName = ResourceDirPath + "Tables/enchouhero.txt" + BytesFileExt1;
        if (!m_oEnChouHeroTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnChouHeroTable load{0} fail!", strFileName);
            return false;
        }
        // Begins the run of six files that sit directly under Tables/, from jiebiaobonus.txt to
        // yabiao.txt.
        strFileName = ResourceDirPath + "Tables/jiebiaobonus.txt" + BytesFileExt1;
        if (!m_oJieBiaoBonusTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable load{0} fail!", strFileName);
            return false;
        }
        // Thirteenth load; a failure leaves 96 tables unloaded and nothing checked.
        strFileName = ResourceDirPath + "Tables/yabiaosold.txt" + BytesFileExt1;
        if (!m_oYaBiaoSoldTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable load{0} fail!", strFileName);
            return false;
        }
        // yabiaofightreason.txt loads before yabiaofight.txt, the reverse of what alphabetical
        // order would give.
        strFileName = ResourceDirPath + "Tables/yabiaofightreason.txt" + BytesFileExt1;
        if (!m_oYaBiaoFightReasonTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable load{0} fail!", strFileName);
            return false;
        }
        // Not to be confused with yabiaofighting.txt, which YaBiaoFightingTable loads much later.
        strFileName = ResourceDirPath + "Tables/yabiaofight.txt" + BytesFileExt1;
        if (!m_oYaBiaoFightTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable load{0} fail!", strFileName);
            return false;
        }
        // Sixteenth load, handled between YaBiaoFightTable and YaBiaoTable.
        strFileName = ResourceDirPath + "Tables/biaoche.txt" + BytesFileExt1;
        if (!m_oBiaoCheTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BiaoCheTable load{0} fail!", strFileName);
            return false;
        }
        // Last of the six-table run; after it the capitalised Equip and Hero files begin.
        strFileName = ResourceDirPath + "Tables/yabiao.txt" + BytesFileExt1;
        if (!m_oYaBiaoTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoTable load{0} fail!", strFileName);
            return false;
        }
        // EquipGrow.txt keeps its capital letters in the path; Load receives it as written.
        strFileName = ResourceDirPath + "Tables/EquipGrow.txt" + BytesFileExt1;
        if (!m_oEquipGrowTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipGrowTable load{0} fail!", strFileName);
            return false;
        }
        // Nineteenth load; EquipGrowTable has already loaded when this one is called.
        strFileName = ResourceDirPath + "Tables/EquipLevel.txt" + BytesFileExt1;
        if (!m_oEquipLevelTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipLevelTable load{0} fail!", strFileName);
            return false;
        }
        // The path is ResourceDirPath + "Tables/HeroEquip.txt", with ".bytes" added only for
        // non-tab loads.
        strFileName = ResourceDirPath + "Tables/HeroEquip.txt" + BytesFileExt1;
        if (!m_oHeroEquipTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable load{0} fail!", strFileName);
            return false;
        }
        // Twenty-first load; a failure leaves 88 tables unloaded.
        strFileName = ResourceDirPath + "Tables/HeroEvolution.txt" + BytesFileExt1;
        if (!m_oHeroEvolutionTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable load{0} fail!", strFileName);
            return false;
        }
        // Last of the five capitalised Equip and Hero files loaded in a row.
        strFileName = ResourceDirPath + "Tables/HeroGrow.txt" + BytesFileExt1;
        if (!m_oHeroGrowTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroGrowTable load{0} fail!", strFileName);
            return false;
        }
        // First of the two loads from the task/ subfolder: "Res/" gives
        // "Res/Tables/task/task.txt".
        strFileName = ResourceDirPath + "Tables/task/task.txt" + BytesFileExt1;
        if (!m_oTaskTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaskTable load{0} fail!", strFileName);
            return false;
        }
        // Twenty-fourth load; its file PlayerLevel.txt sits directly under Tables/.
        strFileName = ResourceDirPath + "Tables/PlayerLevel.txt" + BytesFileExt1;
        if (!m_oPlayerLevelTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PlayerLevelTable load{0} fail!", strFileName);
            return false;
        }
        // The common/ subfolder appears again here, after a run of files directly under Tables/.
        strFileName = ResourceDirPath + "Tables/common/tili.txt" + BytesFileExt1;
        if (!m_oTiLiTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TiLiTable load{0} fail!", strFileName);
            return false;
        }
        // Twenty-sixth load; a failure here stops Init with 83 tables still unloaded.
        strFileName = ResourceDirPath + "Tables/vip.txt" + BytesFileExt1;
        if (!m_oVipTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable load{0} fail!", strFileName);
            return false;
        }
        // Loads item/item.txt under the log name BaseItemTable.
        strFileName = ResourceDirPath + "Tables/item/item.txt" + BytesFileExt1;
        if (!m_oBaseItemTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BaseItemTable load{0} fail!", strFileName);
            return false;
        }
        // First of eleven guild/ loads: "Res/" gives "Res/Tables/guild/level.txt".
        strFileName = ResourceDirPath + "Tables/guild/level.txt" + BytesFileExt1;
        if (!m_oGuildLevelTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildLevelTable load{0} fail!", strFileName);
            return false;
        }
        // Second guild/ load, immediately followed by constructreward.txt.
        strFileName = ResourceDirPath + "Tables/guild/construct.txt" + BytesFileExt1;
        if (!m_oGuildConstructTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructTable load{0} fail!", strFileName);
            return false;
        }
        // Thirtieth load; a failure leaves 79 tables unloaded.
        strFileName = ResourceDirPath + "Tables/guild/constructreward.txt" + BytesFileExt1;
        if (!m_oGuildConstructRewardTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable load{0} fail!", strFileName);
            return false;
        }
        // The path ends in YokeSkillSet.txt even though the log line names YokeSkillTable.
        strFileName = ResourceDirPath + "Tables/YokeSkillSet.txt" + BytesFileExt1;
        if (!m_oYokeSkillTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeSkillTable load{0} fail!", strFileName);
            return false;
        }
        // The guild/ folder again, with EnemyHead.txt spelled in mixed case.
        strFileName = ResourceDirPath + "Tables/guild/EnemyHead.txt" + BytesFileExt1;
        if (!m_oEnemyHeadTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnemyHeadTable load{0} fail!", strFileName);
            return false;
        }
        // Thirty-third load, still under guild/.
        strFileName = ResourceDirPath + "Tables/guild/KaiFengReward.txt" + BytesFileExt1;
        if (!m_oKaiFengRewardTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable load{0} fail!", strFileName);
            return false;
        }
        // Equip.txt sits directly under Tables/ and is loaded between two guild/ files.
        strFileName = ResourceDirPath + "Tables/Equip.txt" + BytesFileExt1;
        if (!m_oEquipTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipTable load{0} fail!", strFileName);
            return false;
        }
        // DefendKaiFeng.txt under guild/; a failure leaves 74 tables unloaded.
        strFileName = ResourceDirPath + "Tables/guild/DefendKaiFeng.txt" + BytesFileExt1;
        if (!m_oDefendKaiFengTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable load{0} fail!", strFileName);
            return false;
        }
        // GuildBoss.txt loads before GuildBossRankReward.txt, and far before
        // GuildBossHeroRevive.txt.
        strFileName = ResourceDirPath + "Tables/guild/GuildBoss.txt" + BytesFileExt1;
        if (!m_oGuildBossTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable load{0} fail!", strFileName);
            return false;
        }
        // Thirty-seventh load and the last guild/ file until KaiFengAttrTable.txt.
        strFileName = ResourceDirPath + "Tables/guild/GuildBossRankReward.txt" + BytesFileExt1;
        if (!m_oGuildBossRankRewardTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable load{0} fail!", strFileName);
            return false;
        }
        // KungfuGrowExtra.txt loads before both Kungfu.txt and KungfuGrow.txt.
        strFileName = ResourceDirPath + "Tables/KungfuGrowExtra.txt" + BytesFileExt1;
        if (!m_oKungfuGrowExtraTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable load{0} fail!", strFileName);
            return false;
        }
        // Thirty-ninth load; KungfuGrowExtraTable has already loaded when this is called.
        strFileName = ResourceDirPath + "Tables/Kungfu.txt" + BytesFileExt1;
        if (!m_oKungfuTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuTable load{0} fail!", strFileName);
            return false;
        }
        // Fortieth load; a failure here leaves 69 tables unloaded.
        strFileName = ResourceDirPath + "Tables/KungfuGrow.txt" + BytesFileExt1;
        if (!m_oKungfuGrowTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuGrowTable load{0} fail!", strFileName);
            return false;
        }
        // The path ends in Map.txt while the log name is MapCfgTable.
        strFileName = ResourceDirPath + "Tables/Map.txt" + BytesFileExt1;
        if (!m_oMapCfgTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable load{0} fail!", strFileName);
            return false;
        }
        // The path ends in CampaignChapter.txt while the log name is ChapterCfgTable.
        strFileName = ResourceDirPath + "Tables/CampaignChapter.txt" + BytesFileExt1;
        if (!m_oChapterCfgTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ChapterCfgTable load{0} fail!", strFileName);
            return false;
        }
        // Forty-third load, Role.txt directly under Tables/.
        strFileName = ResourceDirPath + "Tables/Role.txt" + BytesFileExt1;
        if (!m_oRoleTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable load{0} fail!", strFileName);
            return false;
        }
        // Third item/ load: "Res/" gives "Res/Tables/item/heroitem.txt".
        strFileName = ResourceDirPath + "Tables/item/heroitem.txt" + BytesFileExt1;
        if (!m_oHeroItemTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroItemTable load{0} fail!", strFileName);
            return false;
        }
        // First of three shop/ loads in a row.
        strFileName = ResourceDirPath + "Tables/shop/shop.txt" + BytesFileExt1;
        if (!m_oShopTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable load{0} fail!", strFileName);
            return false;
        }
        // Second shop/ load; a failure leaves 63 tables unloaded.
        strFileName = ResourceDirPath + "Tables/shop/shopgoods.txt" + BytesFileExt1;
        if (!m_oShopGoodsTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopGoodsTable load{0} fail!", strFileName);
            return false;
        }
        // Last of the shop/ loads.
        strFileName = ResourceDirPath + "Tables/shop/shoprefresh.txt" + BytesFileExt1;
        if (!m_oShopRefreshTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopRefreshTable load{0} fail!", strFileName);
            return false;
        }
        // Forty-eighth load, lottery.txt directly under Tables/.
        strFileName = ResourceDirPath + "Tables/lottery.txt" + BytesFileExt1;
        if (!m_oLotteryTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LotteryTable load{0} fail!", strFileName);
            return false;
        }
        // First battle/ load: "Res/" gives "Res/Tables/battle/Faction.txt".
        strFileName = ResourceDirPath + "Tables/battle/Faction.txt" + BytesFileExt1;
        if (!m_oFactionTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FactionTable load{0} fail!", strFileName);
            return false;
        }
        // Fiftieth load; a failure leaves 59 tables unloaded.
        strFileName = ResourceDirPath + "Tables/arenabonus.txt" + BytesFileExt1;
        if (!m_oArenaBonusTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ArenaBonusTable load{0} fail!", strFileName);
            return false;
        }
        // Loaded right after arenabonus.txt.
        strFileName = ResourceDirPath + "Tables/arenapurchase.txt" + BytesFileExt1;
        if (!m_oArenaPurchaseTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable load{0} fail!", strFileName);
            return false;
        }
        // systemfaction.txt sits directly under Tables/, unlike battle/Faction.txt loaded three
        // steps earlier.
        strFileName = ResourceDirPath + "Tables/systemfaction.txt" + BytesFileExt1;
        if (!m_oSystemFactionTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemFactionTable load{0} fail!", strFileName);
            return false;
        }
        // yabiaofighting.txt, separate from the yabiaofight.txt loaded as the fifteenth table.
        strFileName = ResourceDirPath + "Tables/yabiaofighting.txt" + BytesFileExt1;
        if (!m_oYaBiaoFightingTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable load{0} fail!", strFileName);
            return false;
        }
        // Fifty-fourth load, zhengba.txt directly under Tables/.
        strFileName = ResourceDirPath + "Tables/zhengba.txt" + BytesFileExt1;
        if (!m_oZhengBaTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaTable load{0} fail!", strFileName);
            return false;
        }
        // AttributeGrow.txt keeps its capitals; a failure leaves 54 tables unloaded.
        strFileName = ResourceDirPath + "Tables/AttributeGrow.txt" + BytesFileExt1;
        if (!m_oAttributeGrowTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("AttributeGrowTable load{0} fail!", strFileName);
            return false;
        }
        // Fifty-sixth load, Meridian.txt directly under Tables/.
        strFileName = ResourceDirPath + "Tables/Meridian.txt" + BytesFileExt1;
        if (!m_oMeridianTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("MeridianTable load{0} fail!", strFileName);
            return false;
        }
        // Back to common/: "Res/" gives "Res/Tables/common/systembuycost.txt".
        strFileName = ResourceDirPath + "Tables/common/systembuycost.txt" + BytesFileExt1;
        if (!m_oSystemBuyCostTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable load{0} fail!", strFileName);
            return false;
        }
        // Second and last battle/ load.
        strFileName = ResourceDirPath + "Tables/battle/Drop.txt" + BytesFileExt1;
        if (!m_oDropTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DropTable load{0} fail!", strFileName);
            return false;
        }
        // Fifty-ninth load; a failure leaves 50 tables unloaded.
        strFileName = ResourceDirPath + "Tables/forbidtalk.txt" + BytesFileExt1;
        if (!m_oForbidTalkTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ForbidTalkTable load{0} fail!", strFileName);
            return false;
        }
        // chatcd.txt directly under Tables/, loaded right after forbidtalk.txt.
        strFileName = ResourceDirPath + "Tables/chatcd.txt" + BytesFileExt1;
        if (!m_oChatCDTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ChatCDTable load{0} fail!", strFileName);
            return false;
        }
        // The path ends in Enchant.txt while the log name is PurifyTable; this is the only place
        // that links the two.
        strFileName = ResourceDirPath + "Tables/Enchant.txt" + BytesFileExt1;
        if (!m_oPurifyTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PurifyTable load{0} fail!", strFileName);
            return false;
        }
        // First charge/ load: "Res/" gives "Res/Tables/charge/firstcharge.txt".
        strFileName = ResourceDirPath + "Tables/charge/firstcharge.txt" + BytesFileExt1;
        if (!m_oFirstChargeRewardTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable load{0} fail!", strFileName);
            return false;
        }
        // Second charge/ load; a failure leaves 46 tables unloaded.
        strFileName = ResourceDirPath + "Tables/charge/rewardcharge.txt" + BytesFileExt1;
        if (!m_oRewardChargeTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable load{0} fail!", strFileName);
            return false;
        }
        // Sixty-fourth load, swordtomb.txt directly under Tables/.
        strFileName = ResourceDirPath + "Tables/swordtomb.txt" + BytesFileExt1;
        if (!m_oSwordTombTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SwordTombTable load{0} fail!", strFileName);
            return false;
        }
        // soulbox.txt loads immediately before soulboxstartserver.txt.
        strFileName = ResourceDirPath + "Tables/soulbox.txt" + BytesFileExt1;
        if (!m_oSoulBoxTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable load{0} fail!", strFileName);
            return false;
        }
        // Sixty-sixth load; a failure leaves 43 tables unloaded.
        strFileName = ResourceDirPath + "Tables/soulboxstartserver.txt" + BytesFileExt1;
        if (!m_oSoulBoxStartServerTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable load{0} fail!", strFileName);
            return false;
        }
        // Starts a stretch of common/ loads that runs through dayreceive.txt with two exceptions.
        strFileName = ResourceDirPath + "Tables/common/sign.txt" + BytesFileExt1;
        if (!m_oSignTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SignTable load{0} fail!", strFileName);
            return false;
        }
        // common/activity.txt, the sixty-eighth load.
        strFileName = ResourceDirPath + "Tables/common/activity.txt" + BytesFileExt1;
        if (!m_oActivityTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ActivityTable load{0} fail!", strFileName);
            return false;
        }
        // common/package.txt; its log name is PackageTable.
        strFileName = ResourceDirPath + "Tables/common/package.txt" + BytesFileExt1;
        if (!m_oPackageTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PackageTable load{0} fail!", strFileName);
            return false;
        }
        // One of the two exceptions in the common/ stretch: skillgroup.txt sits directly under
        // Tables/.
        strFileName = ResourceDirPath + "Tables/skillgroup.txt" + BytesFileExt1;
        if (!m_oSkillGroupTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SkillGroupTable load{0} fail!", strFileName);
            return false;
        }
        // Seventy-first load; a failure leaves 38 tables unloaded.
        strFileName = ResourceDirPath + "Tables/common/noticetag.txt" + BytesFileExt1;
        if (!m_oNoticeTagTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable load{0} fail!", strFileName);
            return false;
        }
        // common/openfeature.txt, loaded long before common/UnlockFeature.txt, which is the last
        // table of all.
        strFileName = ResourceDirPath + "Tables/common/openfeature.txt" + BytesFileExt1;
        if (!m_oOpenFeatureTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("OpenFeatureTable load{0} fail!", strFileName);
            return false;
        }
        // common/dianjinlevel.txt, seventy-one loads after common/dianjincfg.txt.
        strFileName = ResourceDirPath + "Tables/common/dianjinlevel.txt" + BytesFileExt1;
        if (!m_oDianJinLevelTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinLevelTable load{0} fail!", strFileName);
            return false;
        }
        // Seventy-fourth load; a failure leaves 35 tables unloaded.
        strFileName = ResourceDirPath + "Tables/common/systemmsg.txt" + BytesFileExt1;
        if (!m_oSystemMsgTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable load{0} fail!", strFileName);
            return false;
        }
        // The second exception in the common/ stretch: Restriction.txt sits directly under Tables/
        // with a capital R.
        strFileName = ResourceDirPath + "Tables/Restriction.txt" + BytesFileExt1;
        if (!m_oRestrictionTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RestrictionTable load{0} fail!", strFileName);
            return false;
        }
        // Last file of the common/ stretch, the seventy-sixth load.
        strFileName = ResourceDirPath + "Tables/common/dayreceive.txt" + BytesFileExt1;
        if (!m_oDayReceiveTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DayReceiveTable load{0} fail!", strFileName);
            return false;
        }
        // inheritlevel.txt loads immediately before inheritquality.txt, both directly under
        // Tables/.
        strFileName = ResourceDirPath + "Tables/inheritlevel.txt" + BytesFileExt1;
        if (!m_oInheritLevelTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritLevelTable load{0} fail!", strFileName);
            return false;
        }
        // Seventy-eighth load; a failure leaves 31 tables unloaded.
        strFileName = ResourceDirPath + "Tables/inheritquality.txt" + BytesFileExt1;
        if (!m_oInheritQualityTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable load{0} fail!", strFileName);
            return false;
        }
        // The file name itself ends in "Table": "Res/" gives "Res/Tables/TowersBuffTable.txt".
        strFileName = ResourceDirPath + "Tables/TowersBuffTable.txt" + BytesFileExt1;
        if (!m_oTowersBuffTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersBuffTable load{0} fail!", strFileName);
            return false;
        }
        // Second task/ load, placed between two Towers files.
        strFileName = ResourceDirPath + "Tables/task/dailytaskactivity.txt" + BytesFileExt1;
        if (!m_oDailyTaskActivityTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable load{0} fail!", strFileName);
            return false;
        }
        // Eighty-first load; TowersBuffTable has already loaded when this one is called.
        strFileName = ResourceDirPath + "Tables/TowersLayerPrizeTable.txt" + BytesFileExt1;
        if (!m_oTowersLayerPrizeTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable load{0} fail!", strFileName);
            return false;
        }
        // TowersStarsPrizeTable.txt follows TowersLayerPrizeTable.txt directly.
        strFileName = ResourceDirPath + "Tables/TowersStarsPrizeTable.txt" + BytesFileExt1;
        if (!m_oTowersStarsPrizeTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable load{0} fail!", strFileName);
            return false;
        }
        // Eighty-third load; a failure leaves 26 tables unloaded.
        strFileName = ResourceDirPath + "Tables/FundPrizeTable.txt" + BytesFileExt1;
        if (!m_oFundPrizeTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FundPrizeTable load{0} fail!", strFileName);
            return false;
        }
        // NationalWelfareTable.txt directly under Tables/.
        strFileName = ResourceDirPath + "Tables/NationalWelfareTable.txt" + BytesFileExt1;
        if (!m_oNationalWelfareTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("NationalWelfareTable load{0} fail!", strFileName);
            return false;
        }
        // zhengbaboss.txt, loaded long after zhengba.txt, which is the fifty-fourth load.
        strFileName = ResourceDirPath + "Tables/zhengbaboss.txt" + BytesFileExt1;
        if (!m_oZhengBaBossTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable load{0} fail!", strFileName);
            return false;
        }
        // Begins four common/ loads in a row, ending with tiantiscorelevel.txt.
        strFileName = ResourceDirPath + "Tables/common/tiantiseason.txt" + BytesFileExt1;
        if (!m_oTianTiSeasonTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable load{0} fail!", strFileName);
            return false;
        }
        // Eighty-seventh load; a failure leaves 22 tables unloaded.
        strFileName = ResourceDirPath + "Tables/common/timereceive.txt" + BytesFileExt1;
        if (!m_oTimeReceiveTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TimeReceiveTable load{0} fail!", strFileName);
            return false;
        }
        // common/rankseason.txt, handled between timereceive.txt and tiantiscorelevel.txt.
        strFileName = ResourceDirPath + "Tables/common/rankseason.txt" + BytesFileExt1;
        if (!m_oRankSeasonTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable load{0} fail!", strFileName);
            return false;
        }
        // Last of the four consecutive common/ loads.
        strFileName = ResourceDirPath + "Tables/common/tiantiscorelevel.txt" + BytesFileExt1;
        if (!m_oTianTiScoreLevelTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable load{0} fail!", strFileName);
            return false;
        }
        // guild/KaiFengAttrTable.txt, the ninetieth load, far from the other KaiFeng files loaded
        // around the thirtieth.
        strFileName = ResourceDirPath + "Tables/guild/KaiFengAttrTable.txt" + BytesFileExt1;
        if (!m_oKaiFengAttrTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable load{0} fail!", strFileName);
            return false;
        }
        // Ninety-first load; a failure leaves 18 tables unloaded.
        strFileName = ResourceDirPath + "Tables/guild/KaiFengAttrTypeTable.txt" + BytesFileExt1;
        if (!m_oKaiFengAttrTypeTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable load{0} fail!", strFileName);
            return false;
        }
        // Last item/ load: "Res/" gives "Res/Tables/item/itemexchange.txt".
        strFileName = ResourceDirPath + "Tables/item/itemexchange.txt" + BytesFileExt1;
        if (!m_oItemExchangeTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable load{0} fail!", strFileName);
            return false;
        }
        // suit.txt directly under Tables/, the ninety-third load.
        strFileName = ResourceDirPath + "Tables/suit.txt" + BytesFileExt1;
        if (!m_oSuitTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable load{0} fail!", strFileName);
            return false;
        }
        // common/tiantiheroattr.txt, separated from the other TianTi files by three loads.
        strFileName = ResourceDirPath + "Tables/common/tiantiheroattr.txt" + BytesFileExt1;
        if (!m_oTianTiHeroAttrTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable load{0} fail!", strFileName);
            return false;
        }
        // Ninety-fifth load; a failure leaves 14 tables unloaded.
        strFileName = ResourceDirPath + "Tables/zhengbabonus.txt" + BytesFileExt1;
        if (!m_oZhengBaBonusTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable load{0} fail!", strFileName);
            return false;
        }
        // YokeBuffEffect.txt directly under Tables/, far after YokeSkillSet.txt.
        strFileName = ResourceDirPath + "Tables/YokeBuffEffect.txt" + BytesFileExt1;
        if (!m_oYokeBuffEffectTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable load{0} fail!", strFileName);
            return false;
        }
        // Begins six common/ loads in a row that end with festivalpackage.txt.
        strFileName = ResourceDirPath + "Tables/common/festivaldrop.txt" + BytesFileExt1;
        if (!m_oFestivalDropTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalDropTable load{0} fail!", strFileName);
            return false;
        }
        // Ninety-eighth load; a failure leaves 11 tables unloaded.
        strFileName = ResourceDirPath + "Tables/common/festivalitem.txt" + BytesFileExt1;
        if (!m_oFestivalItemTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable load{0} fail!", strFileName);
            return false;
        }
        // common/doubledrop.txt, the middle of the six-file common/ run.
        strFileName = ResourceDirPath + "Tables/common/doubledrop.txt" + BytesFileExt1;
        if (!m_oDoubleDropTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DoubleDropTable load{0} fail!", strFileName);
            return false;
        }
        // OnlineRewards.txt keeps its capitals inside the common/ folder.
        strFileName = ResourceDirPath + "Tables/common/OnlineRewards.txt" + BytesFileExt1;
        if (!m_oOnlineRewardsTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable load{0} fail!", strFileName);
            return false;
        }
        // The hundred-and-first load; a failure leaves 8 tables unloaded.
        strFileName = ResourceDirPath + "Tables/common/LevelRewards.txt" + BytesFileExt1;
        if (!m_oLevelRewardsTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LevelRewardsTable load{0} fail!", strFileName);
            return false;
        }
        // Last file of the six-file common/ run.
        strFileName = ResourceDirPath + "Tables/common/festivalpackage.txt" + BytesFileExt1;
        if (!m_oFestivalPackageTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalPackageTable load{0} fail!", strFileName);
            return false;
        }
        // SublimateTable.txt directly under Tables/.
        strFileName = ResourceDirPath + "Tables/SublimateTable.txt" + BytesFileExt1;
        if (!m_oSublimateTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SublimateTable load{0} fail!", strFileName);
            return false;
        }
        // common/LevelGoods.txt, the hundred-and-fourth load.
        strFileName = ResourceDirPath + "Tables/common/LevelGoods.txt" + BytesFileExt1;
        if (!m_oLevelGoodsTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LevelGoodsTable load{0} fail!", strFileName);
            return false;
        }
        // Last guild/ load: "Res/" gives "Res/Tables/guild/GuildBossHeroRevive.txt".
        strFileName = ResourceDirPath + "Tables/guild/GuildBossHeroRevive.txt" + BytesFileExt1;
        if (!m_oGuildBossHeroReviveTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable load{0} fail!", strFileName);
            return false;
        }
        // A failure here leaves 3 tables unloaded.
        strFileName = ResourceDirPath + "Tables/herodecompose.txt" + BytesFileExt1;
        if (!m_oHeroDecomposeTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable load{0} fail!", strFileName);
            return false;
        }
        // common/spendyuanbaofestivalpackage.txt, loaded apart from common/festivalpackage.txt.
        strFileName = ResourceDirPath + "Tables/common/spendyuanbaofestivalpackage.txt" + BytesFileExt1;
        if (!m_oSpendYuanBaoFestivalPackageTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable load{0} fail!", strFileName);
            return false;
        }
        // Second to last load, QingYuanRestrictionTable.txt directly under Tables/.
        strFileName = ResourceDirPath + "Tables/QingYuanRestrictionTable.txt" + BytesFileExt1;
        if (!m_oQingYuanRestrictionTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable load{0} fail!", strFileName);
            return false;
        }
        // Final load; reaching it means all 108 earlier loads returned true.
        strFileName = ResourceDirPath + "Tables/common/UnlockFeature.txt" + BytesFileExt1;
        if (!m_oUnlockFeatureTable.Load(this, m_pFileReader, strFileName, bRealLoad, bIsTabFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable load{0} fail!", strFileName);
            return false;
        }




        // Runs only after every one of the 109 Load calls returned true, so each Check is reached
        // with all tables past Load.
        if (!_CheckAll())
        {
            // The failing table has already logged its own Check failure inside _CheckAll; this
            // adds a second critical line.
            OBBENOR.CLogProcessor.Instance().LOG_CRI("CheckAll fail!");
            // Init returns false here with every table loaded, so a failed check leaves the loaded
            // data in place.
            return false;
        }
        // The only path to true: all 109 loads and all 109 checks succeeded.
        return true;
    }

    /// <summary>
    /// Clears the manager's references to all 109 tables in load order, without calling any method
    /// on them first; the reader and the suffix are left as they are. Since the tables are only
    /// created by the field initialisers, a later Init, RealLoadAll, CreateAllOctetsFile or
    /// property use finds null, and the first three throw NullReferenceException on their first
    /// table.
    /// </summary>
    public void UnInit()
    {
// GlobalTable goes first, so after UnInit the very first call in Init and RealLoadAll hits this
// null.
m_oGlobalTable=null;
m_oDianJinCfgTable=null;
m_oSkillLevelTable=null;
m_oItemUseTable=null;
m_oWuShuangTable=null;
m_oHeroChainTable=null;
m_oTaoHuaFightingGradeTable=null;
m_oTaoHuaTable=null;
m_oTaoHuaDropTable=null;
m_oEnChouTable=null;
m_oEnChouHeroTable=null;
m_oJieBiaoBonusTable=null;
m_oYaBiaoSoldTable=null;
m_oYaBiaoFightReasonTable=null;
m_oYaBiaoFightTable=null;
m_oBiaoCheTable=null;
m_oYaBiaoTable=null;
m_oEquipGrowTable=null;
m_oEquipLevelTable=null;
m_oHeroEquipTable=null;
m_oHeroEvolutionTable=null;
m_oHeroGrowTable=null;
// A caller still holding a reference taken earlier from a property keeps that instance alive; only
// the manager's own reference is dropped.
m_oTaskTable=null;
m_oPlayerLevelTable=null;
m_oTiLiTable=null;
m_oVipTable=null;
m_oBaseItemTable=null;
m_oGuildLevelTable=null;
m_oGuildConstructTable=null;
m_oGuildConstructRewardTable=null;
m_oYokeSkillTable=null;
m_oEnemyHeadTable=null;
m_oKaiFengRewardTable=null;
m_oEquipTable=null;
m_oDefendKaiFengTable=null;
m_oGuildBossTable=null;
m_oGuildBossRankRewardTable=null;
m_oKungfuGrowExtraTable=null;
m_oKungfuTable=null;
m_oKungfuGrowTable=null;
m_oMapCfgTable=null;
m_oChapterCfgTable=null;
m_oRoleTable=null;
m_oHeroItemTable=null;
m_oShopTable=null;
m_oShopGoodsTable=null;
m_oShopRefreshTable=null;
m_oLotteryTable=null;
m_oFactionTable=null;
m_oArenaBonusTable=null;
m_oArenaPurchaseTable=null;
m_oSystemFactionTable=null;
m_oYaBiaoFightingTable=null;
m_oZhengBaTable=null;
m_oAttributeGrowTable=null;
m_oMeridianTable=null;
m_oSystemBuyCostTable=null;
m_oDropTable=null;
m_oForbidTalkTable=null;
m_oChatCDTable=null;
// Clearing m_oPurifyTable drops the instance that was filled from Enchant.txt.
m_oPurifyTable=null;
m_oFirstChargeRewardTable=null;
m_oRewardChargeTable=null;
m_oSwordTombTable=null;
m_oSoulBoxTable=null;
m_oSoulBoxStartServerTable=null;
m_oSignTable=null;
m_oActivityTable=null;
m_oPackageTable=null;
m_oSkillGroupTable=null;
m_oNoticeTagTable=null;
m_oOpenFeatureTable=null;
m_oDianJinLevelTable=null;
m_oSystemMsgTable=null;
m_oRestrictionTable=null;
m_oDayReceiveTable=null;
m_oInheritLevelTable=null;
m_oInheritQualityTable=null;
m_oTowersBuffTable=null;
m_oDailyTaskActivityTable=null;
m_oTowersLayerPrizeTable=null;
m_oTowersStarsPrizeTable=null;
m_oFundPrizeTable=null;
m_oNationalWelfareTable=null;
m_oZhengBaBossTable=null;
m_oTianTiSeasonTable=null;
m_oTimeReceiveTable=null;
m_oRankSeasonTable=null;
m_oTianTiScoreLevelTable=null;
m_oKaiFengAttrTable=null;
m_oKaiFengAttrTypeTable=null;
m_oItemExchangeTable=null;
m_oSuitTable=null;
m_oTianTiHeroAttrTable=null;
m_oZhengBaBonusTable=null;
m_oYokeBuffEffectTable=null;
m_oFestivalDropTable=null;
m_oFestivalItemTable=null;
m_oDoubleDropTable=null;
m_oOnlineRewardsTable=null;
m_oLevelRewardsTable=null;
m_oFestivalPackageTable=null;
m_oSublimateTable=null;
m_oLevelGoodsTable=null;
m_oGuildBossHeroReviveTable=null;
m_oHeroDecomposeTable=null;
m_oSpendYuanBaoFestivalPackageTable=null;
m_oQingYuanRestrictionTable=null;
// Last of the 109 clears; from here on every property returns null.
m_oUnlockFeatureTable=null;
    }
    //真正加载，一起加载
    public bool RealLoadAll()
    {
        // Walks the same 109 tables in the same order as Init, calling RealLoad and stopping at
        // the first false. Init never calls this method, and no Check runs after it here, so
        // _CheckAll's checks are not repeated for anything RealLoad does.
        if (!m_oGlobalTable.RealLoad())
        {
            // Since this method builds no paths, the log takes the file name from the table's own
            // GetFileName.
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GlobalTable RealLoad fail! FileName:{0}", m_oGlobalTable.GetFileName());
            // Returning here leaves the remaining 108 tables without a RealLoad call.
            return false;
        }
        if (!m_oDianJinCfgTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinCfgTable RealLoad fail! FileName:{0}", m_oDianJinCfgTable.GetFileName());
            return false;
        }
        // Third RealLoad; GlobalTable and DianJinCfgTable have already returned true.
        if (!m_oSkillLevelTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SkillLevelTable RealLoad fail! FileName:{0}", m_oSkillLevelTable.GetFileName());
            return false;
        }
        if (!m_oItemUseTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemUseTable RealLoad fail! FileName:{0}", m_oItemUseTable.GetFileName());
            return false;
        }
        if (!m_oWuShuangTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("WuShuangTable RealLoad fail! FileName:{0}", m_oWuShuangTable.GetFileName());
            return false;
        }
        if (!m_oHeroChainTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroChainTable RealLoad fail! FileName:{0}", m_oHeroChainTable.GetFileName());
            return false;
        }
        if (!m_oTaoHuaFightingGradeTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable RealLoad fail! FileName:{0}", m_oTaoHuaFightingGradeTable.GetFileName());
            return false;
        }
        if (!m_oTaoHuaTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable RealLoad fail! FileName:{0}", m_oTaoHuaTable.GetFileName());
            return false;
        }
        // A failure here leaves 100 tables without RealLoad, the same count as a Load failure at
        // this step in Init.
        if (!m_oTaoHuaDropTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable RealLoad fail! FileName:{0}", m_oTaoHuaDropTable.GetFileName());
            return false;
        }
        if (!m_oEnChouTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnChouTable RealLoad fail! FileName:{0}", m_oEnChouTable.GetFileName());
            return false;
        }
        if (!m_oEnChouHeroTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnChouHeroTable RealLoad fail! FileName:{0}", m_oEnChouHeroTable.GetFileName());
            return false;
        }
        if (!m_oJieBiaoBonusTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable RealLoad fail! FileName:{0}", m_oJieBiaoBonusTable.GetFileName());
            return false;
        }
        if (!m_oYaBiaoSoldTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable RealLoad fail! FileName:{0}", m_oYaBiaoSoldTable.GetFileName());
            return false;
        }
        if (!m_oYaBiaoFightReasonTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable RealLoad fail! FileName:{0}", m_oYaBiaoFightReasonTable.GetFileName());
            return false;
        }
        if (!m_oYaBiaoFightTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable RealLoad fail! FileName:{0}", m_oYaBiaoFightTable.GetFileName());
            return false;
        }
        if (!m_oBiaoCheTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BiaoCheTable RealLoad fail! FileName:{0}", m_oBiaoCheTable.GetFileName());
            return false;
        }
        // Last of the six-table run that begins with JieBiaoBonusTable.
        if (!m_oYaBiaoTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoTable RealLoad fail! FileName:{0}", m_oYaBiaoTable.GetFileName());
            return false;
        }
        if (!m_oEquipGrowTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipGrowTable RealLoad fail! FileName:{0}", m_oEquipGrowTable.GetFileName());
            return false;
        }
        if (!m_oEquipLevelTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipLevelTable RealLoad fail! FileName:{0}", m_oEquipLevelTable.GetFileName());
            return false;
        }
        if (!m_oHeroEquipTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable RealLoad fail! FileName:{0}", m_oHeroEquipTable.GetFileName());
            return false;
        }
        if (!m_oHeroEvolutionTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable RealLoad fail! FileName:{0}", m_oHeroEvolutionTable.GetFileName());
            return false;
        }
        if (!m_oHeroGrowTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroGrowTable RealLoad fail! FileName:{0}", m_oHeroGrowTable.GetFileName());
            return false;
        }
        if (!m_oTaskTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaskTable RealLoad fail! FileName:{0}", m_oTaskTable.GetFileName());
            return false;
        }
        if (!m_oPlayerLevelTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PlayerLevelTable RealLoad fail! FileName:{0}", m_oPlayerLevelTable.GetFileName());
            return false;
        }
        if (!m_oTiLiTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TiLiTable RealLoad fail! FileName:{0}", m_oTiLiTable.GetFileName());
            return false;
        }
        if (!m_oVipTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable RealLoad fail! FileName:{0}", m_oVipTable.GetFileName());
            return false;
        }
        // BaseItemTable's logged file name is whatever GetFileName reports, which in Init was set
        // up from item/item.txt.
        if (!m_oBaseItemTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BaseItemTable RealLoad fail! FileName:{0}", m_oBaseItemTable.GetFileName());
            return false;
        }
        if (!m_oGuildLevelTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildLevelTable RealLoad fail! FileName:{0}", m_oGuildLevelTable.GetFileName());
            return false;
        }
        if (!m_oGuildConstructTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructTable RealLoad fail! FileName:{0}", m_oGuildConstructTable.GetFileName());
            return false;
        }
        if (!m_oGuildConstructRewardTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable RealLoad fail! FileName:{0}", m_oGuildConstructRewardTable.GetFileName());
            return false;
        }
        // A failure here logs YokeSkillTable together with the file name the table reports.
        if (!m_oYokeSkillTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeSkillTable RealLoad fail! FileName:{0}", m_oYokeSkillTable.GetFileName());
            return false;
        }
        if (!m_oEnemyHeadTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnemyHeadTable RealLoad fail! FileName:{0}", m_oEnemyHeadTable.GetFileName());
            return false;
        }
        if (!m_oKaiFengRewardTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable RealLoad fail! FileName:{0}", m_oKaiFengRewardTable.GetFileName());
            return false;
        }
        if (!m_oEquipTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipTable RealLoad fail! FileName:{0}", m_oEquipTable.GetFileName());
            return false;
        }
        if (!m_oDefendKaiFengTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable RealLoad fail! FileName:{0}", m_oDefendKaiFengTable.GetFileName());
            return false;
        }
        if (!m_oGuildBossTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable RealLoad fail! FileName:{0}", m_oGuildBossTable.GetFileName());
            return false;
        }
        if (!m_oGuildBossRankRewardTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable RealLoad fail! FileName:{0}", m_oGuildBossRankRewardTable.GetFileName());
            return false;
        }
        // KungfuGrowExtraTable is real-loaded before KungfuTable and KungfuGrowTable, matching
        // Init's order.
        if (!m_oKungfuGrowExtraTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable RealLoad fail! FileName:{0}", m_oKungfuGrowExtraTable.GetFileName());
            return false;
        }
        if (!m_oKungfuTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuTable RealLoad fail! FileName:{0}", m_oKungfuTable.GetFileName());
            return false;
        }
        if (!m_oKungfuGrowTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuGrowTable RealLoad fail! FileName:{0}", m_oKungfuGrowTable.GetFileName());
            return false;
        }
        // The logged name is MapCfgTable while the reported file, per Init, ends in Map.txt.
        if (!m_oMapCfgTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable RealLoad fail! FileName:{0}", m_oMapCfgTable.GetFileName());
            return false;
        }
        if (!m_oChapterCfgTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ChapterCfgTable RealLoad fail! FileName:{0}", m_oChapterCfgTable.GetFileName());
            return false;
        }
        if (!m_oRoleTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable RealLoad fail! FileName:{0}", m_oRoleTable.GetFileName());
            return false;
        }
        if (!m_oHeroItemTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroItemTable RealLoad fail! FileName:{0}", m_oHeroItemTable.GetFileName());
            return false;
        }
        if (!m_oShopTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable RealLoad fail! FileName:{0}", m_oShopTable.GetFileName());
            return false;
        }
        // Forty-sixth RealLoad; a failure leaves 63 tables without one.
        if (!m_oShopGoodsTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopGoodsTable RealLoad fail! FileName:{0}", m_oShopGoodsTable.GetFileName());
            return false;
        }
        if (!m_oShopRefreshTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopRefreshTable RealLoad fail! FileName:{0}", m_oShopRefreshTable.GetFileName());
            return false;
        }
        if (!m_oLotteryTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LotteryTable RealLoad fail! FileName:{0}", m_oLotteryTable.GetFileName());
            return false;
        }
        if (!m_oFactionTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FactionTable RealLoad fail! FileName:{0}", m_oFactionTable.GetFileName());
            return false;
        }
        if (!m_oArenaBonusTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ArenaBonusTable RealLoad fail! FileName:{0}", m_oArenaBonusTable.GetFileName());
            return false;
        }
        if (!m_oArenaPurchaseTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable RealLoad fail! FileName:{0}", m_oArenaPurchaseTable.GetFileName());
            return false;
        }
        if (!m_oSystemFactionTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemFactionTable RealLoad fail! FileName:{0}", m_oSystemFactionTable.GetFileName());
            return false;
        }
        // YaBiaoFightingTable is real-loaded far after the other YaBiao tables, as in Init.
        if (!m_oYaBiaoFightingTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable RealLoad fail! FileName:{0}", m_oYaBiaoFightingTable.GetFileName());
            return false;
        }
        if (!m_oZhengBaTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaTable RealLoad fail! FileName:{0}", m_oZhengBaTable.GetFileName());
            return false;
        }
        if (!m_oAttributeGrowTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("AttributeGrowTable RealLoad fail! FileName:{0}", m_oAttributeGrowTable.GetFileName());
            return false;
        }
        if (!m_oMeridianTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("MeridianTable RealLoad fail! FileName:{0}", m_oMeridianTable.GetFileName());
            return false;
        }
        if (!m_oSystemBuyCostTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable RealLoad fail! FileName:{0}", m_oSystemBuyCostTable.GetFileName());
            return false;
        }
        if (!m_oDropTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DropTable RealLoad fail! FileName:{0}", m_oDropTable.GetFileName());
            return false;
        }
        if (!m_oForbidTalkTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ForbidTalkTable RealLoad fail! FileName:{0}", m_oForbidTalkTable.GetFileName());
            return false;
        }
        if (!m_oChatCDTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ChatCDTable RealLoad fail! FileName:{0}", m_oChatCDTable.GetFileName());
            return false;
        }
        // The log line pairs the name PurifyTable with the file name GetFileName reports, which
        // ties it to Enchant.txt.
        if (!m_oPurifyTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PurifyTable RealLoad fail! FileName:{0}", m_oPurifyTable.GetFileName());
            return false;
        }
        if (!m_oFirstChargeRewardTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable RealLoad fail! FileName:{0}", m_oFirstChargeRewardTable.GetFileName());
            return false;
        }
        if (!m_oRewardChargeTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable RealLoad fail! FileName:{0}", m_oRewardChargeTable.GetFileName());
            return false;
        }
        if (!m_oSwordTombTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SwordTombTable RealLoad fail! FileName:{0}", m_oSwordTombTable.GetFileName());
            return false;
        }
        if (!m_oSoulBoxTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable RealLoad fail! FileName:{0}", m_oSoulBoxTable.GetFileName());
            return false;
        }
        if (!m_oSoulBoxStartServerTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable RealLoad fail! FileName:{0}", m_oSoulBoxStartServerTable.GetFileName());
            return false;
        }
        if (!m_oSignTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SignTable RealLoad fail! FileName:{0}", m_oSignTable.GetFileName());
            return false;
        }
        // Sixty-eighth RealLoad; a failure leaves 41 tables without one.
        if (!m_oActivityTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ActivityTable RealLoad fail! FileName:{0}", m_oActivityTable.GetFileName());
            return false;
        }
        if (!m_oPackageTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PackageTable RealLoad fail! FileName:{0}", m_oPackageTable.GetFileName());
            return false;
        }
        if (!m_oSkillGroupTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SkillGroupTable RealLoad fail! FileName:{0}", m_oSkillGroupTable.GetFileName());
            return false;
        }
        if (!m_oNoticeTagTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable RealLoad fail! FileName:{0}", m_oNoticeTagTable.GetFileName());
            return false;
        }
        if (!m_oOpenFeatureTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("OpenFeatureTable RealLoad fail! FileName:{0}", m_oOpenFeatureTable.GetFileName());
            return false;
        }
        if (!m_oDianJinLevelTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinLevelTable RealLoad fail! FileName:{0}", m_oDianJinLevelTable.GetFileName());
            return false;
        }
        if (!m_oSystemMsgTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable RealLoad fail! FileName:{0}", m_oSystemMsgTable.GetFileName());
            return false;
        }
        if (!m_oRestrictionTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RestrictionTable RealLoad fail! FileName:{0}", m_oRestrictionTable.GetFileName());
            return false;
        }
        if (!m_oDayReceiveTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DayReceiveTable RealLoad fail! FileName:{0}", m_oDayReceiveTable.GetFileName());
            return false;
        }
        if (!m_oInheritLevelTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritLevelTable RealLoad fail! FileName:{0}", m_oInheritLevelTable.GetFileName());
            return false;
        }
        if (!m_oInheritQualityTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable RealLoad fail! FileName:{0}", m_oInheritQualityTable.GetFileName());
            return false;
        }
        // Seventy-ninth RealLoad; a failure leaves 30 tables without one.
        if (!m_oTowersBuffTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersBuffTable RealLoad fail! FileName:{0}", m_oTowersBuffTable.GetFileName());
            return false;
        }
        if (!m_oDailyTaskActivityTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable RealLoad fail! FileName:{0}", m_oDailyTaskActivityTable.GetFileName());
            return false;
        }
        if (!m_oTowersLayerPrizeTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable RealLoad fail! FileName:{0}", m_oTowersLayerPrizeTable.GetFileName());
            return false;
        }
        if (!m_oTowersStarsPrizeTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable RealLoad fail! FileName:{0}", m_oTowersStarsPrizeTable.GetFileName());
            return false;
        }
        if (!m_oFundPrizeTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FundPrizeTable RealLoad fail! FileName:{0}", m_oFundPrizeTable.GetFileName());
            return false;
        }
        if (!m_oNationalWelfareTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("NationalWelfareTable RealLoad fail! FileName:{0}", m_oNationalWelfareTable.GetFileName());
            return false;
        }
        if (!m_oZhengBaBossTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable RealLoad fail! FileName:{0}", m_oZhengBaBossTable.GetFileName());
            return false;
        }
        if (!m_oTianTiSeasonTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable RealLoad fail! FileName:{0}", m_oTianTiSeasonTable.GetFileName());
            return false;
        }
        if (!m_oTimeReceiveTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TimeReceiveTable RealLoad fail! FileName:{0}", m_oTimeReceiveTable.GetFileName());
            return false;
        }
        if (!m_oRankSeasonTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable RealLoad fail! FileName:{0}", m_oRankSeasonTable.GetFileName());
            return false;
        }
        if (!m_oTianTiScoreLevelTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable RealLoad fail! FileName:{0}", m_oTianTiScoreLevelTable.GetFileName());
            return false;
        }
        // KaiFengAttrTable is real-loaded directly before KaiFengAttrTypeTable.
        if (!m_oKaiFengAttrTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable RealLoad fail! FileName:{0}", m_oKaiFengAttrTable.GetFileName());
            return false;
        }
        if (!m_oKaiFengAttrTypeTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable RealLoad fail! FileName:{0}", m_oKaiFengAttrTypeTable.GetFileName());
            return false;
        }
        if (!m_oItemExchangeTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable RealLoad fail! FileName:{0}", m_oItemExchangeTable.GetFileName());
            return false;
        }
        if (!m_oSuitTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable RealLoad fail! FileName:{0}", m_oSuitTable.GetFileName());
            return false;
        }
        if (!m_oTianTiHeroAttrTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable RealLoad fail! FileName:{0}", m_oTianTiHeroAttrTable.GetFileName());
            return false;
        }
        if (!m_oZhengBaBonusTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable RealLoad fail! FileName:{0}", m_oZhengBaBonusTable.GetFileName());
            return false;
        }
        if (!m_oYokeBuffEffectTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable RealLoad fail! FileName:{0}", m_oYokeBuffEffectTable.GetFileName());
            return false;
        }
        if (!m_oFestivalDropTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalDropTable RealLoad fail! FileName:{0}", m_oFestivalDropTable.GetFileName());
            return false;
        }
        if (!m_oFestivalItemTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable RealLoad fail! FileName:{0}", m_oFestivalItemTable.GetFileName());
            return false;
        }
        if (!m_oDoubleDropTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DoubleDropTable RealLoad fail! FileName:{0}", m_oDoubleDropTable.GetFileName());
            return false;
        }
        // The hundredth RealLoad; a failure leaves 9 tables without one.
        if (!m_oOnlineRewardsTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable RealLoad fail! FileName:{0}", m_oOnlineRewardsTable.GetFileName());
            return false;
        }
        if (!m_oLevelRewardsTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LevelRewardsTable RealLoad fail! FileName:{0}", m_oLevelRewardsTable.GetFileName());
            return false;
        }
        if (!m_oFestivalPackageTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalPackageTable RealLoad fail! FileName:{0}", m_oFestivalPackageTable.GetFileName());
            return false;
        }
        if (!m_oSublimateTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SublimateTable RealLoad fail! FileName:{0}", m_oSublimateTable.GetFileName());
            return false;
        }
        if (!m_oLevelGoodsTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LevelGoodsTable RealLoad fail! FileName:{0}", m_oLevelGoodsTable.GetFileName());
            return false;
        }
        if (!m_oGuildBossHeroReviveTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable RealLoad fail! FileName:{0}", m_oGuildBossHeroReviveTable.GetFileName());
            return false;
        }
        if (!m_oHeroDecomposeTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable RealLoad fail! FileName:{0}", m_oHeroDecomposeTable.GetFileName());
            return false;
        }
        if (!m_oSpendYuanBaoFestivalPackageTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable RealLoad fail! FileName:{0}", m_oSpendYuanBaoFestivalPackageTable.GetFileName());
            return false;
        }
        if (!m_oQingYuanRestrictionTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable RealLoad fail! FileName:{0}", m_oQingYuanRestrictionTable.GetFileName());
            return false;
        }
        // Last RealLoad; reaching it means the 108 before it returned true.
        if (!m_oUnlockFeatureTable.RealLoad())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable RealLoad fail! FileName:{0}", m_oUnlockFeatureTable.GetFileName());
            return false;
        }


        // True only when all 109 RealLoad calls succeeded; no Check has been run on their results
        // here.
        return true;
    }

    /// <summary>
    /// Calls CreateOctetsFile on all 109 tables in the shared order. Nothing is passed to it, so
    /// each table can only use what it already holds; the method stops at the first false and logs
    /// only the class name, without any path. Nothing in the shown code calls this method or orders
    /// it relative to Init or RealLoadAll.
    /// </summary>
    public bool CreateAllOctetsFile()
    {
        // Same first table as every other phase; if it fails, no other table's CreateOctetsFile is
        // called.
        if (!m_oGlobalTable.CreateOctetsFile())
        {
            // Unlike RealLoadAll's log, no file name is included, so the class name is the only
            // clue to which file was involved.
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GlobalTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oDianJinCfgTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinCfgTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSkillLevelTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SkillLevelTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oItemUseTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemUseTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oWuShuangTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("WuShuangTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oHeroChainTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroChainTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oTaoHuaFightingGradeTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable CreateOctetsFile fail!");
            return false;
        }
        // Eighth call; a failure leaves 101 tables without one.
        if (!m_oTaoHuaTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oTaoHuaDropTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oEnChouTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnChouTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oEnChouHeroTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnChouHeroTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oJieBiaoBonusTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oYaBiaoSoldTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oYaBiaoFightReasonTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oYaBiaoFightTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oBiaoCheTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BiaoCheTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oYaBiaoTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoTable CreateOctetsFile fail!");
            return false;
        }
        // First of the five capitalised Equip and Hero tables.
        if (!m_oEquipGrowTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipGrowTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oEquipLevelTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipLevelTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oHeroEquipTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oHeroEvolutionTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oHeroGrowTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroGrowTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oTaskTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaskTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oPlayerLevelTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PlayerLevelTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oTiLiTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TiLiTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oVipTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable CreateOctetsFile fail!");
            return false;
        }
        // Twenty-seventh call; the log will say BaseItemTable, whose file in Init is
        // item/item.txt.
        if (!m_oBaseItemTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BaseItemTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oGuildLevelTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildLevelTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oGuildConstructTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oGuildConstructRewardTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable CreateOctetsFile fail!");
            return false;
        }
        // The log line names YokeSkillTable only; its file in Init is YokeSkillSet.txt.
        if (!m_oYokeSkillTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeSkillTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oEnemyHeadTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnemyHeadTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oKaiFengRewardTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oEquipTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oDefendKaiFengTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oGuildBossTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oGuildBossRankRewardTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oKungfuGrowExtraTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oKungfuTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oKungfuGrowTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuGrowTable CreateOctetsFile fail!");
            return false;
        }
        // For MapCfgTable the log gives neither Map.txt nor any path.
        if (!m_oMapCfgTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oChapterCfgTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ChapterCfgTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oRoleTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oHeroItemTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroItemTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oShopTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable CreateOctetsFile fail!");
            return false;
        }
        // Forty-sixth call; a failure leaves 63 tables without one.
        if (!m_oShopGoodsTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopGoodsTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oShopRefreshTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopRefreshTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oLotteryTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LotteryTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oFactionTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FactionTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oArenaBonusTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ArenaBonusTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oArenaPurchaseTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSystemFactionTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemFactionTable CreateOctetsFile fail!");
            return false;
        }
        // Fifty-third call, still far from the other YaBiao tables.
        if (!m_oYaBiaoFightingTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oZhengBaTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oAttributeGrowTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("AttributeGrowTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oMeridianTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("MeridianTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSystemBuyCostTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oDropTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DropTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oForbidTalkTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ForbidTalkTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oChatCDTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ChatCDTable CreateOctetsFile fail!");
            return false;
        }
        // A failure logs PurifyTable only, with nothing pointing to Enchant.txt.
        if (!m_oPurifyTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PurifyTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oFirstChargeRewardTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oRewardChargeTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSwordTombTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SwordTombTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSoulBoxTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSoulBoxStartServerTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSignTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SignTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oActivityTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ActivityTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oPackageTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PackageTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSkillGroupTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SkillGroupTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oNoticeTagTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oOpenFeatureTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("OpenFeatureTable CreateOctetsFile fail!");
            return false;
        }
        // Seventy-third call; a failure leaves 36 tables without one.
        if (!m_oDianJinLevelTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinLevelTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSystemMsgTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oRestrictionTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RestrictionTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oDayReceiveTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DayReceiveTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oInheritLevelTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritLevelTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oInheritQualityTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oTowersBuffTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersBuffTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oDailyTaskActivityTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oTowersLayerPrizeTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oTowersStarsPrizeTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oFundPrizeTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FundPrizeTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oNationalWelfareTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("NationalWelfareTable CreateOctetsFile fail!");
            return false;
        }
        // Eighty-fifth call; a failure leaves 24 tables without one.
        if (!m_oZhengBaBossTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oTianTiSeasonTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oTimeReceiveTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TimeReceiveTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oRankSeasonTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oTianTiScoreLevelTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oKaiFengAttrTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oKaiFengAttrTypeTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oItemExchangeTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSuitTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oTianTiHeroAttrTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oZhengBaBonusTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oYokeBuffEffectTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oFestivalDropTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalDropTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oFestivalItemTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oDoubleDropTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DoubleDropTable CreateOctetsFile fail!");
            return false;
        }
        // The hundredth call; a failure leaves 9 tables without one.
        if (!m_oOnlineRewardsTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oLevelRewardsTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LevelRewardsTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oFestivalPackageTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalPackageTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSublimateTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SublimateTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oLevelGoodsTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LevelGoodsTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oGuildBossHeroReviveTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oHeroDecomposeTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oSpendYuanBaoFestivalPackageTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable CreateOctetsFile fail!");
            return false;
        }
        if (!m_oQingYuanRestrictionTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable CreateOctetsFile fail!");
            return false;
        }
        // Last call; reaching it means the 108 before it returned true.
        if (!m_oUnlockFeatureTable.CreateOctetsFile())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable CreateOctetsFile fail!");
            return false;
        }

        // True only when every table's CreateOctetsFile returned true; a false return means every
        // table before the failing one has already had the call.
        return true;
    }

    /// <summary>
    /// Calls Check on all 109 tables in the shared order and returns false at the first that fails,
    /// logging only its class name. Init calls this once, after every Load has returned true, so at
    /// the time each Check runs every table has already been through Load; RealLoadAll does not
    /// call it.
    /// </summary>
    private bool _CheckAll()
    {
        // A failing GlobalTable check means no other table is checked.
        if (!m_oGlobalTable.Check())
        {
            // Like CreateAllOctetsFile, this log carries no path, so the class name must be mapped
            // back to its file through Init.
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GlobalTable Check fail!");
            return false;
        }
        if (!m_oDianJinCfgTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinCfgTable Check fail!");
            return false;
        }
        if (!m_oSkillLevelTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SkillLevelTable Check fail!");
            return false;
        }
        if (!m_oItemUseTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemUseTable Check fail!");
            return false;
        }
        if (!m_oWuShuangTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("WuShuangTable Check fail!");
            return false;
        }
        if (!m_oHeroChainTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroChainTable Check fail!");
            return false;
        }
        if (!m_oTaoHuaFightingGradeTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable Check fail!");
            return false;
        }
        if (!m_oTaoHuaTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable Check fail!");
            return false;
        }
        if (!m_oTaoHuaDropTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable Check fail!");
            return false;
        }
        if (!m_oEnChouTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnChouTable Check fail!");
            return false;
        }
        // Eleventh Check; EnChouTable has already passed.
        if (!m_oEnChouHeroTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnChouHeroTable Check fail!");
            return false;
        }
        if (!m_oJieBiaoBonusTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable Check fail!");
            return false;
        }
        if (!m_oYaBiaoSoldTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable Check fail!");
            return false;
        }
        if (!m_oYaBiaoFightReasonTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable Check fail!");
            return false;
        }
        if (!m_oYaBiaoFightTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable Check fail!");
            return false;
        }
        if (!m_oBiaoCheTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BiaoCheTable Check fail!");
            return false;
        }
        // Seventeenth Check, last of the six-table run that starts with JieBiaoBonusTable.
        if (!m_oYaBiaoTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoTable Check fail!");
            return false;
        }
        if (!m_oEquipGrowTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipGrowTable Check fail!");
            return false;
        }
        if (!m_oEquipLevelTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipLevelTable Check fail!");
            return false;
        }
        if (!m_oHeroEquipTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEquipTable Check fail!");
            return false;
        }
        if (!m_oHeroEvolutionTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable Check fail!");
            return false;
        }
        if (!m_oHeroGrowTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroGrowTable Check fail!");
            return false;
        }
        if (!m_oTaskTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaskTable Check fail!");
            return false;
        }
        if (!m_oPlayerLevelTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PlayerLevelTable Check fail!");
            return false;
        }
        if (!m_oTiLiTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TiLiTable Check fail!");
            return false;
        }
        if (!m_oVipTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("VipTable Check fail!");
            return false;
        }
        // Twenty-seventh Check; a failure leaves 82 tables unchecked.
        if (!m_oBaseItemTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BaseItemTable Check fail!");
            return false;
        }
        if (!m_oGuildLevelTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildLevelTable Check fail!");
            return false;
        }
        if (!m_oGuildConstructTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructTable Check fail!");
            return false;
        }
        if (!m_oGuildConstructRewardTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable Check fail!");
            return false;
        }
        if (!m_oYokeSkillTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeSkillTable Check fail!");
            return false;
        }
        if (!m_oEnemyHeadTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnemyHeadTable Check fail!");
            return false;
        }
        if (!m_oKaiFengRewardTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable Check fail!");
            return false;
        }
        if (!m_oEquipTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipTable Check fail!");
            return false;
        }
        if (!m_oDefendKaiFengTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable Check fail!");
            return false;
        }
        if (!m_oGuildBossTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable Check fail!");
            return false;
        }
        if (!m_oGuildBossRankRewardTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable Check fail!");
            return false;
        }
        if (!m_oKungfuGrowExtraTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable Check fail!");
            return false;
        }
        // KungfuTable is checked after KungfuGrowExtraTable and before KungfuGrowTable.
        if (!m_oKungfuTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuTable Check fail!");
            return false;
        }
        if (!m_oKungfuGrowTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KungfuGrowTable Check fail!");
            return false;
        }
        if (!m_oMapCfgTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable Check fail!");
            return false;
        }
        if (!m_oChapterCfgTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ChapterCfgTable Check fail!");
            return false;
        }
        if (!m_oRoleTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable Check fail!");
            return false;
        }
        if (!m_oHeroItemTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroItemTable Check fail!");
            return false;
        }
        if (!m_oShopTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopTable Check fail!");
            return false;
        }
        if (!m_oShopGoodsTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopGoodsTable Check fail!");
            return false;
        }
        // Last of the three shop tables to be checked.
        if (!m_oShopRefreshTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ShopRefreshTable Check fail!");
            return false;
        }
        if (!m_oLotteryTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LotteryTable Check fail!");
            return false;
        }
        if (!m_oFactionTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FactionTable Check fail!");
            return false;
        }
        if (!m_oArenaBonusTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ArenaBonusTable Check fail!");
            return false;
        }
        if (!m_oArenaPurchaseTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ArenaPurchaseTable Check fail!");
            return false;
        }
        if (!m_oSystemFactionTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemFactionTable Check fail!");
            return false;
        }
        if (!m_oYaBiaoFightingTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable Check fail!");
            return false;
        }
        if (!m_oZhengBaTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaTable Check fail!");
            return false;
        }
        if (!m_oAttributeGrowTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("AttributeGrowTable Check fail!");
            return false;
        }
        if (!m_oMeridianTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("MeridianTable Check fail!");
            return false;
        }
        if (!m_oSystemBuyCostTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable Check fail!");
            return false;
        }
        if (!m_oDropTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DropTable Check fail!");
            return false;
        }
        if (!m_oForbidTalkTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ForbidTalkTable Check fail!");
            return false;
        }
        if (!m_oChatCDTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ChatCDTable Check fail!");
            return false;
        }
        // PurifyTable's Check runs on whatever Load took from Enchant.txt.
        if (!m_oPurifyTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PurifyTable Check fail!");
            return false;
        }
        if (!m_oFirstChargeRewardTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable Check fail!");
            return false;
        }
        if (!m_oRewardChargeTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RewardChargeTable Check fail!");
            return false;
        }
        if (!m_oSwordTombTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SwordTombTable Check fail!");
            return false;
        }
        if (!m_oSoulBoxTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable Check fail!");
            return false;
        }
        if (!m_oSoulBoxStartServerTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable Check fail!");
            return false;
        }
        if (!m_oSignTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SignTable Check fail!");
            return false;
        }
        if (!m_oActivityTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ActivityTable Check fail!");
            return false;
        }
        if (!m_oPackageTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("PackageTable Check fail!");
            return false;
        }
        if (!m_oSkillGroupTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SkillGroupTable Check fail!");
            return false;
        }
        if (!m_oNoticeTagTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable Check fail!");
            return false;
        }
        if (!m_oOpenFeatureTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("OpenFeatureTable Check fail!");
            return false;
        }
        // Seventy-third Check; a failure leaves 36 tables unchecked.
        if (!m_oDianJinLevelTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinLevelTable Check fail!");
            return false;
        }
        if (!m_oSystemMsgTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable Check fail!");
            return false;
        }
        if (!m_oRestrictionTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RestrictionTable Check fail!");
            return false;
        }
        if (!m_oDayReceiveTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DayReceiveTable Check fail!");
            return false;
        }
        if (!m_oInheritLevelTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritLevelTable Check fail!");
            return false;
        }
        if (!m_oInheritQualityTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritQualityTable Check fail!");
            return false;
        }
        if (!m_oTowersBuffTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersBuffTable Check fail!");
            return false;
        }
        if (!m_oDailyTaskActivityTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable Check fail!");
            return false;
        }
        if (!m_oTowersLayerPrizeTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable Check fail!");
            return false;
        }
        if (!m_oTowersStarsPrizeTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable Check fail!");
            return false;
        }
        if (!m_oFundPrizeTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FundPrizeTable Check fail!");
            return false;
        }
        if (!m_oNationalWelfareTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("NationalWelfareTable Check fail!");
            return false;
        }
        // Eighty-fifth Check; a failure leaves 24 tables unchecked.
        if (!m_oZhengBaBossTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable Check fail!");
            return false;
        }
        if (!m_oTianTiSeasonTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable Check fail!");
            return false;
        }
        if (!m_oTimeReceiveTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TimeReceiveTable Check fail!");
            return false;
        }
        if (!m_oRankSeasonTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable Check fail!");
            return false;
        }
        if (!m_oTianTiScoreLevelTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable Check fail!");
            return false;
        }
        if (!m_oKaiFengAttrTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable Check fail!");
            return false;
        }
        if (!m_oKaiFengAttrTypeTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable Check fail!");
            return false;
        }
        if (!m_oItemExchangeTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ItemExchangeTable Check fail!");
            return false;
        }
        if (!m_oSuitTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable Check fail!");
            return false;
        }
        if (!m_oTianTiHeroAttrTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable Check fail!");
            return false;
        }
        if (!m_oZhengBaBonusTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable Check fail!");
            return false;
        }
        if (!m_oYokeBuffEffectTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable Check fail!");
            return false;
        }
        if (!m_oFestivalDropTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalDropTable Check fail!");
            return false;
        }
        if (!m_oFestivalItemTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable Check fail!");
            return false;
        }
        if (!m_oDoubleDropTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DoubleDropTable Check fail!");
            return false;
        }
        // The hundredth Check; a failure leaves 9 tables unchecked.
        if (!m_oOnlineRewardsTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable Check fail!");
            return false;
        }
        if (!m_oLevelRewardsTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LevelRewardsTable Check fail!");
            return false;
        }
        if (!m_oFestivalPackageTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalPackageTable Check fail!");
            return false;
        }
        if (!m_oSublimateTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SublimateTable Check fail!");
            return false;
        }
        if (!m_oLevelGoodsTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("LevelGoodsTable Check fail!");
            return false;
        }
        if (!m_oGuildBossHeroReviveTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable Check fail!");
            return false;
        }
        if (!m_oHeroDecomposeTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable Check fail!");
            return false;
        }
        if (!m_oSpendYuanBaoFestivalPackageTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable Check fail!");
            return false;
        }
        if (!m_oQingYuanRestrictionTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable Check fail!");
            return false;
        }
        // Last Check; reaching it means the 108 before it passed.
        if (!m_oUnlockFeatureTable.Check())
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable Check fail!");
            return false;
        }

        // Reached only when all 109 checks passed, which lets Init return true.
        return true;
    }
    /// <summary>
    /// The property shares its name with its type; C# resolves the name by context, so "new
    /// GlobalTable()" in the field initialiser still means the class. Returns the field itself, so
    /// every caller shares the one instance, and null after UnInit.
    /// </summary>
    public GlobalTable GlobalTable
    {
        get
        {
            return m_oGlobalTable;
        }
    }
    /// <summary>
    /// Before Init, returns an instance on which this manager has not yet called Load.
    /// </summary>
    public DianJinCfgTable DianJinCfgTable
    {
        get
        {
            return m_oDianJinCfgTable;
        }
    }
    public SkillLevelTable SkillLevelTable
    {
        get
        {
            return m_oSkillLevelTable;
        }
    }
    public ItemUseTable ItemUseTable
    {
        get
        {
            return m_oItemUseTable;
        }
    }
    public WuShuangTable WuShuangTable
    {
        get
        {
            return m_oWuShuangTable;
        }
    }
    /// <summary>
    /// Returns the same reference on every call, not a copy, so changes a caller makes to the table
    /// are seen by all other callers.
    /// </summary>
    public HeroChainTable HeroChainTable
    {
        get
        {
            return m_oHeroChainTable;
        }
    }
    public TaoHuaFightingGradeTable TaoHuaFightingGradeTable
    {
        get
        {
            return m_oTaoHuaFightingGradeTable;
        }
    }
    public TaoHuaTable TaoHuaTable
    {
        get
        {
            return m_oTaoHuaTable;
        }
    }
    public TaoHuaDropTable TaoHuaDropTable
    {
        get
        {
            return m_oTaoHuaDropTable;
        }
    }
    public EnChouTable EnChouTable
    {
        get
        {
            return m_oEnChouTable;
        }
    }
    public EnChouHeroTable EnChouHeroTable
    {
        get
        {
            return m_oEnChouHeroTable;
        }
    }
    public JieBiaoBonusTable JieBiaoBonusTable
    {
        get
        {
            return m_oJieBiaoBonusTable;
        }
    }
    public YaBiaoSoldTable YaBiaoSoldTable
    {
        get
        {
            return m_oYaBiaoSoldTable;
        }
    }
    public YaBiaoFightReasonTable YaBiaoFightReasonTable
    {
        get
        {
            return m_oYaBiaoFightReasonTable;
        }
    }
    public YaBiaoFightTable YaBiaoFightTable
    {
        get
        {
            return m_oYaBiaoFightTable;
        }
    }
    public BiaoCheTable BiaoCheTable
    {
        get
        {
            return m_oBiaoCheTable;
        }
    }
    /// <summary>
    /// After UnInit returns null; callers that dereference it without a check would throw
    /// NullReferenceException.
    /// </summary>
    public YaBiaoTable YaBiaoTable
    {
        get
        {
            return m_oYaBiaoTable;
        }
    }
    public EquipGrowTable EquipGrowTable
    {
        get
        {
            return m_oEquipGrowTable;
        }
    }
    public EquipLevelTable EquipLevelTable
    {
        get
        {
            return m_oEquipLevelTable;
        }
    }
    public HeroEquipTable HeroEquipTable
    {
        get
        {
            return m_oHeroEquipTable;
        }
    }
    public HeroEvolutionTable HeroEvolutionTable
    {
        get
        {
            return m_oHeroEvolutionTable;
        }
    }
    public HeroGrowTable HeroGrowTable
    {
        get
        {
            return m_oHeroGrowTable;
        }
    }
    public TaskTable TaskTable
    {
        get
        {
            return m_oTaskTable;
        }
    }
    public PlayerLevelTable PlayerLevelTable
    {
        get
        {
            return m_oPlayerLevelTable;
        }
    }
    public TiLiTable TiLiTable
    {
        get
        {
            return m_oTiLiTable;
        }
    }
    public VipTable VipTable
    {
        get
        {
            return m_oVipTable;
        }
    }
    /// <summary>
    /// The instance returned here was loaded in Init from item/item.txt.
    /// </summary>
    public BaseItemTable BaseItemTable
    {
        get
        {
            return m_oBaseItemTable;
        }
    }
    public GuildLevelTable GuildLevelTable
    {
        get
        {
            return m_oGuildLevelTable;
        }
    }
    public GuildConstructTable GuildConstructTable
    {
        get
        {
            return m_oGuildConstructTable;
        }
    }
    public GuildConstructRewardTable GuildConstructRewardTable
    {
        get
        {
            return m_oGuildConstructRewardTable;
        }
    }
    /// <summary>
    /// The instance returned here was loaded in Init from YokeSkillSet.txt.
    /// </summary>
    public YokeSkillTable YokeSkillTable
    {
        get
        {
            return m_oYokeSkillTable;
        }
    }
    public EnemyHeadTable EnemyHeadTable
    {
        get
        {
            return m_oEnemyHeadTable;
        }
    }
    public KaiFengRewardTable KaiFengRewardTable
    {
        get
        {
            return m_oKaiFengRewardTable;
        }
    }
    public EquipTable EquipTable
    {
        get
        {
            return m_oEquipTable;
        }
    }
    public DefendKaiFengTable DefendKaiFengTable
    {
        get
        {
            return m_oDefendKaiFengTable;
        }
    }
    public GuildBossTable GuildBossTable
    {
        get
        {
            return m_oGuildBossTable;
        }
    }
    public GuildBossRankRewardTable GuildBossRankRewardTable
    {
        get
        {
            return m_oGuildBossRankRewardTable;
        }
    }
    public KungfuGrowExtraTable KungfuGrowExtraTable
    {
        get
        {
            return m_oKungfuGrowExtraTable;
        }
    }
    public KungfuTable KungfuTable
    {
        get
        {
            return m_oKungfuTable;
        }
    }
    public KungfuGrowTable KungfuGrowTable
    {
        get
        {
            return m_oKungfuGrowTable;
        }
    }
    /// <summary>
    /// The instance returned here was loaded in Init from Map.txt.
    /// </summary>
    public MapCfgTable MapCfgTable
    {
        get
        {
            return m_oMapCfgTable;
        }
    }
    /// <summary>
    /// The instance returned here was loaded in Init from CampaignChapter.txt.
    /// </summary>
    public ChapterCfgTable ChapterCfgTable
    {
        get
        {
            return m_oChapterCfgTable;
        }
    }
    public RoleTable RoleTable
    {
        get
        {
            return m_oRoleTable;
        }
    }
    public HeroItemTable HeroItemTable
    {
        get
        {
            return m_oHeroItemTable;
        }
    }
    public ShopTable ShopTable
    {
        get
        {
            return m_oShopTable;
        }
    }
    public ShopGoodsTable ShopGoodsTable
    {
        get
        {
            return m_oShopGoodsTable;
        }
    }
    public ShopRefreshTable ShopRefreshTable
    {
        get
        {
            return m_oShopRefreshTable;
        }
    }
    public LotteryTable LotteryTable
    {
        get
        {
            return m_oLotteryTable;
        }
    }
    public FactionTable FactionTable
    {
        get
        {
            return m_oFactionTable;
        }
    }
    public ArenaBonusTable ArenaBonusTable
    {
        get
        {
            return m_oArenaBonusTable;
        }
    }
    public ArenaPurchaseTable ArenaPurchaseTable
    {
        get
        {
            return m_oArenaPurchaseTable;
        }
    }
    public SystemFactionTable SystemFactionTable
    {
        get
        {
            return m_oSystemFactionTable;
        }
    }
    public YaBiaoFightingTable YaBiaoFightingTable
    {
        get
        {
            return m_oYaBiaoFightingTable;
        }
    }
    public ZhengBaTable ZhengBaTable
    {
        get
        {
            return m_oZhengBaTable;
        }
    }
    public AttributeGrowTable AttributeGrowTable
    {
        get
        {
            return m_oAttributeGrowTable;
        }
    }
    public MeridianTable MeridianTable
    {
        get
        {
            return m_oMeridianTable;
        }
    }
    public SystemBuyCostTable SystemBuyCostTable
    {
        get
        {
            return m_oSystemBuyCostTable;
        }
    }
    public DropTable DropTable
    {
        get
        {
            return m_oDropTable;
        }
    }
    public ForbidTalkTable ForbidTalkTable
    {
        get
        {
            return m_oForbidTalkTable;
        }
    }
    public ChatCDTable ChatCDTable
    {
        get
        {
            return m_oChatCDTable;
        }
    }
    /// <summary>
    /// The instance returned here was loaded in Init from Enchant.txt.
    /// </summary>
    public PurifyTable PurifyTable
    {
        get
        {
            return m_oPurifyTable;
        }
    }
    public FirstChargeRewardTable FirstChargeRewardTable
    {
        get
        {
            return m_oFirstChargeRewardTable;
        }
    }
    public RewardChargeTable RewardChargeTable
    {
        get
        {
            return m_oRewardChargeTable;
        }
    }
    public SwordTombTable SwordTombTable
    {
        get
        {
            return m_oSwordTombTable;
        }
    }
    public SoulBoxTable SoulBoxTable
    {
        get
        {
            return m_oSoulBoxTable;
        }
    }
    public SoulBoxStartServerTable SoulBoxStartServerTable
    {
        get
        {
            return m_oSoulBoxStartServerTable;
        }
    }
    public SignTable SignTable
    {
        get
        {
            return m_oSignTable;
        }
    }
    public ActivityTable ActivityTable
    {
        get
        {
            return m_oActivityTable;
        }
    }
    public PackageTable PackageTable
    {
        get
        {
            return m_oPackageTable;
        }
    }
    public SkillGroupTable SkillGroupTable
    {
        get
        {
            return m_oSkillGroupTable;
        }
    }
    public NoticeTagTable NoticeTagTable
    {
        get
        {
            return m_oNoticeTagTable;
        }
    }
    public OpenFeatureTable OpenFeatureTable
    {
        get
        {
            return m_oOpenFeatureTable;
        }
    }
    public DianJinLevelTable DianJinLevelTable
    {
        get
        {
            return m_oDianJinLevelTable;
        }
    }
    public SystemMsgTable SystemMsgTable
    {
        get
        {
            return m_oSystemMsgTable;
        }
    }
    public RestrictionTable RestrictionTable
    {
        get
        {
            return m_oRestrictionTable;
        }
    }
    public DayReceiveTable DayReceiveTable
    {
        get
        {
            return m_oDayReceiveTable;
        }
    }
    public InheritLevelTable InheritLevelTable
    {
        get
        {
            return m_oInheritLevelTable;
        }
    }
    public InheritQualityTable InheritQualityTable
    {
        get
        {
            return m_oInheritQualityTable;
        }
    }
    public TowersBuffTable TowersBuffTable
    {
        get
        {
            return m_oTowersBuffTable;
        }
    }
    /// <summary>
    /// The instance returned here was loaded in Init from task/dailytaskactivity.txt.
    /// </summary>
    public DailyTaskActivityTable DailyTaskActivityTable
    {
        get
        {
            return m_oDailyTaskActivityTable;
        }
    }
    public TowersLayerPrizeTable TowersLayerPrizeTable
    {
        get
        {
            return m_oTowersLayerPrizeTable;
        }
    }
    public TowersStarsPrizeTable TowersStarsPrizeTable
    {
        get
        {
            return m_oTowersStarsPrizeTable;
        }
    }
    public FundPrizeTable FundPrizeTable
    {
        get
        {
            return m_oFundPrizeTable;
        }
    }
    public NationalWelfareTable NationalWelfareTable
    {
        get
        {
            return m_oNationalWelfareTable;
        }
    }
    public ZhengBaBossTable ZhengBaBossTable
    {
        get
        {
            return m_oZhengBaBossTable;
        }
    }
    public TianTiSeasonTable TianTiSeasonTable
    {
        get
        {
            return m_oTianTiSeasonTable;
        }
    }
    public TimeReceiveTable TimeReceiveTable
    {
        get
        {
            return m_oTimeReceiveTable;
        }
    }
    public RankSeasonTable RankSeasonTable
    {
        get
        {
            return m_oRankSeasonTable;
        }
    }
    public TianTiScoreLevelTable TianTiScoreLevelTable
    {
        get
        {
            return m_oTianTiScoreLevelTable;
        }
    }
    public KaiFengAttrTable KaiFengAttrTable
    {
        get
        {
            return m_oKaiFengAttrTable;
        }
    }
    public KaiFengAttrTypeTable KaiFengAttrTypeTable
    {
        get
        {
            return m_oKaiFengAttrTypeTable;
        }
    }
    public ItemExchangeTable ItemExchangeTable
    {
        get
        {
            return m_oItemExchangeTable;
        }
    }
    public SuitTable SuitTable
    {
        get
        {
            return m_oSuitTable;
        }
    }
    public TianTiHeroAttrTable TianTiHeroAttrTable
    {
        get
        {
            return m_oTianTiHeroAttrTable;
        }
    }
    public ZhengBaBonusTable ZhengBaBonusTable
    {
        get
        {
            return m_oZhengBaBonusTable;
        }
    }
    public YokeBuffEffectTable YokeBuffEffectTable
    {
        get
        {
            return m_oYokeBuffEffectTable;
        }
    }
    public FestivalDropTable FestivalDropTable
    {
        get
        {
            return m_oFestivalDropTable;
        }
    }
    public FestivalItemTable FestivalItemTable
    {
        get
        {
            return m_oFestivalItemTable;
        }
    }
    public DoubleDropTable DoubleDropTable
    {
        get
        {
            return m_oDoubleDropTable;
        }
    }
    public OnlineRewardsTable OnlineRewardsTable
    {
        get
        {
            return m_oOnlineRewardsTable;
        }
    }
    public LevelRewardsTable LevelRewardsTable
    {
        get
        {
            return m_oLevelRewardsTable;
        }
    }
    public FestivalPackageTable FestivalPackageTable
    {
        get
        {
            return m_oFestivalPackageTable;
        }
    }
    public SublimateTable SublimateTable
    {
        get
        {
            return m_oSublimateTable;
        }
    }
    public LevelGoodsTable LevelGoodsTable
    {
        get
        {
            return m_oLevelGoodsTable;
        }
    }
    public GuildBossHeroReviveTable GuildBossHeroReviveTable
    {
        get
        {
            return m_oGuildBossHeroReviveTable;
        }
    }
    public HeroDecomposeTable HeroDecomposeTable
    {
        get
        {
            return m_oHeroDecomposeTable;
        }
    }
    public SpendYuanBaoFestivalPackageTable SpendYuanBaoFestivalPackageTable
    {
        get
        {
            return m_oSpendYuanBaoFestivalPackageTable;
        }
    }
    public QingYuanRestrictionTable QingYuanRestrictionTable
    {
        get
        {
            return m_oQingYuanRestrictionTable;
        }
    }
    /// <summary>
    /// Last property, for the table that is last in every phase; like the others it has no setter,
    /// so outside code cannot replace the instance.
    /// </summary>
    public UnlockFeatureTable UnlockFeatureTable
    {
        get
        {
            return m_oUnlockFeatureTable;
        }
    }
}
