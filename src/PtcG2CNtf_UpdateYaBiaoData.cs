using System.Collections.Generic;
using OBBENOR;
using GameCore;
using System.Diagnostics;

/// <summary>
/// Server-to-client notice that carries the whole escort state as one YaBiaoData and passes it to
/// the escort handler.
/// </summary>
public class PtcG2CNtf_UpdateYaBiaoData : CProtocol
{
	/// <summary>
	/// Must match the value passed to the base constructor, or the type used to route messages and
	/// the type built here disagree.
	/// </summary>
	public const uint PROTOCOL_TYPE = 325;

	public YaBiaoData m_oYaBiaoData;


	public PtcG2CNtf_UpdateYaBiaoData() : base(325)
	{
		// Created once and reused; Clear and UnMarshal fill this instance instead of replacing it,
		// so code holding the reference sees new data.
		m_oYaBiaoData = new YaBiaoData();
	}

	public override void Clear()
	{
		m_oYaBiaoData.Clear();

	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateYaBiaoData();
	}

	/// <summary>
	/// Deep copy by writing this object to a new stream and reading it back into a fresh instance,
	/// so the copy shares no lists or nested records with the source.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream o = new COctetsStream();
		CData ret = CreateData();
		o.Marshal(this);
		o.UnMarshal(ret);
		return ret;
	}

	/// <summary>
	/// The payload is the single YaBiaoData body; its field order is the wire format and must match
	/// UnMarshal.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		o.Marshal(this.m_oYaBiaoData); // 用  YaBiaoData 类型 

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		o.UnMarshal(this.m_oYaBiaoData); // 用  YaBiaoData 类型 

		return os;
	}

	/// <summary>
	/// Assumes the callback is the game core; any other INetworkCallBack fails the cast with an
	/// exception.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
		YaBiaoProcessor gs = pCore.GetYaBiao();
		// The handler receives this message's own YaBiaoData object, not a copy.
		gs.UpdateYaBiaoData(this.m_oYaBiaoData);
	}

}


/// <summary>
/// Record of one raider, written field by field in declaration order; the order is the wire layout
/// and must stay identical in Marshal and UnMarshal.
/// </summary>
public class RobberBriefInfo : CData
{
	public ulong m_qwAccountID;
	public ushort m_wOwnerLevel;
	public string m_strOwnerName;
	public uint m_dwOwnerHead;
	public int m_nTotalGrade;
	/// <summary>
	/// Built inline and never replaced, so Clear and UnMarshal reuse this list.
	/// </summary>
	public List<HeroInfo> m_oJieBiaoTeamInfo = new List<HeroInfo>();
	public uint m_dwJieBiaoTime;
	public uint m_dwHasRevenge;
	public uint m_dwHasAttacked;
	public RobberBriefInfo()
	{
		m_qwAccountID = (ulong)0;
		m_wOwnerLevel = (ushort)0;
		m_strOwnerName = string.Empty;
		m_dwOwnerHead = (uint)0;
		m_nTotalGrade = (int)0;
		m_dwJieBiaoTime = (uint)0;
		m_dwHasRevenge = (uint)0;
		m_dwHasAttacked = (uint)0;
	}

	public override void Clear()
	{
		m_qwAccountID = (ulong)0;
		m_wOwnerLevel = (ushort)0;
		m_strOwnerName = string.Empty;
		m_dwOwnerHead = (uint)0;
		m_nTotalGrade = (int)0;
		m_oJieBiaoTeamInfo.Clear();
		m_dwJieBiaoTime = (uint)0;
		m_dwHasRevenge = (uint)0;
		m_dwHasAttacked = (uint)0;
	}

	public override CData CreateData()
	{
		return new RobberBriefInfo();
	}

	public override CData Clone()
	{
		COctetsStream o = new COctetsStream();
		CData ret = CreateData();
		o.Marshal(this);
		o.UnMarshal(ret);
		return ret;
	}

	/// <summary>
	/// Strings and lists go through the concrete COctetsStream overloads while plain numbers use
	/// the interface; each width (ulong, ushort, uint, int) fixes how many bytes the reader takes.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.Marshal(this.m_qwAccountID); // 用  unsigned long long 类型
		os.Marshal(this.m_wOwnerLevel); // 用  unsigned short 类型

