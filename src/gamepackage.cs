/*
 * Defines paired request (Arg) and reply (Res) message types that each derive from CData and turn
 * themselves into and back from a COctetsStream. Every type follows one pattern. The constructor
 * sets defaults and Clear restores those same defaults. CreateData returns a new empty instance of
 * the same type, and Clone copies by writing this object to a fresh stream and reading it into
 * that new instance. Marshal and UnMarshal visit the fields in one fixed order, so the order in
 * Marshal is the wire layout and UnMarshal must match it exactly.
 */
using System.Collections.Generic;    // C# 中使哟哦那个泛型类，必须添加该 using
using OBBENOR;

/// <summary>
/// Reply whose only serialized field is a list of CollectionInfo, so its wire form is that list
/// alone.
/// </summary>
public class GetCollectionListRes : CData
{
    /// <summary>
    /// Created once in the constructor and never reassigned in this class; Clear and UnMarshal both
    /// work on this same list object, so it has to stay non-null.
    /// </summary>
    public List<CollectionInfo> m_oCollectionList;

    //! 客户端构造函数
    public GetCollectionListRes() { m_oCollectionList = new System.Collections.Generic.List<CollectionInfo>(); }

    /// <summary>
    /// Empties the list in place instead of replacing it, so any code holding a reference to
    /// m_oCollectionList sees the cleared contents.
    /// </summary>
    public override void Clear()
    {
        m_oCollectionList.Clear();
    }

    /// <summary>
    /// Returns the concrete type, so Clone gets a blank object of this exact class to read into,
    /// not a bare CData.
    /// </summary>
    public override CData CreateData()
    {
        return new GetCollectionListRes();
    }

    /// <summary>
    /// Copies by round trip: Marshal writes this object into a new COctetsStream, then UnMarshal
    /// reads it back into the blank object from CreateData. The copy holds only what Marshal
    /// writes, and its list is the new List made by the copy's constructor, not this object's list.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }

    /// <summary>
    /// The cast requires a COctetsStream; any other IOctetsStream implementation raises
    /// InvalidCastException here. The same stream is returned so calls can be chained.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)(os);
        
        // The list is handed to the stream as a whole, so its count and elements are written in
        // one call.
        os1.Marshal(m_oCollectionList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)(os);
        
        // Passed without ref because the existing list object is filled rather than replaced,
        // which is why the constructor has to create it first.
        os1.UnMarshal(m_oCollectionList);

        return os;
    }
}

/// <summary>
/// Request with no fields: Marshal writes nothing and UnMarshal consumes nothing from the stream.
/// </summary>
public class GetDefendKaiFengFinalRewardArg : CData 
{
    
    public GetDefendKaiFengFinalRewardArg()
    {
    }
    
    public override void Clear()
    {
    }
    
    public override CData CreateData()
    {
        
        return new GetDefendKaiFengFinalRewardArg();
    }
    
    /// <summary>
    /// With nothing written, the round trip just yields a fresh instance from CreateData.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast stays even though nothing is written, so a stream that is not a COctetsStream
        // still fails here with InvalidCastException.
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Nothing is read, so the stream is left exactly as the caller passed it.
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
}

/// <summary>
/// Reply whose only field is a result code.
/// </summary>
public class GetDefendKaiFengFinalRewardRes : CData 
{
    /// <summary>
    /// Set to ECRC_SUCCESS by both the constructor and Clear, so an instance not yet filled from a
    /// stream reads as success.
    /// </summary>
    public ECliRetCode m_eResult;
    
    public GetDefendKaiFengFinalRewardRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    
    public override CData CreateData()
    {
        
        return new GetDefendKaiFengFinalRewardRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // The result code is the single value on the wire for this type; UnMarshal reads it back
        // into the same field.
        os1.Marshal(m_eResult);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // By ref because the enum is a value type: the stream has to write into the field itself,
        // not into a copy.
        os1.UnMarshal(ref m_eResult);
        return os;
    }
}

/// <summary>
/// Field-less request; its stream form is empty and Clone amounts to a new instance.
/// </summary>
public class GetDefendKaiFengInfoArg : CData 
{
    
    public GetDefendKaiFengInfoArg()
    {
    }
    
    public override void Clear()
    {
    }
    
