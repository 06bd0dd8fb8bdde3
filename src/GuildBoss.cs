/*
 * Defines the serializable data types and messages for guild-boss requests and responses: boss
 * state, boss detail, hero list, rank lists, status, config and rank rewards. Every class follows
 * the same pattern. The constructor and Clear set matching defaults, CreateData returns a new
 * default instance, and Clone copies by round-tripping through a COctetsStream. Marshal and
 * UnMarshal write and read the fields in one fixed order, so the two methods must stay mirrored.
 * Response types nest ClientBossInfo, GuildBossHeroInfo, GuildBossRankItem and
 * GuildBossTopRankItem, and their encodings appear inline in the response's stream.
 * PtcC2GReq_EnterGuildBossMap derives from CProtocol instead of CData and passes its PROTOCOL_TYPE
 * to the base constructor.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// State of one boss. It is carried as the nested object of GetGuildBossDetailRes and as the values
/// of the GetGuildBossStatusRes dictionary, so a change to its layout changes both messages.
/// </summary>
public class ClientBossInfo : CData
{
    public uint m_dwBossID;
    public bool m_bIsBomb;
    /// <summary>
    /// The two HP fields are UInt64, so each takes eight bytes in the stream and can hold values
    /// well beyond uint's range.
    /// </summary>
    public UInt64 m_qwMaxHP;
    public UInt64 m_qwHP;
    public bool m_bIsDead;
    /// <summary>
    /// This field is a byte, so it can only hold 0 to 255.
    /// </summary>
    public byte m_btFightingAccountCount;
    public bool m_bRewardTaken;
    public uint m_dwKilledHeroCount;
    public bool m_bIsActive;
    public uint m_dwFirstKilledFinalBossID;

    /// <summary>
    /// The constructor and Clear set identical defaults, so a field added to one must also be added
    /// to the other.
    /// </summary>
    public ClientBossInfo()
    {
        m_dwBossID = 0;
        m_bIsBomb = false;
        m_qwMaxHP = 0;
        m_qwHP = 0;
        m_bIsDead = false;
        m_btFightingAccountCount = 0;
        m_bRewardTaken = false;
        m_dwKilledHeroCount = 0;
        m_bIsActive = false;
        m_dwFirstKilledFinalBossID = 0;
    }

    /// <summary>
    /// Clear resets the instance in place rather than replacing it, so references held by
    /// containing objects stay valid.
    /// </summary>
    public override void Clear()
    {
        m_dwBossID = 0;
        m_bIsBomb = false;
        m_qwMaxHP = 0;
        m_qwHP = 0;
        m_bIsDead = false;
        m_btFightingAccountCount = 0;
        m_bRewardTaken = false;
        m_dwKilledHeroCount = 0;
        m_bIsActive = false;
        m_dwFirstKilledFinalBossID = 0;
    }

    /// <summary>
    /// Clone calls CreateData to get a target of the same concrete type, and the result holds
    /// constructor defaults until UnMarshal fills it.
    /// </summary>
    public override CData CreateData()
    {
        return new ClientBossInfo();
    }

    /// <summary>
    /// Clone writes this object into a fresh stream and reads it back into a new instance. The copy
    /// therefore contains only what Marshal writes, and any field left out of Marshal keeps its
    /// constructor default in the clone.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    /// <summary>
    /// Writes the ten fields in this exact order, and that order is the wire layout. The cast
    /// throws InvalidCastException if the stream passed in is not a COctetsStream.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.Marshal(m_dwBossID);
        stream.Marshal(m_bIsBomb);
        stream.Marshal(m_qwMaxHP);
        stream.Marshal(m_qwHP);
        stream.Marshal(m_bIsDead);
        stream.Marshal(m_btFightingAccountCount);
        stream.Marshal(m_bRewardTaken);
        stream.Marshal(m_dwKilledHeroCount);
        stream.Marshal(m_bIsActive);
        stream.Marshal(m_dwFirstKilledFinalBossID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // Reads with ref straight into the fields, in the same order and with the same types that
        // Marshal wrote. Reordering or retyping one line shifts every field after it.
        stream.UnMarshal(ref m_dwBossID);
        stream.UnMarshal(ref m_bIsBomb);
        stream.UnMarshal(ref m_qwMaxHP);
        stream.UnMarshal(ref m_qwHP);
        stream.UnMarshal(ref m_bIsDead);
        stream.UnMarshal(ref m_btFightingAccountCount);
        stream.UnMarshal(ref m_bRewardTaken);
        stream.UnMarshal(ref m_dwKilledHeroCount);
        stream.UnMarshal(ref m_bIsActive);
        stream.UnMarshal(ref m_dwFirstKilledFinalBossID);

        return os;
    }
    #endregion
}

/// <summary>
/// Request holding a single UInt16 position, which limits it to the range 0 to 65535.
/// </summary>
public class GetGuildBossDetailArg : CData
{
    public UInt16 m_wPosition;

    public GetGuildBossDetailArg()
    {
        m_wPosition = 0;
    }

    public override void Clear()
    {
        m_wPosition = 0;
    }

    public override CData CreateData()
    {
        return new GetGuildBossDetailArg();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.Marshal(m_wPosition);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_wPosition);

        return os;
    }
    #endregion
}

/// <summary>
/// Response pairing a result code with one boss's state, written in that order.
/// </summary>
public class GetGuildBossDetailRes : CData
{
    public ECliRetCode m_eResult;
    public ClientBossInfo m_oGuildBossInfo;

    public GetGuildBossDetailRes()
    {
        // The result defaults to ECRC_SUCCESS, so a new or cleared response reads as success until
        // a result is assigned.
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_oGuildBossInfo = new ClientBossInfo();
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Clear resets the nested boss info in place rather than creating a new one, so the field
        // is never null after Clear.
        m_oGuildBossInfo.Clear();
    }

    public override CData CreateData()
    {
        return new GetGuildBossDetailRes();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.Marshal(m_eResult);
        // The boss info is written inline right after the result code, so a decoder must read the
        // code first.
        stream.Marshal(m_oGuildBossInfo);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_eResult);
        // Unlike the ref reads, this call decodes into the existing object, so m_oGuildBossInfo
        // must be non-null before UnMarshal; the constructor ensures this.
        stream.UnMarshal(m_oGuildBossInfo);

        return os;
    }
    #endregion
}

/// <summary>
/// Request with no fields. Marshal and UnMarshal write and read nothing, but they still cast the
/// stream, so a non-COctetsStream argument throws.
/// </summary>
public class GetGuildBossHeroListArg : CData
{
    public GetGuildBossHeroListArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetGuildBossHeroListArg();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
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
    #endregion
}

/// <summary>
/// Response wrapping one GuildBossHeroInfo, which is written and read through the nested object's
/// own encoding.
/// </summary>
public class GetGuildBossHeroListRes : CData
{
    public GuildBossHeroInfo m_oGuildBossHeroList;

    public GetGuildBossHeroListRes()
    {
        m_oGuildBossHeroList = new GuildBossHeroInfo();
    }

    public override void Clear()
    {
        // Clear empties the nested dictionaries but keeps the same GuildBossHeroInfo instance.
        m_oGuildBossHeroList.Clear();
    }

    public override CData CreateData()
    {
        return new GetGuildBossHeroListRes();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.Marshal(m_oGuildBossHeroList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // Decodes into the existing GuildBossHeroInfo, which the constructor creates, so it must
        // not be set to null.
        stream.UnMarshal(m_oGuildBossHeroList);

        return os;
    }
    #endregion
}

/// <summary>
/// Request with no fields; the stream is cast and nothing is written.
/// </summary>
public class GetGuildBossRankListArg : CData
{
    public GetGuildBossRankListArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetGuildBossRankListArg();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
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
    #endregion
}

/// <summary>
/// Response carrying a list of rank entries. The list is created in the constructor and emptied by
/// Clear, never replaced.
/// </summary>
public class GetGuildBossRankListRes : CData
{
    public List<GuildBossRankItem> m_oGuildBossRankList;

    public GetGuildBossRankListRes()
    {
        m_oGuildBossRankList = new List<GuildBossRankItem>();
    }

    public override void Clear()
    {
        m_oGuildBossRankList.Clear();
    }

    public override CData CreateData()
    {
        return new GetGuildBossRankListRes();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // The list is written as a whole and holds GuildBossRankItem values, whose field order is
        // defined by that class's Marshal.
        stream.Marshal(m_oGuildBossRankList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // Reads into the existing list instance, so the field must not be null when UnMarshal
        // runs.
        stream.UnMarshal(m_oGuildBossRankList);

        return os;
    }
    #endregion
}

/// <summary>
/// Request with no fields; the body is empty on the wire.
/// </summary>
public class GetGuildBossStatusArg : CData
{
    public GetGuildBossStatusArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetGuildBossStatusArg();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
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
    #endregion
}

/// <summary>
/// Status response holding every boss's state together with a message, a rank and a damage total.
/// </summary>
public class GetGuildBossStatusRes : CData
{
    /// <summary>
    /// SortedDictionary keyed by UInt16, so enumerating it visits entries in ascending key order,
    /// and each key holds at most one ClientBossInfo.
    /// </summary>
    public SortedDictionary<UInt16, ClientBossInfo> m_oGuildBossList;
    /// <summary>
    /// Defaults to string.Empty rather than null, both here and in Clear.
    /// </summary>
    public string m_strGuildBossMessage;
    public byte m_btRank;
    public UInt64 m_qwDamage;

    public GetGuildBossStatusRes()
    {
        m_oGuildBossList = new SortedDictionary<ushort, ClientBossInfo>();
        m_strGuildBossMessage = string.Empty;
        m_btRank = 0;
        m_qwDamage = 0;
    }

    public override void Clear()
    {
        m_oGuildBossList.Clear();
        m_strGuildBossMessage = string.Empty;
        m_btRank = 0;
        m_qwDamage = 0;
    }

    public override CData CreateData()
    {
        return new GetGuildBossStatusRes();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // The dictionary is written first, so the size of its encoding decides where the message,
        // rank and damage begin when decoding.
        stream.Marshal(m_oGuildBossList);
        stream.Marshal(m_strGuildBossMessage);
        stream.Marshal(m_btRank);
        stream.Marshal(m_qwDamage);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // Decodes into the existing dictionary without ref, while the three scalar fields after it
        // are read with ref.
        stream.UnMarshal(m_oGuildBossList);
        stream.UnMarshal(ref m_strGuildBossMessage);
        stream.UnMarshal(ref m_btRank);
        stream.UnMarshal(ref m_qwDamage);

        return os;
    }
    #endregion
}

/// <summary>
/// Request with no fields; the cast is the only work done.
/// </summary>
public class GetGuildBossTopRankArg : CData
{
    public GetGuildBossTopRankArg()
    {
    }

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new GetGuildBossTopRankArg();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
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
    #endregion
}

/// <summary>
/// Top-rank response: one rank byte and one damage value followed by a list of top entries, in that
/// order.
/// </summary>
public class GetGuildBossTopRankRes : CData
{
    /// <summary>
    /// The rank is a byte, so only values 0 to 255 can be carried.
    /// </summary>
    public byte m_btRank;
    public UInt64 m_qwDamage;
    public List<GuildBossTopRankItem> m_oGuildBossTopRankList;

    public GetGuildBossTopRankRes()
    {
        m_btRank = 0;
        m_qwDamage = 0;
        m_oGuildBossTopRankList = new List<GuildBossTopRankItem>();
    }

    public override void Clear()
    {
        m_btRank = 0;
        m_qwDamage = 0;
        // Clear empties the list in place, so the same list instance persists across reuse.
        m_oGuildBossTopRankList.Clear();
    }

    public override CData CreateData()
    {
        return new GetGuildBossTopRankRes();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.Marshal(m_btRank);
        stream.Marshal(m_qwDamage);
        stream.Marshal(m_oGuildBossTopRankList);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_btRank);
        stream.UnMarshal(ref m_qwDamage);
        // Reads into the list the constructor created, after the two scalar fields.
        stream.UnMarshal(m_oGuildBossTopRankList);

        return os;
    }
    #endregion
}

/// <summary>
/// Configuration record for one boss. It combines IDs, a position, a list of UInt16 values, a map
/// ID and three uint values.
/// </summary>
public class GuildBossConfig : CData
{
    public uint m_dwBossID;
    public UInt16 m_wPosition;
    /// <summary>
    /// Variable-length list of UInt16 values, created in the constructor and emptied in place by
    /// Clear.
    /// </summary>
    public List<UInt16> m_oPrePosition;
    public UInt16 m_wMapID;
    public uint m_dwBossDropID;
    public uint m_dwFinalDropID;
    public uint m_dwGuildExp;

    public GuildBossConfig()
	{
        m_dwBossID = 0;
        m_wPosition = 0;
        m_oPrePosition = new List<ushort>();
        m_wMapID = 0;
        m_dwBossDropID = 0;
        m_dwFinalDropID = 0;
        m_dwGuildExp = 0;
	}
	
	public override void Clear()
	{
        m_dwBossID = 0;
        m_wPosition = 0;
        m_oPrePosition.Clear();
        m_wMapID = 0;
        m_dwBossDropID = 0;
        m_dwFinalDropID = 0;
        m_dwGuildExp = 0;
	}

    public override CData CreateData()
    {
        return new GuildBossConfig();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.Marshal(m_dwBossID);
        stream.Marshal(m_wPosition);
        // The list sits between two fixed-size fields, so on decode its encoded length decides
        // where m_wMapID starts.
        stream.Marshal(m_oPrePosition);
        stream.Marshal(m_wMapID);
        stream.Marshal(m_dwBossDropID);
        stream.Marshal(m_dwFinalDropID);
        stream.Marshal(m_dwGuildExp);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_dwBossID);
        stream.UnMarshal(ref m_wPosition);
        // Decodes into the existing list without ref, keeping the same instance.
        stream.UnMarshal(m_oPrePosition);
        stream.UnMarshal(ref m_wMapID);
        stream.UnMarshal(ref m_dwBossDropID);
        stream.UnMarshal(ref m_dwFinalDropID);
        stream.UnMarshal(ref m_dwGuildExp);

        return os;
    }
    #endregion
}

/// <summary>
/// Two sorted dictionaries keyed by uint, with uint and UInt16 values. Nothing here requires the
/// two dictionaries to share the same keys.
/// </summary>
public class GuildBossHeroInfo : CData
{
    public SortedDictionary<uint, uint> m_oHP;
    public SortedDictionary<uint, UInt16> m_oReviveCount;

    public GuildBossHeroInfo()
    {
        m_oHP = new SortedDictionary<uint, uint>();
        // Revive counts are UInt16, so each value lies in the range 0 to 65535.
        m_oReviveCount = new SortedDictionary<uint, ushort>();
    }

    public override void Clear()
    {
        m_oHP.Clear();
        m_oReviveCount.Clear();
    }

    public override CData CreateData()
    {
        return new GuildBossHeroInfo();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // The first dictionary is written before the second, and UnMarshal must read them in that
        // same order.
        stream.Marshal(m_oHP);
        stream.Marshal(m_oReviveCount);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(m_oHP);
        stream.UnMarshal(m_oReviveCount);

        return os;
    }
    #endregion
}

/// <summary>
/// One rank entry: an account ID, a name, a head image ID, a level, a VIP level and a damage value.
/// </summary>
public class GuildBossRankItem : CData
{
    public ulong m_qwAccountID;
    public string m_strAccountName;
    public uint m_dwHeadImageID;
    public UInt16 m_wLevel;
    public byte m_btVipLevel;
    public UInt64 m_qwDamage;

    public GuildBossRankItem()
    {
        m_qwAccountID = 0;
        m_strAccountName = string.Empty;
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_qwDamage = 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0;
        // Clear resets the name to string.Empty, never null, matching the constructor.
        m_strAccountName = string.Empty;
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_btVipLevel = 0;
        m_qwDamage = 0;
    }

    public override CData CreateData()
    {
        return new GuildBossRankItem();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // The account ID is a ulong, the same type as UInt64, so it takes eight bytes in the
        // stream.
        stream.Marshal(m_qwAccountID);
        stream.Marshal(m_strAccountName);
        stream.Marshal(m_dwHeadImageID);
        stream.Marshal(m_wLevel);
        stream.Marshal(m_btVipLevel);
        stream.Marshal(m_qwDamage);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // The fields are read back in the order Marshal wrote them, including the string in second
        // place.
        stream.UnMarshal(ref m_qwAccountID);
        stream.UnMarshal(ref m_strAccountName);
        stream.UnMarshal(ref m_dwHeadImageID);
        stream.UnMarshal(ref m_wLevel);
        stream.UnMarshal(ref m_btVipLevel);
        stream.UnMarshal(ref m_qwDamage);

        return os;
    }
    #endregion
}

/// <summary>
/// Pairs a byte damage rank (0 to 255) with a drop ID.
/// </summary>
public class GuildBossRankReward : CData
{
    public byte m_btDamageRank;
    public uint m_dwDropID;

    public GuildBossRankReward()
    {
        m_btDamageRank = 0;
        m_dwDropID = 0;
    }

    public override void Clear()
    {
        m_btDamageRank = 0;
        m_dwDropID = 0;
    }

    public override CData CreateData()
    {
        return new GuildBossRankReward();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // The rank is written before the drop ID, and UnMarshal reads them in that order.
        stream.Marshal(m_btDamageRank);
        stream.Marshal(m_dwDropID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_btDamageRank);
        stream.UnMarshal(ref m_dwDropID);

        return os;
    }
    #endregion
}

/// <summary>
/// Smaller rank entry holding only a name and a damage value; it is the element type of
/// GetGuildBossTopRankRes's list.
/// </summary>
public class GuildBossTopRankItem : CData
{
    public string m_strAccountName;
    public UInt64 m_qwDamage;

    public GuildBossTopRankItem()
    {
        m_strAccountName = string.Empty;
        m_qwDamage = 0;
    }

    public override void Clear()
    {
        m_strAccountName = string.Empty;
        m_qwDamage = 0;
    }

    public override CData CreateData()
    {
        return new GuildBossTopRankItem();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // The name is written first and the damage second.
        stream.Marshal(m_strAccountName);
        stream.Marshal(m_qwDamage);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_strAccountName);
        stream.UnMarshal(ref m_qwDamage);

        return os;
    }
    #endregion
}

/// <summary>
/// Client request message carrying a UInt16 position and a list of uint hero IDs. It derives from
/// CProtocol, so its constructor passes PROTOCOL_TYPE to the base.
/// </summary>
public class PtcC2GReq_EnterGuildBossMap : CProtocol
{
    public UInt16 m_wPosition;
    public List<uint> m_oHeroID;

    /// <summary>
    /// Constant given to the base constructor; as a const its value is compiled into any code that
    /// reads it.
    /// </summary>
    public const uint PROTOCOL_TYPE = 735;

    public PtcC2GReq_EnterGuildBossMap()
        : base(PROTOCOL_TYPE)
    {
        m_wPosition = 0;
        m_oHeroID = new List<uint>();
    }

    public override void Clear()
    {
        m_wPosition = 0;
        // Clear empties the hero ID list but keeps the instance, so the list is never null.
        m_oHeroID.Clear();
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_EnterGuildBossMap();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData pData = CreateData();

        stream.Marshal(this);
        stream.UnMarshal(pData);

        return pData;
    }

    #region Marshal & UnMarshal
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        // The position is written before the hero ID list, and UnMarshal reads them in the same
        // order.
        stream.Marshal(m_wPosition);
        stream.Marshal(m_oHeroID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;

        stream.UnMarshal(ref m_wPosition);
        stream.UnMarshal(m_oHeroID);

        return os;
    }
    #endregion
}
