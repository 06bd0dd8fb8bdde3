/*
 * Defines message types that serialize themselves field by field into a COctetsStream: plain CData
 * payloads, and CProtocol messages that also carry a fixed protocol type number. Every class
 * follows one pattern. The constructor sets defaults and allocates nested objects, Clear resets
 * fields in place, and CreateData returns a fresh default instance. Clone copies by marshaling
 * this instance into a new stream and unmarshaling it into a CreateData instance. In each class,
 * Marshal and UnMarshal walk the same fields in the same order, and every C2G request answers
 * IsCanCache with true, while the one B2C notification passes its list to CCore in Process.
 */
using GameCore;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Holds a result code and a nested BattleDropInfo. The nested object is allocated once and reused
/// by Clear and UnMarshal, so neither of them replaces the reference.
/// </summary>
public class OpenStarBaoBoxRes : CData
{
    public ECliRetCode m_eResult; //请求结果

    public BattleDropInfo m_oBattleDropInfo; //掉落信息

    /// <summary>
    /// UnMarshal fills m_oBattleDropInfo in place, so it has to exist before any data is read;
    /// allocating it here guarantees that for every new or cloned instance.
    /// </summary>
    public OpenStarBaoBoxRes()
    {
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
        this.m_oBattleDropInfo = new BattleDropInfo();
    }
    /// <summary>
    /// Returns to the constructor's state but keeps the same BattleDropInfo instance, so code
    /// holding a reference to it sees it emptied rather than detached.
    /// </summary>
    public override void Clear()
    {
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
        this.m_oBattleDropInfo.Clear();
    }
    public override CData CreateData()
    {
        return new OpenStarBaoBoxRes();
    }
    /// <summary>
    /// Copies through the wire format: this instance is written to a new stream and read back into
    /// a fresh instance. The copy therefore holds exactly the fields Marshal writes, and its
    /// BattleDropInfo is the one its own constructor made, not this object's.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        // CreateData is an override, so the target has this object's runtime type and already has
        // the nested objects UnMarshal needs.
        CData cData = this.CreateData();
        // Writing must come first: the stream is empty until this call fills it with the bytes the
        // next line reads back.
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    /// <summary>
    /// Writes the result code, then the drop info. UnMarshal reads in that same order, and swapping
    /// either side would misread every field after it.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException for any other IOctetsStream implementation, so
        // callers must pass a COctetsStream.
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.Marshal(this.m_eResult);
        cOctetsStream.Marshal((CData)this.m_oBattleDropInfo);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(ref this.m_eResult);
        // Reads into the existing nested object; the CData cast picks the overload that handles a
        // nested object instead of a scalar.
        cOctetsStream.UnMarshal((CData)this.m_oBattleDropInfo);
        return os;
    }
}
/// <summary>
/// Holds an id, two amounts, a list of ItemChangeInfo and a price, all written in declaration
/// order.
/// </summary>
public class PackageConf : CData
{
    /// <summary>
    /// ushort, so ids range from 0 to 65535; the festival package request below uses the same width
    /// for its package id.
    /// </summary>
    public ushort m_wPackageID;

    /// <summary>
    /// Signed int, while m_dwYuanBao and m_dwPrice are uint. Marshal picks its overload from each
    /// field's static type, so a reader has to use exactly these types.
    /// </summary>
    public int m_nGold; 

    public uint m_dwYuanBao; 

    /// <summary>
    /// Clear empties this list instead of replacing it, and UnMarshal reads into it, so it must
    /// stay non-null.
    /// </summary>
    public List<ItemChangeInfo> m_oItems;
    public uint m_dwPrice;

    public PackageConf()
    {
        this.m_wPackageID = 0;
        this.m_nGold = 0;
        this.m_dwYuanBao = 0u;
        this.m_oItems = new List<ItemChangeInfo>();
        this.m_dwPrice = 0u;
    }
    public override void Clear()
    {
        this.m_wPackageID = 0;
        this.m_nGold = 0;
        this.m_dwYuanBao = 0u;
        this.m_oItems.Clear();
        this.m_dwPrice = 0u;
    }
    public override CData CreateData()
    {
        return new PackageConf();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    /// <summary>
    /// The order is id, gold, YuanBao, items, price. The list sits between fixed-width fields, so
    /// however many entries it holds decides where in the stream the price is found.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wPackageID);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_nGold);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_dwYuanBao);
        // Lists go through the concrete COctetsStream overload, while the scalar fields around it
        // use the interface overloads.
        cOctetsStream.Marshal(this.m_oItems);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_dwPrice);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wPackageID);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_nGold);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_dwYuanBao);
        // Fills the list the constructor allocated.
        cOctetsStream.UnMarshal(this.m_oItems);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_dwPrice);
        return os;
    }
}
/// <summary>
/// Carries one ulong send time. Measured in milliseconds, a ulong holds about 584 million years of
/// range, so the value cannot overflow in practice.
/// </summary>
public class PingArg : CData
{
    public ulong m_qwSendTimeMS; //发送时间