    public override CData CreateData()
    {
        
        return new GetDefendKaiFengInfoArg();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    /// <summary>
    /// Only the cast happens here; no bytes are written.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
}

/// <summary>
/// Reply with nine scalar fields, written and read in declaration order: a uint, four bools, a
/// uint, a byte and two uints.
/// </summary>
public class GetDefendKaiFengInfoRes : CData 
{
    public uint m_dwTotalEnemyHead;
    public bool m_bCanGetSpecialReward;
    public bool m_bGotNormalReward;
    public bool m_bGotSpecialReward;
    public bool m_bGotFinalReward;
    public uint m_dwBossID;
    /// <summary>
    /// A byte, so only values 0 to 255 fit; starts at 0.
    /// </summary>
    public byte m_btWeekDay;
    public uint m_dwGuildContribution;
    public uint m_dwGuildExp;
    
    /// <summary>
    /// The constructor and Clear set the same zero and false values; a field added to one has to be
    /// added to the other as well, or a cleared instance will differ from a new one.
    /// </summary>
    public GetDefendKaiFengInfoRes()
    {
        m_dwTotalEnemyHead = 0;
        m_bCanGetSpecialReward = false;
        m_bGotNormalReward = false;
        m_bGotSpecialReward = false;
        m_bGotFinalReward = false;
        m_dwBossID = 0;
        m_btWeekDay = 0;
        m_dwGuildContribution = 0;
        m_dwGuildExp = 0;
    }
    
    public override void Clear()
    {
        m_dwTotalEnemyHead = 0;
        m_bCanGetSpecialReward = false;
        m_bGotNormalReward = false;
        m_bGotSpecialReward = false;
        m_bGotFinalReward = false;
        m_dwBossID = 0;
        m_btWeekDay = 0;
        m_dwGuildContribution = 0;
        m_dwGuildExp = 0;
    }
    
    public override CData CreateData()
    {
        
        return new GetDefendKaiFengInfoRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // This order is the wire layout and must match UnMarshal step for step; for example,
        // swapping m_dwBossID and m_btWeekDay here alone would make the reader take the byte plus
        // following data as a uint and shift every later field.
        os1.Marshal(m_dwTotalEnemyHead);
        os1.Marshal(m_bCanGetSpecialReward);
        os1.Marshal(m_bGotNormalReward);
        os1.Marshal(m_bGotSpecialReward);
        os1.Marshal(m_bGotFinalReward);
        os1.Marshal(m_dwBossID);
        os1.Marshal(m_btWeekDay);
        os1.Marshal(m_dwGuildContribution);
        os1.Marshal(m_dwGuildExp);
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // Each value is read by ref straight into its field, in the same order Marshal wrote them.
        os1.UnMarshal(ref m_dwTotalEnemyHead);
        os1.UnMarshal(ref m_bCanGetSpecialReward);
        os1.UnMarshal(ref m_bGotNormalReward);
        os1.UnMarshal(ref m_bGotSpecialReward);
        os1.UnMarshal(ref m_bGotFinalReward);
        os1.UnMarshal(ref m_dwBossID);
        os1.UnMarshal(ref m_btWeekDay);
        os1.UnMarshal(ref m_dwGuildContribution);
        os1.UnMarshal(ref m_dwGuildExp);
        
        return os;
    }
}

/// <summary>
/// Another request with no fields; both Marshal and UnMarshal leave the stream untouched.
/// </summary>
public class GetDefendKaiFengSpecialRewardArg : CData 
{
    
    public GetDefendKaiFengSpecialRewardArg()
    {
    }
    
    public override void Clear()
    {
    }
    
    public override CData CreateData()
    {
        
        return new GetDefendKaiFengSpecialRewardArg();
    }
    
    /// <summary>
    /// Round trip through an empty stream, giving a blank GetDefendKaiFengSpecialRewardArg.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
}

/// <summary>
/// Same shape as the other result-only reply: one ECliRetCode, success by default.
/// </summary>
public class GetDefendKaiFengSpecialRewardRes : CData 
{
    public ECliRetCode m_eResult;
    
    public GetDefendKaiFengSpecialRewardRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    
    public override void Clear()
    {
        // Resets to the constructor's default, so reusing this object after Clear starts from
        // success.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }
    
    public override CData CreateData()
    {
        
        return new GetDefendKaiFengSpecialRewardRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // Writes the one result value; nothing else belongs to this message's layout.
        os1.Marshal(m_eResult);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // Read by ref into the field, mirroring the single write in Marshal.
        os1.UnMarshal(ref m_eResult);
        return os;
    }
}

/// <summary>
/// Request carrying one 64-bit group ID.
/// </summary>
public class GetGroupInfoArg : CData 
{
    /// <summary>
    /// Zero after construction or Clear; the class itself does not reject 0, so any meaning of zero
    /// is left to whoever reads the message.
    /// </summary>
    public ulong m_qwGroupID;
    