		o.Marshal(this.m_strOwnerName); // 用string类型
		os.Marshal(this.m_dwOwnerHead); // 用  unsigned 类型
		os.Marshal(this.m_nTotalGrade); // 用  int 类型

		o.Marshal(this.m_oJieBiaoTeamInfo); // 用 HeroInfo 类型
		os.Marshal(this.m_dwJieBiaoTime); // 用  unsigned 类型
		os.Marshal(this.m_dwHasRevenge); // 用  unsigned 类型
		os.Marshal(this.m_dwHasAttacked); // 用  unsigned 类型
		return os;
	}

	/// <summary>
	/// Reads back in exactly the order Marshal writes; one field out of order shifts every later
	/// field and corrupts the whole record.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.UnMarshal(ref this.m_qwAccountID); // 用 unsigned long long 类型
		os.UnMarshal(ref this.m_wOwnerLevel); // 用 unsigned short 类型

		os.UnMarshal(ref this.m_strOwnerName); // 用string类型
		os.UnMarshal(ref this.m_dwOwnerHead); // 用 unsigned 类型
		os.UnMarshal(ref this.m_nTotalGrade); // 用 int 类型

		o.UnMarshal(this.m_oJieBiaoTeamInfo); // 用 HeroInfo 类型
		os.UnMarshal(ref this.m_dwJieBiaoTime); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwHasRevenge); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwHasAttacked); // 用 unsigned 类型
		return os;
	}

}


/// <summary>
/// Escort configuration row. The byte list and the int list are each written as a whole collection
/// between the ID and the three rates.
/// </summary>
public class YaBiaoCfg : CData
{
	public byte m_btID;
	/// <summary>
	/// Elements are bytes, so each entry can only hold 0 to 255.
	/// </summary>
	public List<byte> m_oVipMaxRobTimes = new List<byte>();
	public List<int> m_oNewJieBiaoCost = new List<int>();
	public int m_nPickRate;
	public int m_nSoldRate;
	public int m_nFightRate;
	public YaBiaoCfg()
	{
		m_btID = (byte)0;
		m_nPickRate = (int)0;
		m_nSoldRate = (int)0;
		m_nFightRate = (int)0;
	}

	public override void Clear()
	{
		m_btID = (byte)0;
		m_oVipMaxRobTimes.Clear();
		m_oNewJieBiaoCost.Clear();
		m_nPickRate = (int)0;
		m_nSoldRate = (int)0;
		m_nFightRate = (int)0;
	}

	public override CData CreateData()
	{
		return new YaBiaoCfg();
	}

	public override CData Clone()
	{
		COctetsStream o = new COctetsStream();
		CData ret = CreateData();
		o.Marshal(this);
		o.UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.Marshal(this.m_btID); // 用  unsigned char 类型

		o.Marshal(this.m_oVipMaxRobTimes); // 用  unsigned char 类型

		o.Marshal(this.m_oNewJieBiaoCost); // 用  int 类型
		os.Marshal(this.m_nPickRate); // 用  int 类型
		os.Marshal(this.m_nSoldRate); // 用  int 类型
		os.Marshal(this.m_nFightRate); // 用  int 类型
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.UnMarshal(ref this.m_btID); // 用 unsigned char 类型

		o.UnMarshal(this.m_oVipMaxRobTimes); // 用 unsigned char 类型

		o.UnMarshal(this.m_oNewJieBiaoCost); // 用 int 类型
		os.UnMarshal(ref this.m_nPickRate); // 用 int 类型
		os.UnMarshal(ref this.m_nSoldRate); // 用 int 类型
		os.UnMarshal(ref this.m_nFightRate); // 用 int 类型
		return os;
	}

}