    public PingArg()
    {
        this.m_qwSendTimeMS = 0uL;
    }
    public override void Clear()
    {
        this.m_qwSendTimeMS = 0uL;
    }
    public override CData CreateData()
    {
        return new PingArg();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    /// <summary>
    /// Writes only the send time, and UnMarshal reads back only that value, so the encoded message
    /// holds just this single field.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_qwSendTimeMS);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_qwSendTimeMS);
        return os;
    }
}
/// <summary>
/// Has no fields: Marshal and UnMarshal move no data, and Clone returns a fresh empty instance. The
/// class still counts as its own CData type.
/// </summary>
public class PingRes : CData
{

    public PingRes()
    {
    }
    public override void Clear()
    {
    }
    public override CData CreateData()
    {
        return new PingRes();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast still runs, so passing a stream that is not a COctetsStream throws even though
        // nothing is written.
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
}
/// <summary>
/// Bundles twelve scalar fields, a nested TiLi and a SortedDictionary into one payload that travels
/// as a single unit.
/// </summary>
public class PlayerBasicInfo : CData
{
    public uint m_dwVipExp; 
    /// <summary>
    /// Nested CData created once in the constructor; Clear and UnMarshal work on this same
    /// instance.
    /// </summary>
    public TiLi m_oTiLi; 

    /// <summary>
    /// ushort, range 0 to 65535, like m_wBuySkillPointTimes, m_wTodayBuyTiLiCount and m_wSignCount.
    /// </summary>
    public ushort m_wSkillPoint; 

    public ushort m_wBuySkillPointTimes;  

    public uint m_dwAddSkillPointTime;

    public ushort m_wTodayBuyTiLiCount; 

    /// <summary>
    /// This field and m_dwLastRealDayPassTime are both uint and are marshaled one after the other,
    /// so swapping them on one side would go unnoticed, with no type mismatch to expose it.
    /// </summary>
    public uint m_dwLastDayPassTime; 

    public uint m_dwLastRealDayPassTime;

    public ushort m_wSignCount; 
    /// <summary>
    /// A byte, not a bool, so it can hold 0 to 255; the constructor and Clear set it to 0.
    /// </summary>
    public byte m_btSignToday;

    /// <summary>
    /// byte, range 0 to 255.
    /// </summary>
    public byte m_btSendMailToMemberCount;  

    /// <summary>
    /// This field and m_dwAddYuanBaoForWarning are adjacent uints on the wire, so the same order
    /// caution applies to them.
    /// </summary>
    public uint m_dwAddGoldForWarning; 

    public uint m_dwAddYuanBaoForWarning; 