    public GetGroupInfoArg()
    {
        m_qwGroupID = 0;
    }
    
    public override void Clear()
    {
        m_qwGroupID = 0;
    }
    
    public override CData CreateData()
    {
        
        return new GetGroupInfoArg();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // The ID is the only value written, so the stream form is that one ulong.
        os1.Marshal(m_qwGroupID);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // By ref so the value lands in the field rather than a copy.
        os1.UnMarshal(ref m_qwGroupID);
        return os;
    }
}

/// <summary>
/// Reply with a result code, a creation time, a leader ID and a member list, serialized in that
/// order.
/// </summary>
public class GetGroupInfoRes : CData 
{
    public ECliRetCode m_eResult;
    public uint m_dwCreateTime;
    public ulong m_qwLeaderID;
    /// <summary>
    /// Created in the constructor and cleared in place, like the other list fields, so UnMarshal
    /// can fill it without ref.
    /// </summary>
    public List<GroupMemberDetail> m_oMemberList;
    
    public GetGroupInfoRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwCreateTime = 0;
        m_qwLeaderID = 0;
        m_oMemberList = new List<GroupMemberDetail>();
    }
    
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwCreateTime = 0;
        m_qwLeaderID = 0;
        // Clears the list rather than replacing it, keeping the object that UnMarshal later fills.
        m_oMemberList.Clear();
    }
    
    public override CData CreateData()
    {
        
        return new GetGroupInfoRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // Result first, then the two scalars, then the list; UnMarshal reads them in the same
        // sequence.
        os1.Marshal(m_eResult);
        os1.Marshal(m_dwCreateTime);
        os1.Marshal(m_qwLeaderID);
        os1.Marshal(m_oMemberList);
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.UnMarshal(ref m_eResult);
        os1.UnMarshal(ref m_dwCreateTime);
        os1.UnMarshal(ref m_qwLeaderID);
        // No ref here, unlike the three fields before it: the list object is filled in place.
        os1.UnMarshal(m_oMemberList);
        
        return os;
    }
}

/// <summary>
/// Request with no fields; it marshals to nothing.
/// </summary>
public class GetGroupListArg : CData 
{
    
    public GetGroupListArg()
    {
    }
    
    public override void Clear()
    {
    }
    
    public override CData CreateData()
    {
        
        return new GetGroupListArg();
    }
    
    /// <summary>
    /// Clone of a field-less message is just a new GetGroupListArg.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
}

/// <summary>
/// Reply whose only serialized field is a list of GroupBriefInfo, with no result code in front of
/// it.
/// </summary>
public class GetGroupListRes : CData 
{
    public List<GroupBriefInfo> m_oGroupList;
    
    public GetGroupListRes()
    {
        m_oGroupList = new List<GroupBriefInfo>();
    }
    
    public override void Clear()
    {
        // In-place clear, so the list instance created by the constructor is the one reused.
        m_oGroupList.Clear();
    }
    
    public override CData CreateData()
    {
        
        return new GetGroupListRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // The list is the whole wire form of this reply.
        os1.Marshal(m_oGroupList);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // Fills the constructor-made list; the field has to be non-null for this to work.
        os1.UnMarshal(m_oGroupList);
        return os;
    }
}

/// <summary>
/// Field-less request; Marshal and UnMarshal only perform the stream cast.
/// </summary>
public class GetGuildApplierListArg : CData 
{
    
    public GetGuildApplierListArg()
    {
    }
    
    public override void Clear()
    {
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildApplierListArg();
    }
    
    /// <summary>
    /// Round trip over an empty stream, yielding a blank instance.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
}

/// <summary>
/// Reply with a result code followed by a list of GuildApplierData.
/// </summary>
public class GetGuildApplierListRes : CData 
{
    public ECliRetCode m_eResult;
    public List<GuildApplierData> m_oList;
    
    public GetGuildApplierListRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oList = new List<GuildApplierData>();
    }
    
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Resets the result to success and empties the list without replacing it.
        m_oList.Clear();
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildApplierListRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.Marshal(m_eResult);
        // The code goes before the list, and UnMarshal reads it first as well.
        os1.Marshal(m_oList);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.UnMarshal(ref m_eResult);
        // The list is filled in place; only the enum before it needs ref.
        os1.UnMarshal(m_oList);
        return os;
    }
}