/// <summary>
/// Full escort state. Nested records and collections are written inline in the same order as plain
/// fields, so an added field must go in the same position in Marshal and UnMarshal.
/// </summary>
public class YaBiaoData : CData
{
	public byte m_btRobTimes;
	public uint m_dwStartAddSecond;
	public HeroTeamInfo m_oRobTeam = new HeroTeamInfo();
	/// <summary>
	/// A sorted dictionary keeps the key order fixed, so marshalling gives the same byte order for
	/// the same content.
	/// </summary>
	public SortedDictionary<byte, BiaoChe> m_oBiaoChe = new SortedDictionary<byte, BiaoChe>();
	public BiaoChe m_oJieBiaoBiaoChe = new BiaoChe();
	public uint m_dwLastJieBiaoUpdateTime;
	public int m_nJieBiaoRefreshTimes;
	public SortedDictionary<byte, bool> m_oHasLooked = new SortedDictionary<byte, bool>();
	public uint m_dwMaxYaBiaoTimeToday;
	/// <summary>
	/// Two parallel lists, written one after the other; nothing here checks that their lengths
	/// match.
	/// </summary>
	public List<uint> m_oRecordYaBiaoStart = new List<uint>();
	public List<uint> m_oRecordYaBiaoEnd = new List<uint>();
	public YaBiaoData()
	{
		m_btRobTimes = (byte)0;
		m_dwStartAddSecond = (uint)0;
		m_dwLastJieBiaoUpdateTime = (uint)0;
		m_nJieBiaoRefreshTimes = (int)0;
		m_dwMaxYaBiaoTimeToday = (uint)0;
	}

	/// <summary>
	/// Nested objects and collections are emptied in place, not recreated, so outside references to
	/// them stay valid.
	/// </summary>
	public override void Clear()
	{
		m_btRobTimes = (byte)0;
		m_dwStartAddSecond = (uint)0;
		m_oRobTeam.Clear();
		m_oBiaoChe.Clear();
		m_oJieBiaoBiaoChe.Clear();
		m_dwLastJieBiaoUpdateTime = (uint)0;
		m_nJieBiaoRefreshTimes = (int)0;
		m_oHasLooked.Clear();
		m_dwMaxYaBiaoTimeToday = (uint)0;
		m_oRecordYaBiaoStart.Clear();
		m_oRecordYaBiaoEnd.Clear();
	}

	public override CData CreateData()
	{
		return new YaBiaoData();
	}

	public override CData Clone()
	{
		COctetsStream o = new COctetsStream();
		CData ret = CreateData();
		o.Marshal(this);
		o.UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.Marshal(this.m_btRobTimes); // 用  unsigned char 类型
		os.Marshal(this.m_dwStartAddSecond); // 用  unsigned 类型

		o.Marshal(this.m_oRobTeam); // 用 HeroTeamInfo 类型

		o.Marshal(this.m_oBiaoChe); // 用 (byte,BiaoChe) 类型

		o.Marshal(this.m_oJieBiaoBiaoChe); // 用 BiaoChe 类型
		os.Marshal(this.m_dwLastJieBiaoUpdateTime); // 用  unsigned 类型
		os.Marshal(this.m_nJieBiaoRefreshTimes); // 用  int 类型

		o.Marshal(this.m_oHasLooked); // 用 (byte,bool) 类型
		os.Marshal(this.m_dwMaxYaBiaoTimeToday); // 用  unsigned 类型

		o.Marshal(this.m_oRecordYaBiaoStart); // 用  unsigned 类型

		o.Marshal(this.m_oRecordYaBiaoEnd); // 用  unsigned 类型
		return os;
	}

	/// <summary>
	/// Collections and nested records are filled through the concrete stream into the existing
	/// instances, which is why the fields are created at declaration.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.UnMarshal(ref this.m_btRobTimes); // 用 unsigned char 类型
		os.UnMarshal(ref this.m_dwStartAddSecond); // 用 unsigned 类型

		o.UnMarshal(this.m_oRobTeam); // 用 HeroTeamInfo 类型

		o.UnMarshal(this.m_oBiaoChe); // 用 (byte,BiaoChe) 类型

		o.UnMarshal(this.m_oJieBiaoBiaoChe); // 用 BiaoChe 类型
		os.UnMarshal(ref this.m_dwLastJieBiaoUpdateTime); // 用 unsigned 类型
		os.UnMarshal(ref this.m_nJieBiaoRefreshTimes); // 用 int 类型

		o.UnMarshal(this.m_oHasLooked); // 用 (byte,bool) 类型
		os.UnMarshal(ref this.m_dwMaxYaBiaoTimeToday); // 用 unsigned 类型

		o.UnMarshal(this.m_oRecordYaBiaoStart); // 用 unsigned 类型