    /// <summary>
    /// A SortedDictionary enumerates in ascending key order, so keys inserted as 30 and then 10 are
    /// visited as 10, then 30.
    /// </summary>
    public SortedDictionary<uint, uint> m_oAddItemForWarning; 
    /// <summary>
    /// Allocates m_oTiLi and the dictionary so that Clear and UnMarshal have instances to work on.
    /// </summary>
    public PlayerBasicInfo()
    {
        this.m_dwVipExp = 0u;
        this.m_oTiLi = new TiLi();
        this.m_wSkillPoint = 0;
        this.m_wBuySkillPointTimes = 0;
        this.m_dwAddSkillPointTime = 0u;
        this.m_wTodayBuyTiLiCount = 0;
        this.m_dwLastDayPassTime = 0u;
        this.m_dwLastRealDayPassTime = 0u;
        this.m_wSignCount = 0;
        this.m_btSignToday = 0;
        this.m_btSendMailToMemberCount = 0;
        this.m_dwAddGoldForWarning = 0u;
        this.m_dwAddYuanBaoForWarning = 0u;
        this.m_oAddItemForWarning = new SortedDictionary<uint, uint>();
    }
    /// <summary>
    /// Matches the constructor, except that TiLi and the dictionary are emptied in place instead of
    /// being reallocated.
    /// </summary>
    public override void Clear()
    {
        this.m_dwVipExp = 0u;
        this.m_oTiLi.Clear();
        this.m_wSkillPoint = 0;
        this.m_wBuySkillPointTimes = 0;
        this.m_dwAddSkillPointTime = 0u;
        this.m_wTodayBuyTiLiCount = 0;
        this.m_dwLastDayPassTime = 0u;
        this.m_dwLastRealDayPassTime = 0u;
        this.m_wSignCount = 0;
        this.m_btSignToday = 0;
        this.m_btSendMailToMemberCount = 0;
        this.m_dwAddGoldForWarning = 0u;
        this.m_dwAddYuanBaoForWarning = 0u;
        this.m_oAddItemForWarning.Clear();
    }
    public override CData CreateData()
    {
        return new PlayerBasicInfo();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    /// <summary>
    /// Writes in declaration order, with TiLi second and the dictionary last. UnMarshal must follow
    /// exactly the same sequence.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_dwVipExp);
        // The CData cast selects the overload that marshals a nested object.
        cOctetsStream.Marshal((CData)this.m_oTiLi);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wSkillPoint);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wBuySkillPointTimes);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_dwAddSkillPointTime);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wTodayBuyTiLiCount);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_dwLastDayPassTime);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_dwLastRealDayPassTime);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wSignCount);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_btSignToday);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_btSendMailToMemberCount);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_dwAddGoldForWarning);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_dwAddYuanBaoForWarning);
        // The dictionary comes after every fixed-width field, so it is also the last thing
        // UnMarshal reads.
        cOctetsStream.Marshal(this.m_oAddItemForWarning);
        return os;
    }
    /// <summary>
    /// Reads the same fields in the same order as Marshal, overwriting each scalar through ref.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_dwVipExp);
        // Fills the existing TiLi, which has to be allocated already.
        cOctetsStream.UnMarshal((CData)this.m_oTiLi);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wSkillPoint);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wBuySkillPointTimes);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_dwAddSkillPointTime);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wTodayBuyTiLiCount);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_dwLastDayPassTime);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_dwLastRealDayPassTime);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wSignCount);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_btSignToday);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_btSendMailToMemberCount);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_dwAddGoldForWarning);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_dwAddYuanBaoForWarning);
        // Reads into the dictionary the constructor created.
        cOctetsStream.UnMarshal(this.m_oAddItemForWarning);
        return os;
    }
}
/// <summary>
/// Carries a list of AccountBriefInfo under protocol type 398. Unlike the other message classes in
/// this file, it overrides Process to deliver its data.
/// </summary>
public class PtcB2CNtf_GetAllAccountBriefInfo : CProtocol
{
    /// <summary>
    /// Must equal the value passed to base in the constructor; here both are 398.
    /// </summary>
    public const uint PROTOCOL_TYPE = 398u;

    public List<AccountBriefInfo> m_oVecAccountBriefInfo; 
    public PtcB2CNtf_GetAllAccountBriefInfo()
      : base(398u)
    {
        // The list is created once here; Clear empties it and UnMarshal fills it, but neither
        // replaces it.
        this.m_oVecAccountBriefInfo = new List<AccountBriefInfo>();
    }
    public override void Clear()
    {
        this.m_oVecAccountBriefInfo.Clear();
    }
    public override CData CreateData()
    {
        return new PtcB2CNtf_GetAllAccountBriefInfo();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        // The list is the whole payload, so an empty list still produces a valid message.
        cOctetsStream.Marshal(this.m_oVecAccountBriefInfo);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        // Fills the existing list that Process later passes on.
        cOctetsStream.UnMarshal(this.m_oVecAccountBriefInfo);
        return os;
    }
    /// <summary>
    /// Casts the callback to CCore, so a callback of any other type throws InvalidCastException.
    /// The handler gets this object's own list reference, not a copy, so a later Clear or UnMarshal
    /// on this message changes what the handler holds.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        ((CCore)pNetworkCallBack).OnReplyAccountBriefInfoList(this.m_oVecAccountBriefInfo);
    }
}
/// <summary>
/// Carries one ulong start value under protocol type 713, which is repeated in the constant and the
/// base call.
/// </summary>
public class PtcC2GAck_SpeedHackDetector : CProtocol
{
    public const uint PROTOCOL_TYPE = 713u;
    public ulong m_qwStart;
    public PtcC2GAck_SpeedHackDetector() : base(713u)
    {
        this.m_qwStart = 0uL;
    }
    public override void Clear()
    {
        this.m_qwStart = 0uL;
    }
    /// <summary>
    /// Returns true with no condition. Every C2G class in this file does the same, while the B2C
    /// notification and the plain CData types here do not override it.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GAck_SpeedHackDetector();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    /// <summary>
    /// Writes only m_qwStart; UnMarshal reads back that one field.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_qwStart);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_qwStart);
        return os;
    }
}
/// <summary>
/// Carries one uint seconds value under protocol type 703.
/// </summary>
public class PtcC2GNtf_UpdateOnlineRewardsTime : CProtocol
{
    public const uint PROTOCOL_TYPE = 703u;

