/*
 * Defines tower-mode state records plus request messages sent to the game server (C2G) and
 * acknowledgement messages received from it (G2C). Every class serializes itself by writing its
 * fields to a COctetsStream in Marshal and reading them back in the same order in UnMarshal. Clone
 * reuses that pair to deep-copy an object through a fresh stream. Most requests carry no body and
 * are told apart only by the type number they pass to the base constructor. Ack classes override
 * Process, which casts the network callback to GameCore.CCore and hands decoded results to the
 * object returned by GetHundredsTowers; the BuyAttr, OpenTowersStarBox and ResetHundredsTowers
 * acks do so only when the result code is ECRC_SUCCESS.
 */
using System.Collections.Generic;

/// <summary>
/// Holds three fixed slots, each a star count paired with a last challenge time. The slots are
/// separate numbered fields rather than an array, so adding or removing a slot means editing the
/// constructor, Clear, Marshal and UnMarshal together.
/// </summary>
public class HundredsTowersDetailInfo : OBBENOR.CData
{
	/// <summary>
	/// Star counts are ushort and challenge times are uint. The stream call for each field is
	/// chosen by its static type, so changing a field's type changes what both ends must write and
	/// read.
	/// </summary>
	public ushort m_wStarNumber1;
	public uint m_dwLastChallengeTime1;
	public ushort m_wStarNumber2;
	public uint m_dwLastChallengeTime2;
	public ushort m_wStarNumber3;
	public uint m_dwLastChallengeTime3;

	public HundredsTowersDetailInfo()
	{
		this.m_wStarNumber1 = 0;
		this.m_dwLastChallengeTime1 = 0u;
		this.m_wStarNumber2 = 0;
		this.m_dwLastChallengeTime2 = 0u;
		this.m_wStarNumber3 = 0;
		this.m_dwLastChallengeTime3 = 0u;
	}

	/// <summary>
	/// Restores exactly the values the constructor sets, so a cleared instance cannot be told apart
	/// from a new one.
	/// </summary>
	public override void Clear()
	{
		this.m_wStarNumber1 = 0;
		this.m_dwLastChallengeTime1 = 0u;
		this.m_wStarNumber2 = 0;
		this.m_dwLastChallengeTime2 = 0u;
		this.m_wStarNumber3 = 0;
		this.m_dwLastChallengeTime3 = 0u;
	}

	public override OBBENOR.CData CreateData()
	{
		return new HundredsTowersDetailInfo();
	}

	/// <summary>
	/// Deep-copies by round trip. This object is written into a new stream, then that stream is
	/// read into a blank instance from CreateData, so only fields handled by Marshal and UnMarshal
	/// reach the copy.
	/// </summary>
	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		// Writing must come before reading, because UnMarshal consumes from the same stream what
		// Marshal has just put into it.
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    /// <summary>
    /// The cast throws InvalidCastException if os is any IOctetsStream other than a COctetsStream.
    /// Fields are written interleaved: star 1, time 1, star 2, time 2, star 3, time 3.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(this.m_wStarNumber1);
		cOctetsStream.Marshal(this.m_dwLastChallengeTime1);
		cOctetsStream.Marshal(this.m_wStarNumber2);
		cOctetsStream.Marshal(this.m_dwLastChallengeTime2);
		cOctetsStream.Marshal(this.m_wStarNumber3);
		cOctetsStream.Marshal(this.m_dwLastChallengeTime3);
		return os;
	}

    /// <summary>
    /// Reads in exactly the order Marshal writes. Swapping any two lines here or in Marshal shifts
    /// every later field, so both lists must change together. Passing by ref lets the stream assign
    /// each value field in place.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref this.m_wStarNumber1);
		cOctetsStream.UnMarshal(ref this.m_dwLastChallengeTime1);
		cOctetsStream.UnMarshal(ref this.m_wStarNumber2);
		cOctetsStream.UnMarshal(ref this.m_dwLastChallengeTime2);
		cOctetsStream.UnMarshal(ref this.m_wStarNumber3);
		cOctetsStream.UnMarshal(ref this.m_dwLastChallengeTime3);
		return os;
	}
}
/// <summary>
/// Aggregates the player's whole tower state: counters, flags, two sets, per-key detail records, a
/// hero team, buff lists and pending rewards. It serializes the same way as the detail record but
/// also holds nested objects and collections.
/// </summary>
public class HundredsTowersInfo : OBBENOR.CData
{
	public uint m_dwLastStarChangedTime;
	public uint m_dwLeftCount;
	public uint m_dwResetCount;
	public OBBENOR.SortedSet<ushort> m_oStarBoxInfo;
	/// <summary>
	/// Maps a uint key to a HundredsTowersDetailInfo. Because it is a SortedDictionary, enumerating
	/// it yields entries in ascending key order.
	/// </summary>
	public SortedDictionary<uint, HundredsTowersDetailInfo> m_oHundredsTowersDetails;
	public uint m_dwCurrentLayer;
	public uint m_dwTotalStars;
	public ushort m_wCurrentNpcID;
	/// <summary>
	/// Nested CData object that is serialized inside this record, not by reference.
	/// </summary>
	public HeroTeamInfo m_oTowersTeam;
	public bool m_bSavedProcess;
	public bool m_bUsedToTheTop;
	public List<TowersBuffValueInfo> m_oBuffList;
	public List<TowersBuffValueInfo> m_oRandomBuffList;
	public uint m_dwCurrentTotalStars;
	public bool m_bAlreadyBuy;
	public bool m_bAlreadyTop;
	public uint m_dwLastLayer;
	public OBBENOR.SortedSet<uint> m_oLayerBoxInfo;
	public uint m_dwTempMoney;
	public uint m_dwTempYuanbao;
	public List<ItemChangeInfo> m_oTempItems;