/// <summary>
/// Request with no fields, so its stream form is empty.
/// </summary>
public class GetGuildConstructDataArg : CData 
{
    
    public GetGuildConstructDataArg()
    {
    }
    
    public override void Clear()
    {
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildConstructDataArg();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
}

/// <summary>
/// Reply with a result code and one nested GuildConstructClientData object.
/// </summary>
public class GetGuildConstructDataRes : CData 
{
    public ECliRetCode m_eResult;
    /// <summary>
    /// Nested object created once; Clear delegates to its own Clear and UnMarshal fills it in
    /// place, so this field has to stay non-null.
    /// </summary>
    public GuildConstructClientData m_oData;
    
    public GetGuildConstructDataRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oData = new GuildConstructClientData();
    }
    
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Delegates the reset to the nested object instead of building a new one, so references to
        // m_oData stay valid.
        m_oData.Clear();
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildConstructDataRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.Marshal(m_eResult);
        // The nested object is written after the result code as a single unit.
        os1.Marshal(m_oData);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.UnMarshal(ref m_eResult);
        // Read into the existing object without ref, mirroring how the lists are handled.
        os1.UnMarshal(m_oData);
        return os;
    }
}

/// <summary>
/// Request carrying one name string.
/// </summary>
public class GetGuildForApplyDataByNameArg : CData 
{
    public string m_strName;
    
    public GetGuildForApplyDataByNameArg()
    {
        // Starts as string.Empty instead of null, so a new or cleared request hands a non-null
        // string to Marshal.
        m_strName = string.Empty;
    }
    
    public override void Clear()
    {
        m_strName = string.Empty;
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildForApplyDataByNameArg();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // The name is the only value written for this request.
        os1.Marshal(m_strName);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // By ref because the stream assigns a new string to the field; a string cannot be filled
        // in place the way the lists are.
        os1.UnMarshal(ref m_strName);
        return os;
    }
}

/// <summary>
/// Reply with a result code and one nested GuildForApplyData.
/// </summary>
public class GetGuildForApplyDataByNameRes : CData 
{
    public ECliRetCode m_eResult;
    public GuildForApplyData m_oData;
    
    public GetGuildForApplyDataByNameRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oData = new GuildForApplyData();
    }
    
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Clears the nested object in place so the instance made by the constructor is kept.
        m_oData.Clear();
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildForApplyDataByNameRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.Marshal(m_eResult);
        // Result code, then the nested data; UnMarshal reads them in that order.
        os1.Marshal(m_oData);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.UnMarshal(ref m_eResult);
        // The nested object is filled in place, so it must already exist.
        os1.UnMarshal(m_oData);
        return os;
    }
}

/// <summary>
/// Request with no fields; only the cast runs in Marshal and UnMarshal.
/// </summary>
public class GetGuildListForApplyArg : CData 
{
    
    public GetGuildListForApplyArg()
    {
    }
    
    public override void Clear()
    {
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildListForApplyArg();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
}

/// <summary>
/// Reply with a result code and two lists: GuildForApplyData entries and plain ulong IDs.
/// </summary>
public class GetGuildListForApplyRes : CData 
{
    public ECliRetCode m_eResult;
    public List<GuildForApplyData> m_oGuilds;
    /// <summary>
    /// Holds bare ulong values, unlike the other lists in this file, which hold structured types;
    /// created in the constructor and reused by Clear.
    /// </summary>
    public List<ulong> m_oAppliedGuildID;
    
    public GetGuildListForApplyRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oGuilds = new List<GuildForApplyData>();
        m_oAppliedGuildID = new List<ulong>();
    }
    
    /// <summary>
    /// Both lists are emptied in place and the result returns to success.
    /// </summary>
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oGuilds.Clear();
        m_oAppliedGuildID.Clear();
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildListForApplyRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // Order is result code, then m_oGuilds, then m_oAppliedGuildID; swapping the two lists on
        // one side only would make the reader parse ulongs as GuildForApplyData entries and the
        // reverse.
        os1.Marshal(m_eResult);
        os1.Marshal(m_oGuilds);
        os1.Marshal(m_oAppliedGuildID);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.UnMarshal(ref m_eResult);
        // Both lists are filled without ref, in the order they were written.
        os1.UnMarshal(m_oGuilds);
        os1.UnMarshal(m_oAppliedGuildID);
        return os;
    }
}

