/*
 * Defines the client-side data records for level goods and rewards, login and logout, monthly
 * sign-in, welfare, newbie cards, notice tags, online rewards, feature unlocks and star boxes,
 * each a CData subclass. Every class follows one pattern: the constructor and Clear set the same
 * defaults, CreateData builds an empty instance, and Clone writes the object into a new
 * COctetsStream and reads it back into that empty instance, which gives a deep copy. Marshal
 * writes the fields in a fixed order and UnMarshal reads them back in exactly that order. Any
 * field added to one method must be added at the same position in the other.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Holds the set of levels whose goods are bought. Its wire layout is a single ushort set, the same
/// shape as LevelRewardsInfo.
/// </summary>
public class LevelGoodsInfo : CData
{
    /// <summary>
    /// Qualified with OBBENOR because System.Collections.Generic, also imported here, declares its
    /// own SortedSet&lt;T&gt;, and an unqualified name would be ambiguous.
    /// </summary>
    public OBBENOR.SortedSet<ushort> m_oBoughtLevels;

    #region CData overrides
    public LevelGoodsInfo()
    {
        // The set must exist before UnMarshal runs, because UnMarshal fills this existing instance
        // instead of assigning a new one.
        m_oBoughtLevels = new OBBENOR.SortedSet<ushort>();
    }

    public override void Clear()
    {
        // Empties the set in place, so the object stays the same one that UnMarshal later fills
        // and that other references may still hold.
        this.m_oBoughtLevels.Clear();
    }

    public override CData CreateData()
    { 
        // Clone uses this as its factory. It returns a fresh instance with its own empty set,
        // never this object.
        return new LevelGoodsInfo();
    }

    public override CData Clone()
    {
        // A new stream per call, so concurrent or nested Clone calls do not share a buffer.
        COctetsStream os = new COctetsStream();
        // Example: if the source set holds {3, 7}, the new instance starts with an empty set of
        // its own. After the round trip it holds {3, 7}, and adding 9 to the clone leaves the
        // original unchanged.
        CData data = this.CreateData();
        os.Marshal(this);
        // Reads back from the same stream the previous line wrote to, so the copy relies on
        // Marshal and UnMarshal agreeing on order.
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // An explicit cast, so passing any other IOctetsStream implementation throws
        // InvalidCastException before anything is written.
        COctetsStream impl = (COctetsStream)os;
        {
            impl.Marshal(this.m_oBoughtLevels);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // The set is passed by reference type, not with ref, which is why the constructor and
            // Clear must leave a live set here.
            impl.UnMarshal(this.m_oBoughtLevels);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// A per-level reward row: a level, a drop ID and a price, all zero after construction or Clear.
/// </summary>
public class LevelRewardsCfg : CData
{
    public ushort m_wLevel;
    public uint m_dwDropID;
    public uint m_dwPrice;

    #region CData overrides
    public LevelRewardsCfg()
    {
        // The constructor and Clear set identical values, so a cleared object is indistinguishable
        // from a new one.
        this.m_wLevel = (ushort)0;
        this.m_dwDropID = (uint)0;
        this.m_dwPrice = (uint)0;
    }

    public override void Clear()
    {
        this.m_wLevel = (ushort)0;
        this.m_dwDropID = (uint)0;
        this.m_dwPrice = (uint)0;
    }

    public override CData CreateData()
    { 
        return new LevelRewardsCfg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        // Example: with level 5, drop 100 and price 20, Marshal writes 5, 100, 20 and the fresh
        // instance reads back 5, 100, 20 into its own fields.
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Wire order is level, drop ID, price. UnMarshal below must read in this same sequence
            // or each value lands in the wrong field.
            impl.Marshal(this.m_wLevel);
            impl.Marshal(this.m_dwDropID);
            impl.Marshal(this.m_dwPrice);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Value-type fields need ref so the stream can overwrite them. Collection and CData
            // fields elsewhere in this file are passed without ref.
            impl.UnMarshal(ref this.m_wLevel);
            impl.UnMarshal(ref this.m_dwDropID);
            impl.UnMarshal(ref this.m_dwPrice);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// Has the same one-field structure as LevelGoodsInfo but is a separate type, so CreateData and
/// Clone yield LevelRewardsInfo objects.
/// </summary>
public class LevelRewardsInfo : CData
{
    public OBBENOR.SortedSet<ushort> m_oBoughtLevels;

    #region CData overrides
    public LevelRewardsInfo()
    {
        // As in LevelGoodsInfo, the set is built here so UnMarshal has an instance to fill.
        m_oBoughtLevels = new OBBENOR.SortedSet<ushort>();
    }

    public override void Clear()
    {
        this.m_oBoughtLevels.Clear();
    }

    public override CData CreateData()
    { 
        return new LevelRewardsInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.Marshal(this.m_oBoughtLevels);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Fills the existing set, so a cleared object can be reused for another read without
            // reallocating the collection.
            impl.UnMarshal(this.m_oBoughtLevels);
        }
        return os;
    }
    #endregion
}

/// <summary>
/// Login request parameters: six strings, an OS code and three flags. All ten fields are written
/// and read in declaration order.
/// </summary>
public class LoginArg : CData
{
    public string m_strServerName;
    public string m_strUserIdentity;
    public string m_strActivateCode;
    public string m_strToken;
    public string m_strPlatform;
    public string m_strMac;
    public ushort m_wOs;
    public bool m_bIsSessionLogin;
    public bool m_bByAccountID;
    public bool m_bIsLoginForGetAllAccount;

    #region CData overrides
    public LoginArg()
    {
        // Strings start as string.Empty, not null, so a freshly built or cleared LoginArg can be
        // marshalled without any string being unset.
        this.m_strServerName = string.Empty;
        this.m_strUserIdentity = string.Empty;
        this.m_strActivateCode = string.Empty;
        this.m_strToken = string.Empty;
        this.m_strPlatform = string.Empty;
        this.m_strMac = string.Empty;
        this.m_wOs = 0;
        this.m_bIsSessionLogin = false;
        this.m_bByAccountID = false;
        this.m_bIsLoginForGetAllAccount = false;
    }

    public override void Clear()
    {
        this.m_strServerName = string.Empty;
        this.m_strUserIdentity = string.Empty;
        this.m_strActivateCode = string.Empty;
        this.m_strToken = string.Empty;
        this.m_strPlatform = string.Empty;
        this.m_strMac = string.Empty;
        // Resets every field to its constructor value. The two lists, here and at construction,
        // must stay in step if a field is added.
        this.m_wOs = 0;
        this.m_bIsSessionLogin = false;
        this.m_bByAccountID = false;
        this.m_bIsLoginForGetAllAccount = false;
    }

    public override CData CreateData()
    { 
        return new LoginArg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        // The copy goes through the full ten-field encoding, so a field left out of Marshal or
        // UnMarshal would silently be lost in clones as well.
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Order: server name, user identity, activate code, token, platform, MAC, OS, then the
            // three flags. UnMarshal mirrors this list line for line.
            impl.Marshal(this.m_strServerName);
            impl.Marshal(this.m_strUserIdentity);
            impl.Marshal(this.m_strActivateCode);
            impl.Marshal(this.m_strToken);
            impl.Marshal(this.m_strPlatform);
            impl.Marshal(this.m_strMac);
            impl.Marshal(this.m_wOs);
            impl.Marshal(this.m_bIsSessionLogin);
            impl.Marshal(this.m_bByAccountID);
            impl.Marshal(this.m_bIsLoginForGetAllAccount);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Each string is read with ref, so the field is replaced by the decoded value rather
            // than modified in place.
            impl.UnMarshal(ref this.m_strServerName);
            impl.UnMarshal(ref this.m_strUserIdentity);
            impl.UnMarshal(ref this.m_strActivateCode);
            impl.UnMarshal(ref this.m_strToken);
            impl.UnMarshal(ref this.m_strPlatform);
            impl.UnMarshal(ref this.m_strMac);
            impl.UnMarshal(ref this.m_wOs);
            // The three booleans are read last and in the same order they are written. Swapping
            // two of these lines would exchange the flags without any error.
            impl.UnMarshal(ref this.m_bIsSessionLogin);
            impl.UnMarshal(ref this.m_bByAccountID);
            impl.UnMarshal(ref this.m_bIsLoginForGetAllAccount);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// Wraps a LoginArg together with an IP string, nesting one CData inside another.
/// </summary>
public class LoginInfo : CData
{
    public LoginArg m_oLoginArg;
    public string m_strIp;

    #region CData overrides
    public LoginInfo()
    {
        // The nested LoginArg is created once here and then reused. Clear resets it in place
        // instead of replacing it.
        this.m_oLoginArg = new LoginArg();
        this.m_strIp = string.Empty;
    }

    public override void Clear()
    {
        // Delegates to LoginArg.Clear, so the nested object's ten fields return to their defaults
        // while the reference stays the same.
        this.m_oLoginArg.Clear();
        this.m_strIp = string.Empty;
    }

    public override CData CreateData()
    { 
        return new LoginInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        // Because Marshal includes the nested LoginArg, the clone receives its own LoginArg
        // instance filled with copied values, not a shared reference.
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // The nested LoginArg is written first, then the IP. The read side follows the same
            // order.
            impl.Marshal(this.m_oLoginArg);
            impl.Marshal(this.m_strIp);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // No ref is used: the stream fills the LoginArg object already held in this field,
            // which the constructor guarantees exists.
            impl.UnMarshal(this.m_oLoginArg);
            impl.UnMarshal(ref this.m_strIp);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// The login reply: account info, a return code and two server timestamps.
/// </summary>
public class LoginRes : CData
{
    public AccountInfo m_oAccountInfo;
    public ECliRetCode m_eCliRetCode;
    public uint m_dwLoginServerTime;
    public uint m_dwStartServerTime;

    #region CData overrides
    public LoginRes()
    {
        this.m_oAccountInfo = new AccountInfo();
        // The default return code is ECRC_SUCCESS, so a new or cleared LoginRes reports success
        // until the code is overwritten.
        this.m_eCliRetCode = ECliRetCode.ECRC_SUCCESS;
        this.m_dwLoginServerTime = (uint)0;
        this.m_dwStartServerTime = (uint)0;
    }

    public override void Clear()
    {
        // Clears the nested AccountInfo in place, matching how UnMarshal below fills that same
        // object.
        this.m_oAccountInfo.Clear();
        this.m_eCliRetCode = ECliRetCode.ECRC_SUCCESS;
        this.m_dwLoginServerTime = (uint)0;
        this.m_dwStartServerTime = (uint)0;
    }

    public override CData CreateData()
    { 
        return new LoginRes();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.Marshal(this.m_oAccountInfo);
            // The enum is written between the nested account data and the two uint times. The
            // reader expects it at exactly this position.
            impl.Marshal(this.m_eCliRetCode);
            impl.Marshal(this.m_dwLoginServerTime);
            impl.Marshal(this.m_dwStartServerTime);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Fills the existing AccountInfo instance, then reads the return code and the two
            // times by ref.
            impl.UnMarshal(this.m_oAccountInfo);
            impl.UnMarshal(ref this.m_eCliRetCode);
            impl.UnMarshal(ref this.m_dwLoginServerTime);
            impl.UnMarshal(ref this.m_dwStartServerTime);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// The logout reason and its message text.
/// </summary>
public class LogoutInfo : CData
{
    public ELogoutType m_eLogoutType;
    public string m_strLogoutMsg;

    #region CData overrides
    public LogoutInfo()
    {
        // A new or cleared LogoutInfo carries ELT_INVALID rather than any concrete logout type.
        this.m_eLogoutType = ELogoutType.ELT_INVALID;
        this.m_strLogoutMsg = string.Empty;
    }

    public override void Clear()
    {
        this.m_eLogoutType = ELogoutType.ELT_INVALID;
        this.m_strLogoutMsg = string.Empty;
    }

    public override CData CreateData()
    { 
        return new LogoutInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Type first, then message. The reader at 429 consumes them in the same order.
            impl.Marshal(this.m_eLogoutType);
            impl.Marshal(this.m_strLogoutMsg);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.UnMarshal(ref this.m_eLogoutType);
            impl.UnMarshal(ref this.m_strLogoutMsg);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// One day's monthly sign-in reward: an item and its count, gold, currency, a VIP-related value and
/// theme hero data.
/// </summary>
public class MonthSignData : CData
{
    public ushort m_wDay;
    public uint m_dwItemID;
    public ushort m_wItemCount;
    /// <summary>
    /// Gold is a signed int, while every other numeric field here is unsigned. Changing its type
    /// changes how it is written and read.
    /// </summary>
    public int m_nGold;
    public uint m_dwYuanBao;
    public ushort m_wDoubleVip;
    public uint m_dwThemeHeroItemID;
    public string m_strThemeHeroPicture;

    #region CData overrides
    public MonthSignData()
    {
        this.m_wDay = 0;
        this.m_dwItemID = (uint)0;
        this.m_wItemCount = 0;
        this.m_nGold = 0;
        this.m_dwYuanBao = (uint)0;
        this.m_wDoubleVip = 0;
        this.m_dwThemeHeroItemID = (uint)0;
        // The picture string defaults to empty, never null, in both the constructor and Clear.
        this.m_strThemeHeroPicture = string.Empty;
    }

    public override void Clear()
    {
        this.m_wDay = 0;
        this.m_dwItemID = (uint)0;
        this.m_wItemCount = 0;
        this.m_nGold = 0;
        this.m_dwYuanBao = (uint)0;
        this.m_wDoubleVip = 0;
        this.m_dwThemeHeroItemID = (uint)0;
        this.m_strThemeHeroPicture = string.Empty;
    }

    public override CData CreateData()
    { 
        return new MonthSignData();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        // Clone round-trips all eight fields through the stream in their declared order.
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Wire order is day, item ID, item count, gold, currency, VIP value, hero item ID,
            // picture. UnMarshal must list them identically.
            impl.Marshal(this.m_wDay);
            impl.Marshal(this.m_dwItemID);
            impl.Marshal(this.m_wItemCount);
            impl.Marshal(this.m_nGold);
            impl.Marshal(this.m_dwYuanBao);
            impl.Marshal(this.m_wDoubleVip);
            impl.Marshal(this.m_dwThemeHeroItemID);
            impl.Marshal(this.m_strThemeHeroPicture);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Mirrors Marshal field for field. A mismatch here shifts every later field, because
            // the fields carry no separators beyond their own encoding.
            impl.UnMarshal(ref this.m_wDay);
            impl.UnMarshal(ref this.m_dwItemID);
            impl.UnMarshal(ref this.m_wItemCount);
            impl.UnMarshal(ref this.m_nGold);
            impl.UnMarshal(ref this.m_dwYuanBao);
            impl.UnMarshal(ref this.m_wDoubleVip);
            impl.UnMarshal(ref this.m_dwThemeHeroItemID);
            impl.UnMarshal(ref this.m_strThemeHeroPicture);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// A welfare tier: a people count, money, currency, a list of item changes and a description.
/// </summary>
public class NationalWelfareCfg : CData
{
    public uint m_dwPeopleCount;
    public uint m_dwMoney;
    public uint m_dwYuanbao;
    public List<ItemChangeInfo> m_oItems;
    public string m_strDesc;

    #region CData overrides
    public NationalWelfareCfg()
    {
        this.m_dwPeopleCount = (uint)0;
        this.m_dwMoney = (uint)0;
        this.m_dwYuanbao = (uint)0;
        // The list is created here so UnMarshal can fill it. Clear empties it without replacing
        // it.
        this.m_oItems = new List<ItemChangeInfo>();
        this.m_strDesc = string.Empty;
    }

    public override void Clear()
    {
        this.m_dwPeopleCount = (uint)0;
        this.m_dwMoney = (uint)0;
        this.m_dwYuanbao = (uint)0;
        this.m_oItems.Clear();
        this.m_strDesc = string.Empty;
    }

    public override CData CreateData()
    { 
        return new NationalWelfareCfg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.Marshal(this.m_dwPeopleCount);
            impl.Marshal(this.m_dwMoney);
            impl.Marshal(this.m_dwYuanbao);
            // The item list sits between the three numbers and the description. Its position must
            // match UnMarshal.
            impl.Marshal(this.m_oItems);
            impl.Marshal(this.m_strDesc);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.UnMarshal(ref this.m_dwPeopleCount);
            impl.UnMarshal(ref this.m_dwMoney);
            impl.UnMarshal(ref this.m_dwYuanbao);
            // Fills the existing list, so it is not passed with ref like the scalar fields around
            // it.
            impl.UnMarshal(this.m_oItems);
            impl.UnMarshal(ref this.m_strDesc);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// Newbie card usage: a total count, a today count and a use time, all reset to zero.
/// </summary>
public class NewbieCard : CData
{
    public ushort m_wUsedCountTotal;
    public ushort m_wUsedCountToday;
    public uint m_dwUseTime;

    #region CData overrides
    public NewbieCard()
    {
        this.m_wUsedCountTotal = 0;
        this.m_wUsedCountToday = 0;
        this.m_dwUseTime = (uint)0;
    }

    public override void Clear()
    {
        this.m_wUsedCountTotal = 0;
        this.m_wUsedCountToday = 0;
        this.m_dwUseTime = (uint)0;
    }

    public override CData CreateData()
    { 
        return new NewbieCard();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.Marshal(this.m_wUsedCountTotal);
            impl.Marshal(this.m_wUsedCountToday);
            impl.Marshal(this.m_dwUseTime);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Read order is total, today, then time, matching Marshal. The two counts share a
            // type, so swapping them would not fail, only exchange the values.
            impl.UnMarshal(ref this.m_wUsedCountTotal);
            impl.UnMarshal(ref this.m_wUsedCountToday);
            impl.UnMarshal(ref this.m_dwUseTime);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// A notice tag's ID with its own notice type and its parent's notice type.
/// </summary>
public class NoticeTagConf : CData
{
    public ushort m_wTagID;
    public ENoticeType m_eNoticeType;
    public ENoticeType m_eParentNoticeType;

    #region CData overrides
    public NoticeTagConf()
    {
        this.m_wTagID = 0;
        // Both the type and the parent type default to NOTICE_TYPE_ROOT, so a fresh tag describes
        // a root entry whose parent is also the root.
        this.m_eNoticeType = ENoticeType.NOTICE_TYPE_ROOT;
        this.m_eParentNoticeType = ENoticeType.NOTICE_TYPE_ROOT;
    }

    public override void Clear()
    {
        this.m_wTagID = 0;
        this.m_eNoticeType = ENoticeType.NOTICE_TYPE_ROOT;
        this.m_eParentNoticeType = ENoticeType.NOTICE_TYPE_ROOT;
    }

    public override CData CreateData()
    { 
        return new NoticeTagConf();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.Marshal(this.m_wTagID);
            // The two enum fields share a type, so their write order here and read order below
            // must match, or own and parent types would be exchanged without error.
            impl.Marshal(this.m_eNoticeType);
            impl.Marshal(this.m_eParentNoticeType);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.UnMarshal(ref this.m_wTagID);
            impl.UnMarshal(ref this.m_eNoticeType);
            impl.UnMarshal(ref this.m_eParentNoticeType);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// One online reward step: a minute threshold plus gold, currency and an item with its count.
/// </summary>
public class OnlineRewardsCfg : CData
{
    public ushort m_wMinute;
    public uint m_dwGold;
    public uint m_dwYuanBao;
    public uint m_dwItemID;
    public ushort m_wItemCount;

    #region CData overrides
    public OnlineRewardsCfg()
    {
        this.m_wMinute = 0;
        this.m_dwGold = (uint)0;
        this.m_dwYuanBao = (uint)0;
        this.m_dwItemID = (uint)0;
        this.m_wItemCount = 0;
    }

    public override void Clear()
    {
        this.m_wMinute = 0;
        this.m_dwGold = (uint)0;
        this.m_dwYuanBao = (uint)0;
        this.m_dwItemID = (uint)0;
        this.m_wItemCount = 0;
    }

    public override CData CreateData()
    { 
        return new OnlineRewardsCfg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Minute comes first and item count last. UnMarshal reads the same five fields in the
            // same order.
            impl.Marshal(this.m_wMinute);
            impl.Marshal(this.m_dwGold);
            impl.Marshal(this.m_dwYuanBao);
            impl.Marshal(this.m_dwItemID);
            impl.Marshal(this.m_wItemCount);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.UnMarshal(ref this.m_wMinute);
            impl.UnMarshal(ref this.m_dwGold);
            impl.UnMarshal(ref this.m_dwYuanBao);
            impl.UnMarshal(ref this.m_dwItemID);
            impl.UnMarshal(ref this.m_wItemCount);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// Per-player online reward progress: the last received index, last online seconds, an online day
/// count and today's first login time.
/// </summary>
public class OnlineRewardsInfo : CData
{
    public ushort m_wLastReceivedIndex;
    public uint m_dwLastOnlineSecond;
    public ushort m_wOnlineDayCount;
    public uint m_dwTodayFirstLoginTime;

    #region CData overrides
    public OnlineRewardsInfo()
    {
        this.m_wLastReceivedIndex = 0;
        this.m_dwLastOnlineSecond = (uint)0;
        this.m_wOnlineDayCount = 0;
        this.m_dwTodayFirstLoginTime = (uint)0;
    }

    public override void Clear()
    {
        // Clear zeros all four fields, the same as a new object.
        this.m_wLastReceivedIndex = 0;
        this.m_dwLastOnlineSecond = (uint)0;
        this.m_wOnlineDayCount = 0;
        this.m_dwTodayFirstLoginTime = (uint)0;
    }

    public override CData CreateData()
    { 
        return new OnlineRewardsInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.Marshal(this.m_wLastReceivedIndex);
            impl.Marshal(this.m_dwLastOnlineSecond);
            impl.Marshal(this.m_wOnlineDayCount);
            impl.Marshal(this.m_dwTodayFirstLoginTime);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Mirrors Marshal: index, seconds, day count, first login time.
            impl.UnMarshal(ref this.m_wLastReceivedIndex);
            impl.UnMarshal(ref this.m_dwLastOnlineSecond);
            impl.UnMarshal(ref this.m_wOnlineDayCount);
            impl.UnMarshal(ref this.m_dwTodayFirstLoginTime);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// Groups the OnlineRewardsCfg rows for one day.
/// </summary>
public class OnlineRewardsMap : CData
{
    public ushort m_wDay;
    public List<OnlineRewardsCfg> m_oOnlineRewardsCfg;

    #region CData overrides
    public OnlineRewardsMap()
    {
        this.m_wDay = 0;
        // Each element is a full OnlineRewardsCfg, so cloning this map copies every row into new
        // objects through the stream.
        this.m_oOnlineRewardsCfg = new List<OnlineRewardsCfg>();
    }

    public override void Clear()
    {
        this.m_wDay = 0;
        // Empties the row list in place. The day is reset separately.
        this.m_oOnlineRewardsCfg.Clear();
    }

    public override CData CreateData()
    { 
        return new OnlineRewardsMap();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.Marshal(this.m_wDay);
            // The day is written before the list of rows. UnMarshal reads the day by ref and then
            // fills the existing list.
            impl.Marshal(this.m_oOnlineRewardsCfg);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.UnMarshal(ref this.m_wDay);
            impl.UnMarshal(this.m_oOnlineRewardsCfg);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// A feature-unlock definition: type, name, unlock level, campaign ID, icon, hint text, show flag,
/// icon scale and VIP level.
/// </summary>
public class OpenFeatureCfg : CData
{
    public EOpenFeature m_eFeatureType;
    public string m_strName;
    public ushort m_wOpenLevel;
    public ushort m_wCampaignID;
    public uint m_dwIconID;
    public string m_strHintTip;
    public bool m_bIsShow;
    public float m_fIconScale;
    public byte m_btVipLevel;

    #region CData overrides
    public OpenFeatureCfg()
    {
        // The type defaults to FEATURE_MERIDIAN and the icon scale to 0.0f. Both the constructor
        // and Clear use these values.
        this.m_eFeatureType = EOpenFeature.FEATURE_MERIDIAN;
        this.m_strName = string.Empty;
        this.m_wOpenLevel = 0;
        this.m_wCampaignID = 0;
        this.m_dwIconID = (uint)0;
        this.m_strHintTip = string.Empty;
        this.m_bIsShow = false;
        this.m_fIconScale = 0.0f;
        this.m_btVipLevel = (byte)0;
    }

    public override void Clear()
    {
        this.m_eFeatureType = EOpenFeature.FEATURE_MERIDIAN;
        this.m_strName = string.Empty;
        this.m_wOpenLevel = 0;
        this.m_wCampaignID = 0;
        this.m_dwIconID = (uint)0;
        this.m_strHintTip = string.Empty;
        this.m_bIsShow = false;
        this.m_fIconScale = 0.0f;
        this.m_btVipLevel = (byte)0;
    }

    public override CData CreateData()
    { 
        return new OpenFeatureCfg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            impl.Marshal(this.m_eFeatureType);
            impl.Marshal(this.m_strName);
            impl.Marshal(this.m_wOpenLevel);
            impl.Marshal(this.m_wCampaignID);
            impl.Marshal(this.m_dwIconID);
            impl.Marshal(this.m_strHintTip);
            impl.Marshal(this.m_bIsShow);
            // The float scale and the byte VIP level are the last two fields written. The reader
            // expects this float-then-byte order.
            impl.Marshal(this.m_fIconScale);
            impl.Marshal(this.m_btVipLevel);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Reads all nine fields by ref in the order Marshal writes them. An inserted field
            // must go at the same index in both methods.
            impl.UnMarshal(ref this.m_eFeatureType);
            impl.UnMarshal(ref this.m_strName);
            impl.UnMarshal(ref this.m_wOpenLevel);
            impl.UnMarshal(ref this.m_wCampaignID);
            impl.UnMarshal(ref this.m_dwIconID);
            impl.UnMarshal(ref this.m_strHintTip);
            impl.UnMarshal(ref this.m_bIsShow);
            impl.UnMarshal(ref this.m_fIconScale);
            impl.UnMarshal(ref this.m_btVipLevel);
        }
        return os;
    }
    #endregion
}
/// <summary>
/// Arguments for opening a star box: chapter ID, difficulty and index.
/// </summary>
public class OpenStarBaoBoxArg : CData
{
    public ushort m_wChapterID;
    public ushort m_wDifficult;
    public uint m_dwIndex;

    #region CData overrides
    public OpenStarBaoBoxArg()
    {
        this.m_wChapterID = 0;
        this.m_wDifficult = 0;
        this.m_dwIndex = (uint)0;
    }

    public override void Clear()
    {
        this.m_wChapterID = 0;
        this.m_wDifficult = 0;
        this.m_dwIndex = (uint)0;
    }

    public override CData CreateData()
    { 
        return new OpenStarBaoBoxArg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }
    #endregion

    #region IOctetsStream overrides
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Chapter, difficulty, index. The two ushorts come first, so swapping them with each
            // other would not fail but would exchange their values.
            impl.Marshal(this.m_wChapterID);
            impl.Marshal(this.m_wDifficult);
            impl.Marshal(this.m_dwIndex);
        }
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream impl = (COctetsStream)os;
        {
            // Mirrors the write order above, reading each value-type field by ref.
            impl.UnMarshal(ref this.m_wChapterID);
            impl.UnMarshal(ref this.m_wDifficult);
            impl.UnMarshal(ref this.m_dwIndex);
        }
        return os;
    }
    #endregion
}