	/// <summary>
	/// Allocates every collection and the nested team up front. UnMarshal fills these existing
	/// instances instead of assigning new ones, so none of them may be null.
	/// </summary>
	public HundredsTowersInfo()
	{
		this.m_dwLastStarChangedTime = 0u;
		this.m_dwLeftCount = 0u;
		this.m_dwResetCount = 0u;
		this.m_oStarBoxInfo = new OBBENOR.SortedSet<ushort>();
		this.m_oHundredsTowersDetails = new SortedDictionary<uint, HundredsTowersDetailInfo>();
		this.m_dwCurrentLayer = 0u;
		this.m_dwTotalStars = 0u;
		this.m_wCurrentNpcID = 0;
		this.m_oTowersTeam = new HeroTeamInfo();
		this.m_bSavedProcess = false;
		this.m_bUsedToTheTop = false;
		this.m_oBuffList = new List<TowersBuffValueInfo>();
		this.m_oRandomBuffList = new List<TowersBuffValueInfo>();
		this.m_dwCurrentTotalStars = 0u;
		this.m_bAlreadyBuy = false;
		this.m_bAlreadyTop = false;
		this.m_dwLastLayer = 0u;
		this.m_oLayerBoxInfo = new OBBENOR.SortedSet<uint>();
		this.m_dwTempMoney = 0u;
		this.m_dwTempYuanbao = 0u;
		this.m_oTempItems = new List<ItemChangeInfo>();
	}

	/// <summary>
	/// Empties collections and the team in place instead of replacing them. Any reference to them
	/// held elsewhere therefore sees the cleared contents rather than stale data.
	/// </summary>
	public override void Clear()
	{
		this.m_dwLastStarChangedTime = 0u;
		this.m_dwLeftCount = 0u;
		this.m_dwResetCount = 0u;
		this.m_oStarBoxInfo.Clear();
		this.m_oHundredsTowersDetails.Clear();
		this.m_dwCurrentLayer = 0u;
		this.m_dwTotalStars = 0u;
		this.m_wCurrentNpcID = 0;
		this.m_oTowersTeam.Clear();
		this.m_bSavedProcess = false;
		this.m_bUsedToTheTop = false;
		this.m_oBuffList.Clear();
		this.m_oRandomBuffList.Clear();
		this.m_dwCurrentTotalStars = 0u;
		this.m_bAlreadyBuy = false;
		this.m_bAlreadyTop = false;
		this.m_dwLastLayer = 0u;
		this.m_oLayerBoxInfo.Clear();
		this.m_dwTempMoney = 0u;
		this.m_dwTempYuanbao = 0u;
		this.m_oTempItems.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new HundredsTowersInfo();
	}