		o.UnMarshal(this.m_oRecordYaBiaoEnd); // 用 unsigned 类型
		return os;
	}

}


/// <summary>
/// Fight record carrying exactly four role IDs as separate fields; a fifth role would change the
/// wire layout.
/// </summary>
public class YaBiaoFight : CData
{
	public byte m_btID;
	public uint m_dwRole1;
	public uint m_dwRole2;
	public uint m_dwRole3;
	public uint m_dwRole4;
	public int m_nTotalFightingGrade;
	public ushort m_wDropBagID;
	public YaBiaoFight()
	{
		m_btID = (byte)0;
		m_dwRole1 = (uint)0;
		m_dwRole2 = (uint)0;
		m_dwRole3 = (uint)0;
		m_dwRole4 = (uint)0;
		m_nTotalFightingGrade = (int)0;
		m_wDropBagID = (ushort)0;
	}

	public override void Clear()
	{
		m_btID = (byte)0;
		m_dwRole1 = (uint)0;
		m_dwRole2 = (uint)0;
		m_dwRole3 = (uint)0;
		m_dwRole4 = (uint)0;
		m_nTotalFightingGrade = (int)0;
		m_wDropBagID = (ushort)0;
	}

	public override CData CreateData()
	{
		return new YaBiaoFight();
	}

	public override CData Clone()
	{
		COctetsStream o = new COctetsStream();
		CData ret = CreateData();
		o.Marshal(this);
		o.UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.Marshal(this.m_btID); // 用  unsigned char 类型
		os.Marshal(this.m_dwRole1); // 用  unsigned 类型
		os.Marshal(this.m_dwRole2); // 用  unsigned 类型
		os.Marshal(this.m_dwRole3); // 用  unsigned 类型
		os.Marshal(this.m_dwRole4); // 用  unsigned 类型
		os.Marshal(this.m_nTotalFightingGrade); // 用  int 类型
		os.Marshal(this.m_wDropBagID); // 用  unsigned short 类型
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.UnMarshal(ref this.m_btID); // 用 unsigned char 类型
		os.UnMarshal(ref this.m_dwRole1); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwRole2); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwRole3); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwRole4); // 用 unsigned 类型
		os.UnMarshal(ref this.m_nTotalFightingGrade); // 用 int 类型
		os.UnMarshal(ref this.m_wDropBagID); // 用 unsigned short 类型
		return os;
	}

}


// 劫镖的战力范围
public class YaBiaoFightingConf : CData
{
	// ID
	public uint m_dwID;
	// 最小战力
	public uint m_dwMinFightingGrade;
	// 最大战力
	public uint m_dwMaxFightingGrade;
	// 增加的上限战力幅度
	public uint m_dwDifference;
	// 增加的下限战力幅度
	public uint m_dwDifference2;
	public YaBiaoFightingConf()
	{
		m_dwID = (uint)0;
		m_dwMinFightingGrade = (uint)0;
		m_dwMaxFightingGrade = (uint)0;
		m_dwDifference = (uint)0;
		m_dwDifference2 = (uint)0;
	}

	public override void Clear()
	{
		m_dwID = (uint)0;
		m_dwMinFightingGrade = (uint)0;
		m_dwMaxFightingGrade = (uint)0;
		m_dwDifference = (uint)0;
		m_dwDifference2 = (uint)0;
	}

	public override CData CreateData()
	{
		return new YaBiaoFightingConf();
	}

	public override CData Clone()
	{
		COctetsStream o = new COctetsStream();
		CData ret = CreateData();
		o.Marshal(this);
		o.UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.Marshal(this.m_dwID); // 用  unsigned 类型
		os.Marshal(this.m_dwMinFightingGrade); // 用  unsigned 类型
		os.Marshal(this.m_dwMaxFightingGrade); // 用  unsigned 类型
		os.Marshal(this.m_dwDifference); // 用  unsigned 类型
		os.Marshal(this.m_dwDifference2); // 用  unsigned 类型
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.UnMarshal(ref this.m_dwID); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwMinFightingGrade); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwMaxFightingGrade); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwDifference); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwDifference2); // 用 unsigned 类型
		return os;
	}

}