    /// <summary>
    /// uint seconds reach 4294967295, about 136 years, so the count cannot overflow in practice.
    /// </summary>
    public uint m_dwSeconds; 
    public PtcC2GNtf_UpdateOnlineRewardsTime()
      : base(703u)
    {
        this.m_dwSeconds = 0u;
    }
    public override void Clear()
    {
        this.m_dwSeconds = 0u;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GNtf_UpdateOnlineRewardsTime();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_dwSeconds);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_dwSeconds);
        return os;
    }
}
/// <summary>
/// Carries one ushort day under protocol type 788.
/// </summary>
public class PtcC2GReq_ActivityPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 788u;
    /// <summary>
    /// ushort, range 0 to 65535; 0 is the default set by the constructor and Clear.
    /// </summary>
    public ushort m_wDay;
    public PtcC2GReq_ActivityPackage()
        : base(788u)
    {
        this.m_wDay = 0;
    }
    public override void Clear()
    {
        this.m_wDay = 0;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_ActivityPackage();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wDay);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wDay);
        return os;
    }
}
/// <summary>
/// Carries a day and a charge flag under protocol type 454.
/// </summary>
public class PtcC2GReq_ActivityReceive : CProtocol
{
    public const uint PROTOCOL_TYPE = 454u;

    //领取的第几天,1开始
    public ushort m_wDay;

    //是否支付领取
    public bool m_bIsCharge;

    /// <summary>
    /// Both fields reset to 0 and false; the field comment says days start at 1, so 0 falls outside
    /// the valid range and means no day was chosen.
    /// </summary>
    public PtcC2GReq_ActivityReceive()
        : base(454u)
    {
        this.m_wDay = 0;
        this.m_bIsCharge = false;
    }
    public override void Clear()
    {
        this.m_wDay = 0;
        this.m_bIsCharge = false;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_ActivityReceive();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    /// <summary>
    /// Writes the day first and the bool second; UnMarshal reads them in that same order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wDay);
        ((IOctetsStream)cOctetsStream).Marshal(this.m_bIsCharge);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wDay);
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_bIsCharge);
        return os;
    }
}
/// <summary>
/// Has no payload, so the protocol type 463 alone identifies the request on the wire.
/// </summary>
public class PtcC2GReq_BuyExpMedicine : CProtocol
{
    public const uint PROTOCOL_TYPE = 463u;
    public PtcC2GReq_BuyExpMedicine()
        : base(463u)
    {

    }
    public override void Clear()
    {

    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_BuyExpMedicine();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
}
/// <summary>
/// Carries one uint item id under protocol type 671.
/// </summary>
public class PtcC2GReq_BuyFestivalItem : CProtocol
{
    public const uint PROTOCOL_TYPE = 671u;

    //优惠商品ID
    public uint m_dwItemID;
    public PtcC2GReq_BuyFestivalItem()
        : base(671u)
    {
        this.m_dwItemID = 0u;
    }
    public override void Clear()
    {
        this.m_dwItemID = 0u;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_BuyFestivalItem();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_dwItemID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_dwItemID);
        return os;
    }
}
/// <summary>
/// Carries one ushort package id under protocol type 733; its width matches
/// PackageConf.m_wPackageID.
/// </summary>
public class PtcC2GReq_BuyFestivalPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 733u;

    //优惠礼包ID
    public ushort m_wPackageID;
    public PtcC2GReq_BuyFestivalPackage()
        : base(733u)
    {
        this.m_wPackageID = 0;
    }
    public override void Clear()
    {
        this.m_wPackageID = 0;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_BuyFestivalPackage();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wPackageID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wPackageID);
        return os;
    }
}
/// <summary>
/// Has no payload; only protocol type 560 tells it apart.
/// </summary>
public class PtcC2GReq_BuyFund : CProtocol
{
    public const uint PROTOCOL_TYPE = 560u;
    public PtcC2GReq_BuyFund()
        : base(560u)
    {

    }
    public override void Clear()
    {

    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_BuyFund();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
}
/// <summary>
/// Carries one ushort day under protocol type 456. The field comment makes it 1-based, so the first
/// day is sent as 1.
/// </summary>
public class PtcC2GReq_BuyPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 456u;