/// <summary>
/// Field-less request; its stream form is empty.
/// </summary>
public class GetGuildMsgListArg : CData 
{
    
    public GetGuildMsgListArg()
    {
    }
    
    public override void Clear()
    {
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildMsgListArg();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
}

/// <summary>
/// Reply with a result code followed by a list of GuildMsg.
/// </summary>
public class GetGuildMsgListRes : CData 
{
    public ECliRetCode m_eResult;
    public List<GuildMsg> m_oMsgList;
    
    public GetGuildMsgListRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oMsgList = new List<GuildMsg>();
    }
    
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Empties the message list in place, keeping the object UnMarshal fills.
        m_oMsgList.Clear();
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildMsgListRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.Marshal(m_eResult);
        // The result code is written first, then the list.
        os1.Marshal(m_oMsgList);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.UnMarshal(ref m_eResult);
        // Fills the existing list; only the enum is read by ref.
        os1.UnMarshal(m_oMsgList);
        return os;
    }
}

/// <summary>
/// Request carrying one 64-bit account ID.
/// </summary>
public class GetGuildOfAccountArg : CData 
{
    public ulong m_qwAccountID;
    
    public GetGuildOfAccountArg()
    {
        m_qwAccountID = 0;
    }
    
    public override void Clear()
    {
        // Back to zero, matching the constructor.
        m_qwAccountID = 0;
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildOfAccountArg();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // The account ID is the only value on the wire.
        os1.Marshal(m_qwAccountID);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.UnMarshal(ref m_qwAccountID);
        return os;
    }
}

/// <summary>
/// Reply with a guild ID and a name, with no result code in front.
/// </summary>
public class GetGuildOfAccountRes : CData 
{
    public ulong m_qwGuildID;
    public string m_strGuildName;
    
    public GetGuildOfAccountRes()
    {
        m_qwGuildID = 0;
        // Empty string rather than null, the same as in Clear.
        m_strGuildName = string.Empty;
    }
    
    public override void Clear()
    {
        m_qwGuildID = 0;
        m_strGuildName = string.Empty;
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildOfAccountRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // ID before name; UnMarshal keeps the same order.
        os1.Marshal(m_qwGuildID);
        os1.Marshal(m_strGuildName);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.UnMarshal(ref m_qwGuildID);
        // The string is read by ref because the stream assigns a new string to the field.
        os1.UnMarshal(ref m_strGuildName);
        return os;
    }
}

/// <summary>
/// Request carrying one 64-bit guild ID.
/// </summary>
public class GetGuildRankFullDataArg : CData 
{
    public ulong m_qwGuildID;
    
    public GetGuildRankFullDataArg()
    {
        m_qwGuildID = 0;
    }
    
    public override void Clear()
    {
        m_qwGuildID = 0;
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildRankFullDataArg();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        // The guild ID is the whole stream form of this request.
        os1.Marshal(m_qwGuildID);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.UnMarshal(ref m_qwGuildID);
        return os;
    }
}

/// <summary>
/// Reply with a result code and one nested GuildRankFullData object.
/// </summary>
public class GetGuildRankFullDataRes : CData 
{
    public ECliRetCode m_eResult;
    public GuildRankFullData m_oData;
    
    public GetGuildRankFullDataRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oData = new GuildRankFullData();
    }
    
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Resets the nested object in place instead of replacing it.
        m_oData.Clear();
    }
    
    public override CData CreateData()
    {
        
        return new GetGuildRankFullDataRes();
    }
    
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.Marshal(m_eResult);
        // Result code, then the nested object, matching the read order in UnMarshal.
        os1.Marshal(m_oData);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        os1.UnMarshal(ref m_eResult);
        // Filled in place, so m_oData has to be non-null when this runs.
        os1.UnMarshal(m_oData);
        return os;
    }
}

/// <summary>
/// Request with no fields, like the other empty Arg types; Marshal and UnMarshal only cast the
/// stream.
/// </summary>
public class GetInviteListArg : CData 
{
    
    public GetInviteListArg()
    {
    }
    
    public override void Clear()
    {
    }
    
    public override CData CreateData()
    {
        
        return new GetInviteListArg();
    }
    
    /// <summary>
    /// Copying a field-less message gives a new GetInviteListArg from CreateData.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os1 = new COctetsStream();
        CData data1 = CreateData();
        os1.Marshal(this);
        os1.UnMarshal(data1);
        return data1;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream os1 = (COctetsStream)os;
        
        return os;
    }
}