// 劫镖逃跑配置
public class YaBiaoFightReason : CData
{
	public byte m_btID;
	public uint m_dwRate;
	public int m_nMinHeroCount;
	public int m_nMaxHeroCount;
	public int m_nMinHP;
	public int m_nMaxHP;
	public YaBiaoFightReason()
	{
		m_btID = (byte)0;
		m_dwRate = (uint)0;
		m_nMinHeroCount = (int)0;
		m_nMaxHeroCount = (int)0;
		m_nMinHP = (int)0;
		m_nMaxHP = (int)0;
	}

	public override void Clear()
	{
		m_btID = (byte)0;
		m_dwRate = (uint)0;
		m_nMinHeroCount = (int)0;
		m_nMaxHeroCount = (int)0;
		m_nMinHP = (int)0;
		m_nMaxHP = (int)0;
	}

	public override CData CreateData()
	{
		return new YaBiaoFightReason();
	}

	public override CData Clone()
	{
		COctetsStream o = new COctetsStream();
		CData ret = CreateData();
		o.Marshal(this);
		o.UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.Marshal(this.m_btID); // 用  unsigned char 类型
		os.Marshal(this.m_dwRate); // 用  unsigned 类型
		os.Marshal(this.m_nMinHeroCount); // 用  int 类型
		os.Marshal(this.m_nMaxHeroCount); // 用  int 类型
		os.Marshal(this.m_nMinHP); // 用  int 类型
		os.Marshal(this.m_nMaxHP); // 用  int 类型
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.UnMarshal(ref this.m_btID); // 用 unsigned char 类型
		os.UnMarshal(ref this.m_dwRate); // 用 unsigned 类型
		os.UnMarshal(ref this.m_nMinHeroCount); // 用 int 类型
		os.UnMarshal(ref this.m_nMaxHeroCount); // 用 int 类型
		os.UnMarshal(ref this.m_nMinHP); // 用 int 类型
		os.UnMarshal(ref this.m_nMaxHP); // 用 int 类型
		return os;
	}

}


/// <summary>
/// Sale record with before and after values for two currencies, each a uint that cannot go
/// negative.
/// </summary>
public class YaBiaoSold : CData
{
	public byte m_btID;
	public uint m_dwItemID;
	public int m_nItemCount;
	public uint m_dwGoldBefore;
	public uint m_dwGoldAfter;
	public uint m_dwYuanBaoBefore;
	public uint m_dwYuanBaoAfter;
	public YaBiaoSold()
	{
		m_btID = (byte)0;
		m_dwItemID = (uint)0;
		m_nItemCount = (int)0;
		m_dwGoldBefore = (uint)0;
		m_dwGoldAfter = (uint)0;
		m_dwYuanBaoBefore = (uint)0;
		m_dwYuanBaoAfter = (uint)0;
	}

	public override void Clear()
	{
		m_btID = (byte)0;
		m_dwItemID = (uint)0;
		m_nItemCount = (int)0;
		m_dwGoldBefore = (uint)0;
		m_dwGoldAfter = (uint)0;
		m_dwYuanBaoBefore = (uint)0;
		m_dwYuanBaoAfter = (uint)0;
	}

	public override CData CreateData()
	{
		return new YaBiaoSold();
	}

	public override CData Clone()
	{
		COctetsStream o = new COctetsStream();
		CData ret = CreateData();
		o.Marshal(this);
		o.UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.Marshal(this.m_btID); // 用  unsigned char 类型
		os.Marshal(this.m_dwItemID); // 用  unsigned 类型
		os.Marshal(this.m_nItemCount); // 用  int 类型
		os.Marshal(this.m_dwGoldBefore); // 用  unsigned 类型
		os.Marshal(this.m_dwGoldAfter); // 用  unsigned 类型
		os.Marshal(this.m_dwYuanBaoBefore); // 用  unsigned 类型
		os.Marshal(this.m_dwYuanBaoAfter); // 用  unsigned 类型
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.UnMarshal(ref this.m_btID); // 用 unsigned char 类型
		os.UnMarshal(ref this.m_dwItemID); // 用 unsigned 类型
		os.UnMarshal(ref this.m_nItemCount); // 用 int 类型
		os.UnMarshal(ref this.m_dwGoldBefore); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwGoldAfter); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwYuanBaoBefore); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwYuanBaoAfter); // 用 unsigned 类型
		return os;
	}

}