    //第几天礼包,1开始
    public ushort m_wDay;
    public PtcC2GReq_BuyPackage()
        : base(456u)
    {
        this.m_wDay = 0;
    }
    public override void Clear()
    {
        this.m_wDay = 0;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_BuyPackage();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wDay);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wDay);
        return os;
    }
}
/// <summary>
/// Carries one ushort VIP level under protocol type 534.
/// </summary>
public class PtcC2GReq_BuyVipPackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 534u;

    public ushort m_wVipLevel;
    public PtcC2GReq_BuyVipPackage()
        : base(534u)
    {
        this.m_wVipLevel = 0;
    }
    public override void Clear()
    {
        this.m_wVipLevel = 0;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_BuyVipPackage();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wVipLevel);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wVipLevel);
        return os;
    }
}
/// <summary>
/// Has no payload; only protocol type 434 identifies it.
/// </summary>
public class PtcC2GReq_ChargeReward : CProtocol
{
    public const uint PROTOCOL_TYPE = 434u;
    public PtcC2GReq_ChargeReward()
        : base(434u)
    {
    }
    public override void Clear()
    {
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_ChargeReward();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
}
/// <summary>
/// Carries one ushort day under protocol type 494.
/// </summary>
public class PtcC2GReq_DayReceive : CProtocol
{
    public const uint PROTOCOL_TYPE = 494u;

    public ushort m_wDay;
    public PtcC2GReq_DayReceive()
        : base(494u)
    {
        this.m_wDay = 0;
    }
    public override void Clear()
    {
        this.m_wDay = 0;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_DayReceive();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wDay);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wDay);
        return os;
    }
}
/// <summary>
/// Has the same shape as the festival item request, one uint item id, but uses type 673 instead of
/// 671; only the type number separates the two on the wire.
/// </summary>
public class PtcC2GReq_FestivalExchange : CProtocol
{
    public const uint PROTOCOL_TYPE = 673u;

    //优惠商品ID
    public uint m_dwItemID;
    public PtcC2GReq_FestivalExchange()
        : base(673u)
    {
        this.m_dwItemID = 0u;
    }
    public override void Clear()
    {
        this.m_dwItemID = 0u;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_FestivalExchange();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_dwItemID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_dwItemID);
        return os;
    }
}
/// <summary>
/// Carries one ushort level under protocol type 562.
/// </summary>
public class PtcC2GReq_GetFundPrize : CProtocol
{
    public const uint PROTOCOL_TYPE = 562u;
    public ushort m_wLevel;
    public PtcC2GReq_GetFundPrize()
        : base(562u)
    {
        this.m_wLevel = 0;
    }
    public override void Clear()
    {
        this.m_wLevel = 0;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_GetFundPrize();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).Marshal(this.m_wLevel);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        ((IOctetsStream)cOctetsStream).UnMarshal(ref this.m_wLevel);
        return os;
    }
}
/// <summary>
/// Has no payload; only protocol type 785 identifies it.
/// </summary>
public class PtcC2GReq_Give7DayHongBao : CProtocol
{
    public const uint PROTOCOL_TYPE = 785u;
    public PtcC2GReq_Give7DayHongBao()
        : base(785u)
    {

    }
    public override void Clear()
    {

    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_Give7DayHongBao();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
}
/// <summary>
/// Has no payload; only protocol type 536 identifies it, and Marshal and UnMarshal move no data.
/// </summary>
public class PtcC2GReq_GiveChargePackage : CProtocol
{
    public const uint PROTOCOL_TYPE = 536u;
    public PtcC2GReq_GiveChargePackage()
        : base(536u)
    {
        
    }
    public override void Clear()
    {
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcC2GReq_GiveChargePackage();
    }
    public override CData Clone()
    {
        COctetsStream coctetsStream = new COctetsStream();
        CData cData = this.CreateData();
        coctetsStream.Marshal((CData)this);
        coctetsStream.UnMarshal(cData);
        return cData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        return os;
    }
}