	/// <summary>
	/// Same round-trip copy as the detail record. The copy gets its own collections and team,
	/// filled from the stream, so changes to the clone do not touch this instance.
	/// </summary>
	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    /// <summary>
    /// Writes all 21 fields in declaration order. Value fields are written directly, while
    /// collections and the team are handed to the stream as whole objects.
    /// </summary>
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(this.m_dwLastStarChangedTime);
		cOctetsStream.Marshal(this.m_dwLeftCount);
		cOctetsStream.Marshal(this.m_dwResetCount);
		cOctetsStream.Marshal(this.m_oStarBoxInfo);
		cOctetsStream.Marshal(this.m_oHundredsTowersDetails);
		cOctetsStream.Marshal(this.m_dwCurrentLayer);
		cOctetsStream.Marshal(this.m_dwTotalStars);
		cOctetsStream.Marshal(this.m_wCurrentNpcID);
		cOctetsStream.Marshal(this.m_oTowersTeam);
		cOctetsStream.Marshal(this.m_bSavedProcess);
		cOctetsStream.Marshal(this.m_bUsedToTheTop);
		cOctetsStream.Marshal(this.m_oBuffList);
		cOctetsStream.Marshal(this.m_oRandomBuffList);
		cOctetsStream.Marshal(this.m_dwCurrentTotalStars);
		cOctetsStream.Marshal(this.m_bAlreadyBuy);
		cOctetsStream.Marshal(this.m_bAlreadyTop);
		cOctetsStream.Marshal(this.m_dwLastLayer);
		cOctetsStream.Marshal(this.m_oLayerBoxInfo);
		cOctetsStream.Marshal(this.m_dwTempMoney);
		cOctetsStream.Marshal(this.m_dwTempYuanbao);
		cOctetsStream.Marshal(this.m_oTempItems);
		return os;
	}

    /// <summary>
    /// Mirrors Marshal field for field. Collections and the team are passed without ref because the
    /// stream fills the objects the constructor created; value fields need ref so they can be
    /// overwritten.
    /// </summary>
    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref this.m_dwLastStarChangedTime);
		cOctetsStream.UnMarshal(ref this.m_dwLeftCount);
		cOctetsStream.UnMarshal(ref this.m_dwResetCount);
		// The set, the dictionary, the team and the lists are read into their existing instances,
		// which is why Clear keeps them allocated rather than nulling them.
		cOctetsStream.UnMarshal(this.m_oStarBoxInfo);
		cOctetsStream.UnMarshal(this.m_oHundredsTowersDetails);
		cOctetsStream.UnMarshal(ref this.m_dwCurrentLayer);
		cOctetsStream.UnMarshal(ref this.m_dwTotalStars);
		cOctetsStream.UnMarshal(ref this.m_wCurrentNpcID);
		cOctetsStream.UnMarshal(this.m_oTowersTeam);
		cOctetsStream.UnMarshal(ref this.m_bSavedProcess);
		cOctetsStream.UnMarshal(ref this.m_bUsedToTheTop);
		cOctetsStream.UnMarshal(this.m_oBuffList);
		cOctetsStream.UnMarshal(this.m_oRandomBuffList);
		cOctetsStream.UnMarshal(ref this.m_dwCurrentTotalStars);
		cOctetsStream.UnMarshal(ref this.m_bAlreadyBuy);
		cOctetsStream.UnMarshal(ref this.m_bAlreadyTop);
		cOctetsStream.UnMarshal(ref this.m_dwLastLayer);
		cOctetsStream.UnMarshal(this.m_oLayerBoxInfo);
		cOctetsStream.UnMarshal(ref this.m_dwTempMoney);
		cOctetsStream.UnMarshal(ref this.m_dwTempYuanbao);
		cOctetsStream.UnMarshal(this.m_oTempItems);
		return os;
	}
}
/// <summary>
/// Request whose whole body is one ushort, m_wIndex. It is answered by PtcG2CAck_BuyAttrForTowers
/// with type 586.
/// </summary>
public class PtcC2GReq_BuyAttrForTowers : OBBENOR.CProtocol
{
	/// <summary>
	/// PROTOCOL_TYPE repeats the literal passed to the base constructor, so both must change
	/// together. Each request/ack pair here differs by one, for example 585 and 586 or 580 and 581.
	/// </summary>
	public const uint PROTOCOL_TYPE = 585u;

	public ushort m_wIndex;

	public PtcC2GReq_BuyAttrForTowers() : base(585u)
	{
		this.m_wIndex = 0;
	}

	public override void Clear()
	{
		this.m_wIndex = 0;
	}

