/*
 * Defines the request and response records for group and guild features, plus the member,
 * brief-info, construction and applier entries they carry, each derived from CData. Every type
 * follows one pattern: the constructor sets defaults, Clear restores those same defaults in place,
 * Marshal writes the fields one by one to a COctetsStream, and UnMarshal reads them back in the
 * same order. Clone gets a fresh instance from CreateData and copies by marshalling this object
 * into a new stream and unmarshalling into the copy, so it relies on Marshal and UnMarshal
 * matching. Records nest: GetMyGroupRes carries GroupMemberDetail entries and GetMyGuildRes
 * carries a GuildClientData.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// One member row of a group. It appears as the element type of GetMyGroupRes.m_oMemberList, so any
/// change to its field order or field types changes the layout of that whole response.
/// </summary>
public class GroupMemberDetail : CData
{
    public ulong    m_qwAccountID;          // 成员ID
    public string   m_strAccountName;       // 成员名称
    public ushort   m_wLevel;               // 成员等级
    public uint     m_dwHeadImageID;        // 头像
    public byte     m_btPosition;           // 小队内职务
    public uint     m_dwEnemyHead;          // 已击杀敌方人头数
    public uint     m_dwTotalEnemyHead;     // 总共需击杀敌方人头数
    public bool     m_bDefendToday;         // 是否已设置今天宣城武将
    public EMemberState m_eMemberState;     // 在线状态
    public uint     m_dwDefendHeroID;       // 今天宣城的武将信息
    public ushort   m_wHeroKungfuLevel;     // 武将内功等级
    public ushort   m_wHeroLevel;           // 武将等级
    public ushort   m_wStarLevel;           // 武将星级
    /// <summary>
    /// Allocated once in the constructor and never reassigned; Clear empties it and UnMarshal fills
    /// it through the reference, so the field must stay non-null.
    /// </summary>
    public List<ushort> m_oKaiFengRewardTaken;// 已经领取的开封奖励

    /// <summary>
    /// Initial values match Clear exactly, so a new instance and a cleared one look the same: zero
    /// numbers, empty name, not defending and offline.
    /// </summary>
    public GroupMemberDetail()
    {
        m_qwAccountID = 0;
        m_strAccountName = string.Empty;
        m_wLevel = 0;
        m_dwHeadImageID = 0;
        m_btPosition = 0;
        m_dwEnemyHead = 0;
        m_dwTotalEnemyHead = 0;
        m_bDefendToday = false;
        m_eMemberState = EMemberState.EMS_OFFLINE;
        m_dwDefendHeroID = 0;
        m_wHeroKungfuLevel = 0;
        m_wHeroLevel = 0;
        m_wStarLevel = 0;
        m_oKaiFengRewardTaken = new List<ushort>();
    }

    /// <summary>
    /// Resets in place instead of building a new object, so callers holding this instance or its
    /// reward list keep valid references.
    /// </summary>
    public override void Clear()
    {
        m_qwAccountID = 0;
        m_strAccountName = string.Empty;
        m_wLevel = 0;
        m_dwHeadImageID = 0;
        m_btPosition = 0;
        m_dwEnemyHead = 0;
        m_dwTotalEnemyHead = 0;
        m_bDefendToday = false;
        m_eMemberState = EMemberState.EMS_OFFLINE;
        m_dwDefendHeroID = 0;
        m_wHeroKungfuLevel = 0;
        m_wHeroLevel = 0;
        m_wStarLevel = 0;
        m_oKaiFengRewardTaken.Clear();
    }

    public override CData CreateData()
    {
        return new GroupMemberDetail();
    }

    /// <summary>
    /// Copies by round-tripping through a fresh COctetsStream rather than assigning fields. A field
    /// that Marshal skips is therefore lost in the copy, and a mismatch between Marshal and
    /// UnMarshal corrupts it.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    /// <summary>
    /// The call order here is the wire layout: account ID, name, level, head image, position, the
    /// two head counts, defend flag, state, defend hero, the three hero levels, then the reward
    /// list. The Marshal overload is picked by each field's declared type, so changing a type such
    /// as ushort to uint changes what is written.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException if any other IOctetsStream implementation is passed
        // in.
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_qwAccountID);
        stream.Marshal(m_strAccountName);
        stream.Marshal(m_wLevel);
        stream.Marshal(m_dwHeadImageID);
        stream.Marshal(m_btPosition);
        stream.Marshal(m_dwEnemyHead);
        stream.Marshal(m_dwTotalEnemyHead);
        stream.Marshal(m_bDefendToday);
        stream.Marshal(m_eMemberState);
        stream.Marshal(m_dwDefendHeroID);
        stream.Marshal(m_wHeroKungfuLevel);
        stream.Marshal(m_wHeroLevel);
        stream.Marshal(m_wStarLevel);
        stream.Marshal(m_oKaiFengRewardTaken);
        return os;
    }

    /// <summary>
    /// Must read exactly what Marshal wrote, in the same order and with the same field types.
    /// Reading one field out of step shifts every later field.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_qwAccountID);
        stream.UnMarshal(ref m_strAccountName);
        stream.UnMarshal(ref m_wLevel);
        stream.UnMarshal(ref m_dwHeadImageID);
        stream.UnMarshal(ref m_btPosition);
        stream.UnMarshal(ref m_dwEnemyHead);
        stream.UnMarshal(ref m_dwTotalEnemyHead);
        stream.UnMarshal(ref m_bDefendToday);
        stream.UnMarshal(ref m_eMemberState);
        stream.UnMarshal(ref m_dwDefendHeroID);
        stream.UnMarshal(ref m_wHeroKungfuLevel);
        stream.UnMarshal(ref m_wHeroLevel);
        stream.UnMarshal(ref m_wStarLevel);
        // The list is passed without ref, so the stream fills the existing list object; that only
        // works because the constructor has already allocated it.
        stream.UnMarshal(m_oKaiFengRewardTaken);
        return os;
    }
}

/// <summary>
/// Compact group summary of five fixed fields with no lists. Its layout is ID, leader name, leader
/// level, group name, then member count.
/// </summary>
public class GroupBriefInfo : CData
{
    public ulong    m_qwGroupID;        // 小队ID
    public string   m_strLeaderName;   // 队长名称
    public ushort   m_wLeaderLevel;    // 队长等级
    public string   m_strGroupName;    // 小队名称
    /// <summary>
    /// Stored as a byte, so the count it carries is limited to 0 through 255.
    /// </summary>
    public byte     m_btMemberCount;   // 小队人数

    public GroupBriefInfo()
    {
        m_qwGroupID = 0;
        m_strLeaderName = string.Empty;
        m_wLeaderLevel = 0;
        m_strGroupName = string.Empty;
        m_btMemberCount = 0;
    }

    public override void Clear()
    {
        m_qwGroupID = 0;
        m_strLeaderName = string.Empty;
        m_wLeaderLevel = 0;
        m_strGroupName = string.Empty;
        m_btMemberCount = 0;
    }

    public override CData CreateData()
    {
        return new GroupBriefInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_qwGroupID);
        stream.Marshal(m_strLeaderName);
        stream.Marshal(m_wLeaderLevel);
        stream.Marshal(m_strGroupName);
        stream.Marshal(m_btMemberCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_qwGroupID);
        stream.UnMarshal(ref m_strLeaderName);
        stream.UnMarshal(ref m_wLeaderLevel);
        stream.UnMarshal(ref m_strGroupName);
        stream.UnMarshal(ref m_btMemberCount);
        return os;
    }
}

/// <summary>
/// Response holding only a list of CollectionInviteInfo entries; its layout is just that list,
/// written by the stream's list overload.
/// </summary>
public class GetInviteListRes : CData
{
    public List<CollectionInviteInfo> m_oInviteList;

    public GetInviteListRes()
    {
        m_oInviteList = new List<CollectionInviteInfo>();
    }

    public override void Clear()
    {
        // Empties the existing list rather than replacing it, so the object UnMarshal fills is the
        // one allocated in the constructor.
        m_oInviteList.Clear();
    }

    public override CData CreateData()
    {
        return new GetInviteListRes();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_oInviteList);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(m_oInviteList);
        return os;
    }
}

/// <summary>
/// Request with no fields: Marshal and UnMarshal move no data, and Clone yields a new empty
/// instance.
/// </summary>
public class GetMyGroupArg : CData
{
    public GetMyGroupArg()
    {

    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetMyGroupArg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // Nothing is written, but the cast still runs, so passing a stream that is not a
        // COctetsStream throws.
        COctetsStream stream = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        return os;
    }
}

/// <summary>
/// Response for the caller's own group. It holds a result code, group settings, leader data, battle
/// and guild counters, a box flag, and the member rows.
/// </summary>
public class GetMyGroupRes : CData
{
    /// <summary>
    /// Result of the request. The constructor and Clear set it to ECRC_SUCCESS, so an unfilled or
    /// cleared response reads as success until UnMarshal overwrites it.
    /// </summary>
    public ECliRetCode              m_eResult;
    public string                   m_strGroupName;     // 小队名称
    public bool                     m_bIsPublic;        // 是否公开（可搜索）
    public ulong                    m_qwLeaderID;       // 队长ID
    public string                   m_strLeaderMessage; // 队长留言
    public ushort                   m_wMapID;           // 战斗中的地图ID
    public uint                     m_dwBossID;         // 战斗中的Boss ID
    public uint                     m_dwGuildContribution; //公会贡献
    public uint                     m_dwGuildExp;       // 公会经验
    public uint                     m_dwRemainDays;     // 剩余天数
    public bool                     m_bOpenDefendBossBox; // 是否领取讨伐宝箱
    public List<GroupMemberDetail>  m_oMemberList;

    public GetMyGroupRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_strGroupName = string.Empty;
        m_bIsPublic = false;
        m_qwLeaderID = 0;
        m_strLeaderMessage = string.Empty;
        m_wMapID = 0;
        m_dwBossID = 0;
        m_dwGuildContribution = 0;
        m_dwGuildExp = 0;
        m_dwRemainDays = 0;
        m_bOpenDefendBossBox = false;
        // Member rows are GroupMemberDetail objects; the list is kept for the life of the response
        // and emptied by Clear.
        m_oMemberList = new List<GroupMemberDetail>();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_strGroupName = string.Empty;
        m_bIsPublic = false;
        m_qwLeaderID = 0;
        m_strLeaderMessage = string.Empty;
        m_wMapID = 0;
        m_dwBossID = 0;
        m_dwGuildContribution = 0;
        m_dwGuildExp = 0;
        m_dwRemainDays = 0;
        m_bOpenDefendBossBox = false;
        m_oMemberList.Clear();
    }

    public override CData CreateData()
    {
        return new GetMyGroupRes();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        // The result code is written first and the member list last. A reader on the other side
        // must follow this same order.
        stream.Marshal(m_eResult);
        stream.Marshal(m_strGroupName);
        stream.Marshal(m_bIsPublic);
        stream.Marshal(m_qwLeaderID);
        stream.Marshal(m_strLeaderMessage);
        stream.Marshal(m_wMapID);
        stream.Marshal(m_dwBossID);
        stream.Marshal(m_dwGuildContribution);
        stream.Marshal(m_dwGuildExp);
        stream.Marshal(m_dwRemainDays);
        stream.Marshal(m_bOpenDefendBossBox);
        stream.Marshal(m_oMemberList);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_eResult);
        stream.UnMarshal(ref m_strGroupName);
        stream.UnMarshal(ref m_bIsPublic);
        stream.UnMarshal(ref m_qwLeaderID);
        stream.UnMarshal(ref m_strLeaderMessage);
        stream.UnMarshal(ref m_wMapID);
        stream.UnMarshal(ref m_dwBossID);
        stream.UnMarshal(ref m_dwGuildContribution);
        stream.UnMarshal(ref m_dwGuildExp);
        stream.UnMarshal(ref m_dwRemainDays);
        stream.UnMarshal(ref m_bOpenDefendBossBox);
        // Fills the existing member list through its reference; each element is decoded by
        // GroupMemberDetail's own UnMarshal layout.
        stream.UnMarshal(m_oMemberList);
        return os;
    }
}

/// <summary>
/// Request carrying a new group name and public flag; its layout is the name followed by the flag.
/// </summary>
public class GroupSettingArg : CData
{
    public string   m_strGroupName;
    public bool     m_bIsPublic;

    public GroupSettingArg()
    {
        m_strGroupName = string.Empty;
        m_bIsPublic = false;
    }

    public override void Clear()
    {
        m_strGroupName = string.Empty;
        m_bIsPublic = false;
    }

    public override CData CreateData()
    {
        return new GroupSettingArg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_strGroupName);
        stream.Marshal(m_bIsPublic);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_strGroupName);
        stream.UnMarshal(ref m_bIsPublic);
        return os;
    }
}

/// <summary>
/// Response carrying only a result code, defaulting to ECRC_SUCCESS like the other responses here.
/// </summary>
public class GroupSettingRes : CData
{
    public ECliRetCode m_eResult;
    public GroupSettingRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new GroupSettingRes();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_eResult);
        return os;
    }
}

/// <summary>
/// Field-less request; Marshal and UnMarshal only cast the stream and return it.
/// </summary>
public class GroupChallengeArg : CData
{
    public GroupChallengeArg()
    {

    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GroupChallengeArg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        return os;
    }
}

/// <summary>
/// Response with a single result code; a default or cleared instance reports ECRC_SUCCESS.
/// </summary>
public class GroupChallengeRes : CData
{
    public ECliRetCode m_eResult;

    public GroupChallengeRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new GroupChallengeRes();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_eResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_eResult);
        return os;
    }
}

/// <summary>
/// Field-less request for the caller's guild, paired with GetMyGuildRes.
/// </summary>
public class GetMyGuildArg : CData
{
    public GetMyGuildArg()
    {

    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetMyGuildArg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        return os;
    }
}

/// <summary>
/// Guild response: a result code followed by one nested GuildClientData.
/// </summary>
public class GetMyGuildRes : CData
{
    public ECliRetCode m_eResult;
    public GuildClientData m_oData;

    public GetMyGuildRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // The nested object is created here and reused afterwards; Clear and UnMarshal work on
        // this same instance, so it must not be set to null.
        m_oData = new GuildClientData();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Clears the nested data in place rather than allocating a new GuildClientData.
        m_oData.Clear();
    }

    public override CData CreateData()
    {
        return new GetMyGuildRes();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_eResult);
        // The nested record goes onto the same stream right after the result code, so its fields
        // are laid out inside this response.
        stream.Marshal(m_oData);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_eResult);
        // Passed without ref, so decoding writes into the GuildClientData allocated in the
        // constructor.
        stream.UnMarshal(m_oData);
        return os;
    }
}

/// <summary>
/// Per-guild construction state: taken reward IDs, a progress counter, and three daily flags for
/// the normal, DaLi and QuanLi construction kinds.
/// </summary>
public class GuildConstructClientData : CData
{
    /// <summary>
    /// IDs are uint here, unlike the ushort reward list in GroupMemberDetail, so the two lists use
    /// different element overloads on the stream.
    /// </summary>
    public List<uint> m_oRewardTaken;
    public uint m_dwConstructProgress;
    public bool m_bNormalConstructedToday;
    public bool m_bDaLiConstructedToday;
    public bool m_bQuanLiConstructedToday;

    public GuildConstructClientData()
    {
        m_oRewardTaken = new List<uint>();
        m_dwConstructProgress = 0;
        m_bNormalConstructedToday = false;
        m_bDaLiConstructedToday = false;
        m_bQuanLiConstructedToday = false;
    }

    /// <summary>
    /// Clear resets every field to its constructor value: no rewards, zero progress and all three
    /// flags false.
    /// </summary>
    public override void Clear()
    {
        m_oRewardTaken.Clear();
        m_dwConstructProgress = 0;
        m_bNormalConstructedToday = false;
        m_bDaLiConstructedToday = false;
        m_bQuanLiConstructedToday = false;
    }

    public override CData CreateData()
    {
        return new GuildConstructClientData();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        // Unlike most records in this file, the list comes first in the layout, ahead of the
        // progress counter and the three flags.
        stream.Marshal(m_oRewardTaken);
        stream.Marshal(m_dwConstructProgress);
        stream.Marshal(m_bNormalConstructedToday);
        stream.Marshal(m_bDaLiConstructedToday);
        stream.Marshal(m_bQuanLiConstructedToday);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(m_oRewardTaken);
        stream.UnMarshal(ref m_dwConstructProgress);
        stream.UnMarshal(ref m_bNormalConstructedToday);
        stream.UnMarshal(ref m_bDaLiConstructedToday);
        stream.UnMarshal(ref m_bQuanLiConstructedToday);
        return os;
    }
}

/// <summary>
/// Full guild snapshot: identity, experience, level, icon, notice, member cap, three lists
/// (members, messages, construction messages), ad text, minimum member level and access type.
/// </summary>
public class GuildClientData : CData
{
    public ulong        m_qwGuildID;
    public string       m_strGuildName;
    /// <summary>
    /// Experience is a ulong while the level is a uint; each is written with the overload for its
    /// own type.
    /// </summary>
    public ulong        m_qwExp;
    public uint         m_dwLevel;
    public uint         m_dwIconID;
    public string       m_strNotice;
    public uint         m_dwMemberCountLimit;
    public List<GuildMemberClientData> m_oMembers;
    public List<GuildMsg>   m_oMsgList;
    public List<ConstructMsg> m_oConstructList;
    public string       m_strAd;
    public uint         m_dwMinMemberLevel;
    public EGuildAccessType m_eAccessType;

    public GuildClientData()
    {
        m_qwGuildID = 0;
        m_strGuildName = string.Empty;
        m_qwExp = 0;
        m_dwLevel = 0;
        m_dwIconID = 0;
        m_strNotice = string.Empty;
        m_dwMemberCountLimit = 0;
        m_oMembers = new List<GuildMemberClientData>();
        m_oMsgList = new List<GuildMsg>();
        m_oConstructList = new List<ConstructMsg>();
        m_strAd = string.Empty;
        m_dwMinMemberLevel = 0;
        // Defaults to EGAT_NEED_APPROVE, and Clear restores the same value, so a blank snapshot
        // reports that access type.
        m_eAccessType = EGuildAccessType.EGAT_NEED_APPROVE;
    }

    public override void Clear()
    {
        m_qwGuildID = 0;
        m_strGuildName = string.Empty;
        m_qwExp = 0;
        m_dwLevel = 0;
        m_dwIconID = 0;
        m_strNotice = string.Empty;
        m_dwMemberCountLimit = 0;
        // All three lists are emptied in place, keeping the objects UnMarshal fills.
        m_oMembers.Clear();
        m_oMsgList.Clear();
        m_oConstructList.Clear();
        m_strAd = string.Empty;
        m_dwMinMemberLevel = 0;
        m_eAccessType = EGuildAccessType.EGAT_NEED_APPROVE;
    }

    public override CData CreateData()
    {
        return new GuildClientData();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_qwGuildID);
        stream.Marshal(m_strGuildName);
        stream.Marshal(m_qwExp);
        stream.Marshal(m_dwLevel);
        stream.Marshal(m_dwIconID);
        stream.Marshal(m_strNotice);
        stream.Marshal(m_dwMemberCountLimit);
        // The three lists sit between the member cap and the ad text. Their element types define
        // their own layouts, so changing any element type shifts everything written after it.
        stream.Marshal(m_oMembers);
        stream.Marshal(m_oMsgList);
        stream.Marshal(m_oConstructList);
        stream.Marshal(m_strAd);
        stream.Marshal(m_dwMinMemberLevel);
        stream.Marshal(m_eAccessType);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_qwGuildID);
        stream.UnMarshal(ref m_strGuildName);
        stream.UnMarshal(ref m_qwExp);
        stream.UnMarshal(ref m_dwLevel);
        stream.UnMarshal(ref m_dwIconID);
        stream.UnMarshal(ref m_strNotice);
        stream.UnMarshal(ref m_dwMemberCountLimit);
        // The lists are read without ref into the instances made in the constructor, in the same
        // order Marshal wrote them.
        stream.UnMarshal(m_oMembers);
        stream.UnMarshal(m_oMsgList);
        stream.UnMarshal(m_oConstructList);
        stream.UnMarshal(ref m_strAd);
        stream.UnMarshal(ref m_dwMinMemberLevel);
        stream.UnMarshal(ref m_eAccessType);
        return os;
    }
}

/// <summary>
/// Request naming which construction type to perform; the only field is the enum, defaulting to
/// ECCT_NORMAL.
/// </summary>
public class GuildConstructArg : CData
{
    public EGuildConstructType m_eType;

    public GuildConstructArg()
    {
        // A new or cleared request asks for ECCT_NORMAL unless the caller sets another type.
        m_eType = EGuildConstructType.ECCT_NORMAL;
    }

    public override void Clear()
    {
        m_eType = EGuildConstructType.ECCT_NORMAL;
    }

    public override CData CreateData()
    {
        return new GuildConstructArg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_eType);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_eType);
        return os;
    }
}
    
/// <summary>
/// Pairs a revive count with its Yuanbao cost; the layout is the ushort count followed by the uint
/// cost.
/// </summary>
public class GuildBossHeroReviveCfg : CData
{
    public ushort m_wReviveCount;
    public uint m_dwCostYuanbao;

    public GuildBossHeroReviveCfg()
    {
        m_wReviveCount = 0;
        m_dwCostYuanbao = 0;
    }

    public override void Clear()
    {
        m_wReviveCount = 0;
        m_dwCostYuanbao = 0;
    }

    public override CData CreateData()
    {
        return new GuildBossHeroReviveCfg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_wReviveCount);
        stream.Marshal(m_dwCostYuanbao);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_wReviveCount);
        stream.UnMarshal(ref m_dwCostYuanbao);
        return os;
    }
}

/// <summary>
/// Entry for one guild applier: account ID, name, level, icon, VIP level and fighting grade.
/// </summary>
public class GuildApplierData : CData
{
    public ulong m_qwAccountID;
    public string m_strAccountName;
    /// <summary>
    /// The level is a uint here, whereas GroupMemberDetail stores its level as a ushort, so the two
    /// records encode levels with different overloads.
    /// </summary>
    public uint m_dwLevel;
    public uint m_dwIconID;
    /// <summary>
    /// VIP level is held in a byte, so it can carry 0 through 255.
    /// </summary>
    public byte m_btVipLevel;
    public uint m_dwFightingGrade;

    public GuildApplierData()
    {
        m_qwAccountID = 0;
        m_strAccountName = string.Empty;
        m_dwLevel = 0;
        m_dwIconID = 0;
        m_btVipLevel = 0;
        m_dwFightingGrade = 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0;
        m_strAccountName = string.Empty;
        m_dwLevel = 0;
        m_dwIconID = 0;
        m_btVipLevel = 0;
        m_dwFightingGrade = 0;
    }

    public override CData CreateData()
    {
        return new GuildApplierData();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData res = CreateData();
        os.Marshal(this);
        os.UnMarshal(res);
        return res;
    }

    /// <summary>
    /// Layout order: account ID, name, level, icon, VIP level, fighting grade; UnMarshal below
    /// reads in exactly this order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_qwAccountID);
        stream.Marshal(m_strAccountName);
        stream.Marshal(m_dwLevel);
        stream.Marshal(m_dwIconID);
        stream.Marshal(m_btVipLevel);
        stream.Marshal(m_dwFightingGrade);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_qwAccountID);
        stream.UnMarshal(ref m_strAccountName);
        stream.UnMarshal(ref m_dwLevel);
        stream.UnMarshal(ref m_dwIconID);
        stream.UnMarshal(ref m_btVipLevel);
        stream.UnMarshal(ref m_dwFightingGrade);
        return os;
    }
}
