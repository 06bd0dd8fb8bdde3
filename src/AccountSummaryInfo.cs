/// <summary>
/// Holds one account's summary record as public fields and converts it to and from a COctetsStream
/// through the OBBENOR.CData overrides. The constructor allocates every nested object and
/// collection. Clear puts back the same values while reusing those instances. Marshal and UnMarshal
/// walk the fields in one fixed order that both sides must share. Clone writes this object to a new
/// stream and reads that stream into a fresh instance from CreateData, so it depends on Marshal and
/// UnMarshal staying in step. A new field needs a matching line in the constructor, Clear, Marshal
/// and UnMarshal.
/// </summary>
public class AccountSummaryInfo : OBBENOR.CData
{
    /// <summary>
    /// This is the first value in the stream layout: Marshal writes it and UnMarshal reads it
    /// before any other field, so moving it would shift every field that follows.
    /// </summary>
    public ulong m_qwSaveSeq;
    public string m_strName;
    public uint m_dwCreateTime;
    public uint m_dwLoginTime;
    public bool m_bHasPrintLogoutLog;
    public uint m_dwLastLogoutTime;
    public uint m_dwLastSaveTime;
    public uint m_dwLastLeaveGuildTime;
    public string m_strUniqueID;
    public ushort m_wSrcZoneID;
    public ushort m_wBirthZoneID;
    public uint m_dwHeadImageID;
    /// <summary>
    /// The constructor and Clear both set this explicitly to ESex.ESEX_INVALIDE, so a new or
    /// cleared record always holds that value, not whatever the enum's zero happens to be.
    /// </summary>
    public ESex m_eSex;
    public ushort m_wLevel;
    public uint m_dwExp;
    public uint m_dwUpdateExpTime;
    public YuanBao m_oYuanBao;
    public ulong m_qwGold;
    public uint m_dwFightingGrade;
    public uint m_dwArenaFightingGrade;
    public uint m_dwUpdateFightingGradeTime;
    public byte m_btVipLevel;
    public byte m_btLastVipLevel;
    public TutorialProgressInfo m_oTutorialInfo;
    public AccountGMInfo m_oAccountGMInfo;
    public LoginInfo m_oLoginInfo;
    public OBBENOR.SortedSet<EOpenFeature> m_oOpenFeature; // 开放的功能
    public uint m_dwLastLevelUpTime;
    public uint m_dwOnlineTime; // 在线时长（ 单位：秒 ）。
    public bool m_bIsNeedReInit;
    public uint m_dwHundredsTowersStars;
    public uint m_dwHundredsTowersStarsTime;
    public uint m_dwAbsoluteDayFromCreate;
    public uint m_dwAddChargeTiLi;
    public uint m_dwLastChargeTiliTime;
    public System.Collections.Generic.SortedDictionary<string, string> m_oCustomVariable; //自定义字典类型数据，主要为了跨服
    public uint m_dwTotalEnemyHead;
    public uint m_dwDefendHeroID;
    public TianTiInfo m_oTianTiInfo;
    public bool m_bIsGMAccount;
    public ushort m_wLogoutLeftTiLi;
    public bool m_bHideVip;
    public sbyte m_cDefendKaiFengNormalRewardWeekDay;
    public sbyte m_cDefendKaiFengSpecialRewardWeekDay;
    public bool m_bGotDefendKaiFengSpecialReward;
    public ulong m_qwDefendKaiFengGuildID;
    public uint m_dwDefendKaiFengResetMonday;
    public bool m_bGotDefendKaiFengNormalReward;
    public bool m_bGotDefendKaiFengFinalReward;
    public uint m_dwBackupGuildContribution;
    public bool m_bIsReturnYuanBao;
    public bool m_bLeaveGuildToday;
    public ulong m_qwExteralVipChargeRmb;
    public byte m_btAvailableExtraGuildContributionCount;
    public byte m_btGotExtraGuildContributionCount;