	/// <summary>
	/// Returns true unconditionally. Classes that do not override this fall back to the base
	/// class's answer.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_BuyAttrForTowers();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(this.m_wIndex);
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref this.m_wIndex);
		return os;
	}
}
/// <summary>
/// Request with an empty body; its ack is type 592. Marshal and UnMarshal move no data, so Clone
/// simply yields a fresh instance.
/// </summary>
public class PtcC2GReq_GetRandomBuffList : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 591u;

	public PtcC2GReq_GetRandomBuffList() : base(591u)
	{
	}

	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_GetRandomBuffList();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		// The cast still runs even though nothing is written, so a non-COctetsStream stream throws
		// here as well.
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}
}
/// <summary>
/// Empty-body request, type 667; its ack is type 668.
/// </summary>
public class PtcC2GReq_JumpTower : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 667u;

	public PtcC2GReq_JumpTower() : base(667u)
	{
	}

	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_JumpTower();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}
}
/// <summary>
/// Request carrying a single ushort, m_wBoxLevel. Its ack is type 590, which returns a result code
/// and drop info.
/// </summary>
public class PtcC2GReq_OpenTowersStarBox : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 589u;

	public ushort m_wBoxLevel;

	public PtcC2GReq_OpenTowersStarBox() : base(589u)
	{
		this.m_wBoxLevel = 0;
	}

	public override void Clear()
	{
		this.m_wBoxLevel = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_OpenTowersStarBox();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(this.m_wBoxLevel);
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref this.m_wBoxLevel);
		return os;
	}
}
/// <summary>
/// Empty-body request, type 580. Its ack, type 581, returns the new left and reset counts.
/// </summary>
public class PtcC2GReq_ResetHundredsTowers : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 580u;

	public PtcC2GReq_ResetHundredsTowers() : base(580u)
	{
	}

	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_ResetHundredsTowers();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}
}
/// <summary>
/// Empty-body request identified only by type 700.
/// </summary>
public class PtcC2GReq_SaoDangTower : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 700u;

	public PtcC2GReq_SaoDangTower() : base(700u)
	{
	}

	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_SaoDangTower();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}
}
/// <summary>
/// Empty-body request identified only by type 584.
/// </summary>
public class PtcC2GReq_SaveTowersInfo : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 584u;

	public PtcC2GReq_SaveTowersInfo() : base(584u)
	{
	}

	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_SaveTowersInfo();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}
}
/// <summary>
/// Empty-body request identified only by type 582.
/// </summary>
public class PtcC2GReq_ToTheTopTower : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 582u;

	public PtcC2GReq_ToTheTopTower() : base(582u)
	{
	}

	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_ToTheTopTower();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}
}
/// <summary>
/// Empty-body request identified only by type 696.
/// </summary>
public class PtcC2GReq_WinOneTowerLayer : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 696u;

	public PtcC2GReq_WinOneTowerLayer() : base(696u)
	{
	}

	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_WinOneTowerLayer();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}
}
/// <summary>
/// Ack carrying a result code, a changed star count and one buff value. It does not override
/// IsCanCache, so the base class's answer applies.
/// </summary>
public class PtcG2CAck_BuyAttrForTowers : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 586u;

	public ECliRetCode m_eResult;
	public uint m_dwChangedStars;
	public TowersBuffValueInfo m_oBuffValue;

	public PtcG2CAck_BuyAttrForTowers() : base(586u)
	{
		// ECRC_SUCCESS is both the initial value and the value Clear restores, so an instance that
		// has never been read reports success.
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
		this.m_dwChangedStars = 0u;
		// Allocated here because UnMarshal fills this object rather than replacing it.
		this.m_oBuffValue = new TowersBuffValueInfo();
	}

	public override void Clear()
	{
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
		this.m_dwChangedStars = 0u;
		this.m_oBuffValue.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_BuyAttrForTowers();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(this.m_eResult);
		cOctetsStream.Marshal(this.m_dwChangedStars);
		cOctetsStream.Marshal(this.m_oBuffValue);
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref this.m_eResult);
		cOctetsStream.UnMarshal(ref this.m_dwChangedStars);
		cOctetsStream.UnMarshal(this.m_oBuffValue);
		return os;
	}

    /// <summary>
    /// On success, passes the changed star count and the bought buff to OnBuyTowersBuffSuccess; any
    /// other result code is dropped without action. The cast throws if the callback is not a
    /// GameCore.CCore.
    /// </summary>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
		if (this.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			cCore.GetHundredsTowers().OnBuyTowersBuffSuccess(this.m_dwChangedStars, this.m_oBuffValue);
		}
	}
}
/// <summary>
/// Ack carrying a result code and a list of buff values. Its request is type 591.
/// </summary>
public class PtcG2CAck_GetRandomBuffList : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 592u;

	public ECliRetCode m_eResult;
	public List<TowersBuffValueInfo> m_oBuffList;

	public PtcG2CAck_GetRandomBuffList() : base(592u)
	{
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
		this.m_oBuffList = new List<TowersBuffValueInfo>();
	}

	public override void Clear()
	{
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
		this.m_oBuffList.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_GetRandomBuffList();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(this.m_eResult);
		cOctetsStream.Marshal(this.m_oBuffList);
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref this.m_eResult);
		cOctetsStream.UnMarshal(this.m_oBuffList);
		return os;
	}

    /// <summary>
    /// Unlike the other handlers here, this one does not check m_eResult, so SetAttributeForBuy
    /// receives the decoded list whatever the result code is.
    /// </summary>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
		cCore.GetHundredsTowers().SetAttributeForBuy(this.m_oBuffList);
	}
}
/// <summary>
/// Ack whose body is only a result code; it answers request type 667.
/// </summary>
public class PtcG2CAck_JumpTower : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 668u;

	public ECliRetCode m_eResult;

	public PtcG2CAck_JumpTower() : base(668u)
	{
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_JumpTower();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(this.m_eResult);
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref this.m_eResult);
		return os;
	}

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
	}
}
/// <summary>
/// Ack carrying a result code and the drop info for an opened star box.
/// </summary>
public class PtcG2CAck_OpenTowersStarBox : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 590u;

	public ECliRetCode m_eResult;
	public BattleDropInfo m_oDropInfo;

	public PtcG2CAck_OpenTowersStarBox() : base(590u)
	{
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
		this.m_oDropInfo = new BattleDropInfo();
	}

	public override void Clear()
	{
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
		this.m_oDropInfo.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_OpenTowersStarBox();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(this.m_eResult);
		cOctetsStream.Marshal(this.m_oDropInfo);
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref this.m_eResult);
		cOctetsStream.UnMarshal(this.m_oDropInfo);
		return os;
	}

    /// <summary>
    /// On success, first refreshes star box info through GetHundredsTowers, then tells
    /// NoticeProcessor to update tower notices. m_oDropInfo is decoded but is not passed to either
    /// call here.
    /// </summary>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
		if (this.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			cCore.GetHundredsTowers().UpdateStarBoxInfo();
			cCore.NoticeProcessor.UpdateHundredsTowers();
		}
	}
}
/// <summary>
/// Ack returning a result code plus the left count and reset count after a reset.
/// </summary>
public class PtcG2CAck_ResetHundredsTowers : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 581u;

	public ECliRetCode m_eResult;
	public uint m_dwLeftCount;
	public uint m_dwResetCount;

	public PtcG2CAck_ResetHundredsTowers() : base(581u)
	{
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
		this.m_dwLeftCount = 0u;
		this.m_dwResetCount = 0u;
	}

	public override void Clear()
	{
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
		this.m_dwLeftCount = 0u;
		this.m_dwResetCount = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CAck_ResetHundredsTowers();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream octetsStream = new COctetsStream();
		OBBENOR.CData cData = this.CreateData();
		octetsStream.Marshal(this);
		octetsStream.UnMarshal(cData);
		return cData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(this.m_eResult);
		cOctetsStream.Marshal(this.m_dwLeftCount);
		cOctetsStream.Marshal(this.m_dwResetCount);
		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref this.m_eResult);
		cOctetsStream.UnMarshal(ref this.m_dwLeftCount);
		cOctetsStream.UnMarshal(ref this.m_dwResetCount);
		return os;
	}

    /// <summary>
    /// On success, hands both counts to OnResetHundredsTowersSuccess in the order left, then reset.
    /// A failure code leaves client state untouched.
    /// </summary>
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
		if (this.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			cCore.GetHundredsTowers().OnResetHundredsTowersSuccess(this.m_dwLeftCount, this.m_dwResetCount);
		}
	}
}