    /// <summary>
    /// Gives each field a zero, false, empty-string or ESEX_INVALIDE value and allocates every
    /// nested object and collection. Clear calls Clear on those instances, and UnMarshal fills them
    /// in place, so neither method checks for null.
    /// </summary>
    public AccountSummaryInfo()
    {
        m_qwSaveSeq = 0;
        m_strName = string.Empty;
        m_dwCreateTime = 0;
        m_dwLoginTime = 0;
        m_bHasPrintLogoutLog = false;
        m_dwLastLogoutTime = 0;
        m_dwLastSaveTime = 0;
        m_dwLastLeaveGuildTime = 0;
        m_strUniqueID = string.Empty;
        m_wSrcZoneID = 0;
        m_wBirthZoneID = 0;
        m_dwHeadImageID = 0;
        m_eSex = global::ESex.ESEX_INVALIDE;
        m_wLevel = 0;
        m_dwExp = 0;
        m_dwUpdateExpTime = 0;
        // Clear and UnMarshal later work on the nested instances created here. Clear calls their
        // Clear methods directly, so storing null in any of these public fields would make Clear
        // throw a NullReferenceException.
        m_oYuanBao = new global::YuanBao();
        m_qwGold = 0;
        m_dwFightingGrade = 0;
        m_dwArenaFightingGrade = 0;
        m_dwUpdateFightingGradeTime = 0;
        m_btVipLevel = 0;
        m_btLastVipLevel = 0;
        m_oTutorialInfo = new global::TutorialProgressInfo();
        m_oAccountGMInfo = new global::AccountGMInfo();
        m_oLoginInfo = new global::LoginInfo();
        m_oOpenFeature = new OBBENOR.SortedSet<global::EOpenFeature>();
        m_dwLastLevelUpTime = 0;
        m_dwOnlineTime = 0;
        m_bIsNeedReInit = false;
        m_dwHundredsTowersStars = 0;
        m_dwHundredsTowersStarsTime = 0;
        m_dwAbsoluteDayFromCreate = 0;
        m_dwAddChargeTiLi = 0;
        m_dwLastChargeTiliTime = 0;
        m_oCustomVariable = new global::System.Collections.Generic.SortedDictionary<string,string>();
        m_dwTotalEnemyHead = 0;
        m_dwDefendHeroID = 0;
        m_oTianTiInfo = new global::TianTiInfo();
        m_bIsGMAccount = false;
        m_wLogoutLeftTiLi = 0;
        m_bHideVip = false;
        m_cDefendKaiFengNormalRewardWeekDay = 0;
        m_cDefendKaiFengSpecialRewardWeekDay = 0;
        m_bGotDefendKaiFengSpecialReward = false;
        m_qwDefendKaiFengGuildID = 0;
        m_dwDefendKaiFengResetMonday = 0;
        m_bGotDefendKaiFengNormalReward = false;
        m_bGotDefendKaiFengFinalReward = false;
        m_dwBackupGuildContribution = 0;
        m_bIsReturnYuanBao = false;
        m_bLeaveGuildToday = false;
        m_qwExteralVipChargeRmb = 0;
        m_btAvailableExtraGuildContributionCount = 0;
        m_btGotExtraGuildContributionCount = 0;
    }
    /// <summary>
    /// Returns the record to the constructor's values line for line. It empties the nested objects
    /// and collections through their own Clear calls instead of allocating new ones, so any code
    /// still holding one of those instances sees it reset too.
    /// </summary>
    public override void Clear()
    {
        m_qwSaveSeq = 0;
        m_strName = string.Empty;
        m_dwCreateTime = 0;
        m_dwLoginTime = 0;
        m_bHasPrintLogoutLog = false;
        m_dwLastLogoutTime = 0;
        m_dwLastSaveTime = 0;
        m_dwLastLeaveGuildTime = 0;
        m_strUniqueID = string.Empty;
        m_wSrcZoneID = 0;
        m_wBirthZoneID = 0;
        m_dwHeadImageID = 0;
        m_eSex = global::ESex.ESEX_INVALIDE;
        m_wLevel = 0;
        m_dwExp = 0;
        m_dwUpdateExpTime = 0;
        m_oYuanBao.Clear();
        m_qwGold = 0;
        m_dwFightingGrade = 0;
        m_dwArenaFightingGrade = 0;
        m_dwUpdateFightingGradeTime = 0;
        m_btVipLevel = 0;
        m_btLastVipLevel = 0;
        m_oTutorialInfo.Clear();
        m_oAccountGMInfo.Clear();
        m_oLoginInfo.Clear();
        m_oOpenFeature.Clear();
        m_dwLastLevelUpTime = 0;
        m_dwOnlineTime = 0;
        m_bIsNeedReInit = false;
        m_dwHundredsTowersStars = 0;
        m_dwHundredsTowersStarsTime = 0;
        m_dwAbsoluteDayFromCreate = 0;
        m_dwAddChargeTiLi = 0;
        m_dwLastChargeTiliTime = 0;
        m_oCustomVariable.Clear();
        m_dwTotalEnemyHead = 0;
        m_dwDefendHeroID = 0;
        m_oTianTiInfo.Clear();
        m_bIsGMAccount = false;
        m_wLogoutLeftTiLi = 0;
        m_bHideVip = false;
        m_cDefendKaiFengNormalRewardWeekDay = 0;
        m_cDefendKaiFengSpecialRewardWeekDay = 0;
        m_bGotDefendKaiFengSpecialReward = false;
        m_qwDefendKaiFengGuildID = 0;
        m_dwDefendKaiFengResetMonday = 0;
        m_bGotDefendKaiFengNormalReward = false;
        m_bGotDefendKaiFengFinalReward = false;
        m_dwBackupGuildContribution = 0;
        m_bIsReturnYuanBao = false;
        m_bLeaveGuildToday = false;
        m_qwExteralVipChargeRmb = 0;
        m_btAvailableExtraGuildContributionCount = 0;
        m_btGotExtraGuildContributionCount = 0;
    }
    /// <summary>
    /// Clone uses this factory so the copy has the same type and starts with all its nested
    /// instances already allocated.
    /// </summary>
    public override OBBENOR.CData CreateData()
    {
        return new global::AccountSummaryInfo();
    }
    /// <summary>
    /// Copies by round trip: every field is written to a new stream in Marshal order and read back
    /// into a fresh instance in UnMarshal order. A field left out of either method keeps its
    /// constructor value in the copy.
    /// </summary>
    public override OBBENOR.CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        OBBENOR.CData oData = CreateData();
        // Writing must happen first because the stream starts empty, and the UnMarshal call below
        // consumes what this call wrote.
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }
    /// <summary>
    /// Writes each field once, in declaration order, and passes nested CData objects and
    /// collections to the stream's own overloads. UnMarshal must read the same sequence, so adding,
    /// removing or moving a field here needs the same change there.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        // The cast throws InvalidCastException when the caller passes any other IOctetsStream
        // implementation, so only a COctetsStream works here.
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_qwSaveSeq);
        _os.Marshal(m_strName);
        _os.Marshal(m_dwCreateTime);
        _os.Marshal(m_dwLoginTime);
        _os.Marshal(m_bHasPrintLogoutLog);
        _os.Marshal(m_dwLastLogoutTime);
        _os.Marshal(m_dwLastSaveTime);
        _os.Marshal(m_dwLastLeaveGuildTime);
        _os.Marshal(m_strUniqueID);
        _os.Marshal(m_wSrcZoneID);
        _os.Marshal(m_wBirthZoneID);
        _os.Marshal(m_dwHeadImageID);
        _os.Marshal(m_eSex);
        _os.Marshal(m_wLevel);
        _os.Marshal(m_dwExp);
        _os.Marshal(m_dwUpdateExpTime);
        _os.Marshal(m_oYuanBao);
        _os.Marshal(m_qwGold);
        _os.Marshal(m_dwFightingGrade);
        _os.Marshal(m_dwArenaFightingGrade);
        _os.Marshal(m_dwUpdateFightingGradeTime);
        _os.Marshal(m_btVipLevel);
        _os.Marshal(m_btLastVipLevel);
        _os.Marshal(m_oTutorialInfo);
        _os.Marshal(m_oAccountGMInfo);
        _os.Marshal(m_oLoginInfo);
        _os.Marshal(m_oOpenFeature);
        _os.Marshal(m_dwLastLevelUpTime);
        _os.Marshal(m_dwOnlineTime);
        _os.Marshal(m_bIsNeedReInit);
        _os.Marshal(m_dwHundredsTowersStars);
        _os.Marshal(m_dwHundredsTowersStarsTime);
        _os.Marshal(m_dwAbsoluteDayFromCreate);
        _os.Marshal(m_dwAddChargeTiLi);
        _os.Marshal(m_dwLastChargeTiliTime);
        _os.Marshal(m_oCustomVariable);
        _os.Marshal(m_dwTotalEnemyHead);
        _os.Marshal(m_dwDefendHeroID);
        _os.Marshal(m_oTianTiInfo);
        _os.Marshal(m_bIsGMAccount);
        _os.Marshal(m_wLogoutLeftTiLi);
        _os.Marshal(m_bHideVip);
        _os.Marshal(m_cDefendKaiFengNormalRewardWeekDay);
        _os.Marshal(m_cDefendKaiFengSpecialRewardWeekDay);
        _os.Marshal(m_bGotDefendKaiFengSpecialReward);
        _os.Marshal(m_qwDefendKaiFengGuildID);
        _os.Marshal(m_dwDefendKaiFengResetMonday);
        _os.Marshal(m_bGotDefendKaiFengNormalReward);
        _os.Marshal(m_bGotDefendKaiFengFinalReward);
        _os.Marshal(m_dwBackupGuildContribution);
        _os.Marshal(m_bIsReturnYuanBao);
        _os.Marshal(m_bLeaveGuildToday);
        _os.Marshal(m_qwExteralVipChargeRmb);
        _os.Marshal(m_btAvailableExtraGuildContributionCount);
        _os.Marshal(m_btGotExtraGuildContributionCount);
        // Returns the same stream it was given, so callers can chain further writes.
        return os;
    }

    /// <summary>
    /// Reads the fields in the exact order Marshal wrote them. Scalars and strings are passed by
    /// ref so the stream can assign them. Nested objects and collections are passed without ref, so
    /// the stream can only fill the existing instances, which the constructor guarantees are
    /// present.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_qwSaveSeq);
        _os.UnMarshal(ref m_strName);
        _os.UnMarshal(ref m_dwCreateTime);
        _os.UnMarshal(ref m_dwLoginTime);
        _os.UnMarshal(ref m_bHasPrintLogoutLog);
        _os.UnMarshal(ref m_dwLastLogoutTime);
        _os.UnMarshal(ref m_dwLastSaveTime);
        _os.UnMarshal(ref m_dwLastLeaveGuildTime);
        _os.UnMarshal(ref m_strUniqueID);
        _os.UnMarshal(ref m_wSrcZoneID);
        _os.UnMarshal(ref m_wBirthZoneID);
        _os.UnMarshal(ref m_dwHeadImageID);
        _os.UnMarshal(ref m_eSex);
        _os.UnMarshal(ref m_wLevel);
        _os.UnMarshal(ref m_dwExp);
        _os.UnMarshal(ref m_dwUpdateExpTime);
        _os.UnMarshal(m_oYuanBao);
        _os.UnMarshal(ref m_qwGold);
        _os.UnMarshal(ref m_dwFightingGrade);
        _os.UnMarshal(ref m_dwArenaFightingGrade);
        _os.UnMarshal(ref m_dwUpdateFightingGradeTime);
        _os.UnMarshal(ref m_btVipLevel);
        _os.UnMarshal(ref m_btLastVipLevel);
        _os.UnMarshal(m_oTutorialInfo);
        _os.UnMarshal(m_oAccountGMInfo);
        _os.UnMarshal(m_oLoginInfo);
        _os.UnMarshal(m_oOpenFeature);
        _os.UnMarshal(ref m_dwLastLevelUpTime);
        _os.UnMarshal(ref m_dwOnlineTime);
        _os.UnMarshal(ref m_bIsNeedReInit);
        _os.UnMarshal(ref m_dwHundredsTowersStars);
        _os.UnMarshal(ref m_dwHundredsTowersStarsTime);
        _os.UnMarshal(ref m_dwAbsoluteDayFromCreate);
        _os.UnMarshal(ref m_dwAddChargeTiLi);
        _os.UnMarshal(ref m_dwLastChargeTiliTime);
        _os.UnMarshal(m_oCustomVariable);
        _os.UnMarshal(ref m_dwTotalEnemyHead);
        _os.UnMarshal(ref m_dwDefendHeroID);
        _os.UnMarshal(m_oTianTiInfo);
        _os.UnMarshal(ref m_bIsGMAccount);
        _os.UnMarshal(ref m_wLogoutLeftTiLi);
        _os.UnMarshal(ref m_bHideVip);
        _os.UnMarshal(ref m_cDefendKaiFengNormalRewardWeekDay);
        _os.UnMarshal(ref m_cDefendKaiFengSpecialRewardWeekDay);
        _os.UnMarshal(ref m_bGotDefendKaiFengSpecialReward);
        _os.UnMarshal(ref m_qwDefendKaiFengGuildID);
        _os.UnMarshal(ref m_dwDefendKaiFengResetMonday);
        _os.UnMarshal(ref m_bGotDefendKaiFengNormalReward);
        _os.UnMarshal(ref m_bGotDefendKaiFengFinalReward);
        _os.UnMarshal(ref m_dwBackupGuildContribution);
        _os.UnMarshal(ref m_bIsReturnYuanBao);
        _os.UnMarshal(ref m_bLeaveGuildToday);
        _os.UnMarshal(ref m_qwExteralVipChargeRmb);
        _os.UnMarshal(ref m_btAvailableExtraGuildContributionCount);
        // This is the last field read. Input written with a different trailing field list would
        // end this method before or past the record's real end in the stream.
        _os.UnMarshal(ref m_btGotExtraGuildContributionCount);
        return os;
    }
}
