/*
 * Defines serializable record types that each derive from OBBENOR.CData and share one lifecycle: a
 * constructor that zeroes every field, Clear to reset an instance in place, CreateData to make a
 * blank instance of the same type, and a Marshal/UnMarshal pair that writes and reads the fields
 * in a fixed order through a COctetsStream. Clone is built on that pair: it writes the record into
 * a fresh stream, then reads it back into a blank instance. Some records nest others.
 * AccountUniformRandData holds UniformRandData values, which hold lists of RandData. BiaoChe holds
 * a list of HuBiaoEvent plus nested team and hero objects. A change to an inner record's field
 * order therefore also changes the byte layout of every record that contains it.
 */
using OBBENOR; 

/// <summary>
/// Flat record of eight ushort fields, each in the range 0 to 65535, serialized in declaration
/// order.
/// </summary>
public class SuitCfg : OBBENOR.CData

{
    public ushort m_wSuitID;                                                    // 套装ID
    public ushort m_wKungfuLevel;                                               // 功夫等级
    public ushort m_wEquipQuality;                                              // 装备品级
    public ushort m_wMeridiansLevel;                                            // 晶石等级      
    public ushort m_wEnchantLevel;                                              // 符文等级     
    public ushort m_wEquipLevel;                                                // 装备强化等级
    public ushort m_wSkillLevel;                                                // 技能等级
    public ushort m_wSkillCount;                                                // 技能数量

	/// <summary>
	/// Leaves every field at zero, the same state Clear produces, so a new instance and a cleared
	/// one serialize identically.
	/// </summary>
	public SuitCfg()
	{
	  m_wSuitID = 0;
	  m_wKungfuLevel = 0;
	  m_wEquipQuality = 0;
	  m_wMeridiansLevel = 0;
	  m_wEnchantLevel = 0;
	  m_wEquipLevel = 0;
	  m_wSkillLevel = 0;
	  m_wSkillCount = 0;
	}

	/// <summary>
	/// Resets in place so the same instance can be reused, for example as the target of a later
	/// UnMarshal.
	/// </summary>
	public override void Clear()
	{
	  m_wSuitID = 0;
	  m_wKungfuLevel = 0;
	  m_wEquipQuality = 0;
	  m_wMeridiansLevel = 0;
	  m_wEnchantLevel = 0;
	  m_wEquipLevel = 0;
	  m_wSkillLevel = 0;
	  m_wSkillCount = 0;
	}

	/// <summary>
	/// Clone calls this override to get a blank object of the right concrete type before reading
	/// the copy into it.
	/// </summary>
	public override OBBENOR.CData CreateData()
	{
	  return new SuitCfg();
	}

	/// <summary>
	/// The copy has only what Marshal writes and UnMarshal reads, so a field handled by only one of
	/// the two methods would not reach the copy. The copy gets the fresh containers of its own
	/// constructor.
	/// </summary>
	public override OBBENOR.CData Clone()
	{
	  COctetsStream   octets    = new COctetsStream();
	  OBBENOR.CData	  datacopy  = CreateData();

	  octets.Marshal((OBBENOR.CData)this);
	  octets.UnMarshal(datacopy);
	  return datacopy;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
	  // Any IOctetsStream that is not a COctetsStream throws InvalidCastException here, before
	  // anything is written.
	  COctetsStream oct = (COctetsStream)os; 
	  // UnMarshal reads the fields back in this exact sequence, so reordering, adding or removing
	  // a field here without the same change there shifts every later value.
	  oct.Marshal(m_wSuitID);
	  oct.Marshal(m_wKungfuLevel);
	  oct.Marshal(m_wEquipQuality);
	  oct.Marshal(m_wMeridiansLevel);
	  oct.Marshal(m_wEnchantLevel);
	  oct.Marshal(m_wEquipLevel);
	  oct.Marshal(m_wSkillLevel);
	  oct.Marshal(m_wSkillCount);
	  // Returns the stream it was given, so the caller can go on writing the next record into it.
	  return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{  COctetsStream oct = (COctetsStream)os;
	  // The ref overloads store each value read directly into its field, in the same order Marshal
	  // wrote them.
	  oct.UnMarshal(ref m_wSuitID);
	  oct.UnMarshal(ref m_wKungfuLevel);
	  oct.UnMarshal(ref m_wEquipQuality);
	  oct.UnMarshal(ref m_wMeridiansLevel);
	  oct.UnMarshal(ref m_wEnchantLevel);
	  oct.UnMarshal(ref m_wEquipLevel);
	  oct.UnMarshal(ref m_wSkillLevel);
	  oct.UnMarshal(ref m_wSkillCount);
	  return os;
	}
}
/// <summary>
/// Record with an ID, a list of EAttribute values and two more uint fields. The list is serialized
/// whole between the ID and m_dwProp.
/// </summary>
public class YokeBuffEffectCfg : OBBENOR.CData

{
    public uint m_dwID;												//  羁绊ID
    /// <summary>
    /// Created by the field initializer, so the constructor does not touch it and the list is
    /// non-null from construction on.
    /// </summary>
    public System.Collections.Generic.List<EAttribute>	m_oAttr = new System.Collections.Generic.List<EAttribute>();			//	属性
    public uint m_dwProp;											//	属性增幅
    public uint m_dwRoleID;											//	参加羁绊的角色

	public YokeBuffEffectCfg()
	{
	  m_dwID = 0;
	  m_dwProp = 0;
	  m_dwRoleID = 0;
	}

	public override void Clear()
	{
	  m_dwID = 0;
	  // Empties the existing list instead of replacing it, so the instance that UnMarshal later
	  // fills stays the same object.
	  m_oAttr.Clear();
	  m_dwProp = 0;
	  m_dwRoleID = 0;
	}

	public override OBBENOR.CData CreateData()
	{
	  return new YokeBuffEffectCfg();
	}

	public override OBBENOR.CData Clone()
	{
	  COctetsStream   octets    = new COctetsStream();
	  OBBENOR.CData	  datacopy  = CreateData();

	  octets.Marshal((OBBENOR.CData)this);
	  octets.UnMarshal(datacopy);
	  return datacopy;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
	  COctetsStream oct = (COctetsStream)os; 
	  oct.Marshal(m_dwID);
	  // The list is written as one unit at this position; its elements go through the stream's
	  // list overload.
	  oct.Marshal(m_oAttr);
	  oct.Marshal(m_dwProp);
	  oct.Marshal(m_dwRoleID);
	  return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{  COctetsStream oct = (COctetsStream)os;
	  oct.UnMarshal(ref m_dwID);
	  // Passed without ref, so the stream fills the existing list object; this depends on m_oAttr
	  // being non-null, which the initializer ensures.
	  oct.UnMarshal(m_oAttr);
	  oct.UnMarshal(ref m_dwProp);
	  oct.UnMarshal(ref m_dwRoleID);
	  return os;
	}
}
/// <summary>
/// Record of one uint ID plus a sorted map from uint keys to lists of uint, serialized in that
/// order.
/// </summary>
public class YokeSkillCfg : OBBENOR.CData

{
    public uint m_dwRoleID;															//  主角ID
    /// <summary>
    /// SortedDictionary keeps keys unique and enumerates them in ascending order; each key owns its
    /// own List&lt;uint&gt;, which may be empty.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<uint, System.Collections.Generic.List<uint>>	m_oYokeSkillMap = new System.Collections.Generic.SortedDictionary<uint, System.Collections.Generic.List<uint>>();		//	羁绊类型ID

	public YokeSkillCfg()
	{
	  m_dwRoleID = 0;
	}

	public override void Clear()
	{
	  m_dwRoleID = 0;
	  // Clears the map itself, dropping every key together with its list.
	  m_oYokeSkillMap.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
	  return new YokeSkillCfg();
	}

	public override OBBENOR.CData Clone()
	{
	  COctetsStream   octets    = new COctetsStream();
	  OBBENOR.CData	  datacopy  = CreateData();

	  octets.Marshal((OBBENOR.CData)this);
	  octets.UnMarshal(datacopy);
	  return datacopy;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
	  COctetsStream oct = (COctetsStream)os; 
	  oct.Marshal(m_dwRoleID);
	  // The whole map follows the ID at this position, written through the stream's overload for
	  // this map type.
	  oct.Marshal(m_oYokeSkillMap);
	  return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{  COctetsStream oct = (COctetsStream)os;
	  oct.UnMarshal(ref m_dwRoleID);
	  // The map is passed without ref and filled in place, like the list fields in the other
	  // records.
	  oct.UnMarshal(m_oYokeSkillMap);
	  return os;
	}
};
/// <summary>
/// Wraps a single sorted map from ulong keys to UniformRandData, and that map is the record's whole
/// serialized form.
/// </summary>
public class AccountUniformRandData : OBBENOR.CData

{
    /// <summary>
    /// Nothing in this class removes entries by age; entries leave only through Clear or by direct
    /// changes to the map.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<ulong, UniformRandData>	m_oMapUniformRandData = new System.Collections.Generic.SortedDictionary<ulong, UniformRandData>();		// 只会用到24小时内的数据

	/// <summary>
	/// Empty because the map comes from the field initializer.
	/// </summary>
	public AccountUniformRandData()
	{
	}

	public override void Clear()
	{
	  m_oMapUniformRandData.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
	  return new AccountUniformRandData();
	}

	public override OBBENOR.CData Clone()
	{
	  COctetsStream   octets    = new COctetsStream();
	  OBBENOR.CData	  datacopy  = CreateData();

	  octets.Marshal((OBBENOR.CData)this);
	  octets.UnMarshal(datacopy);
	  return datacopy;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
	  COctetsStream oct = (COctetsStream)os; 
	  // Each value is a UniformRandData whose own layout includes its RandData list, so a change
	  // to either inner type changes this stream as well.
	  oct.Marshal(m_oMapUniformRandData);
	  return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{  COctetsStream oct = (COctetsStream)os;
	  // Filled in place, so the map must already exist, which the initializer guarantees.
	  oct.UnMarshal(m_oMapUniformRandData);
	  return os;
	}
};
/// <summary>
/// Record of two uint fields, two float fields and two ushort child fields. Its six values are
/// serialized in declaration order.
/// </summary>
public class RandData : OBBENOR.CData

{
    public uint m_dwWeight;					// 权重(与节点有联系有，叶子节点实际保留权重)
    public float m_fInitDist;				// 初始间距
    public float m_fCurDist;				// 当前距离
    public uint m_dwRandID;					// 保留权重时，生成的随机数ID，用来检索奖励库
    /// <summary>
    /// The child fields are ushort, so each holds 0 to 65535, and both are 0 after construction or
    /// Clear.
    /// </summary>
    public ushort m_wLeftChild;				// 左节点
    public ushort m_wRightChild;			// 右节点

	public RandData()
	{
	  m_dwWeight = 0;
	  // The integer literal 0 converts implicitly to 0.0f for both float fields.
	  m_fInitDist = 0;
	  m_fCurDist = 0;
	  m_dwRandID = 0;
	  m_wLeftChild = 0;
	  m_wRightChild = 0;
	}

	public override void Clear()
	{
	  m_dwWeight = 0;
	  m_fInitDist = 0;
	  m_fCurDist = 0;
	  m_dwRandID = 0;
	  m_wLeftChild = 0;
	  m_wRightChild = 0;
	}

	public override OBBENOR.CData CreateData()
	{
	  return new RandData();
	}

	public override OBBENOR.CData Clone()
	{
	  COctetsStream   octets    = new COctetsStream();
	  OBBENOR.CData	  datacopy  = CreateData();

	  octets.Marshal((OBBENOR.CData)this);
	  octets.UnMarshal(datacopy);
	  return datacopy;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
	  COctetsStream oct = (COctetsStream)os; 
	  oct.Marshal(m_dwWeight);
	  // The two floats sit between m_dwWeight and m_dwRandID in the stream; the readers in
	  // UnMarshal must keep the same pairing of types and positions.
	  oct.Marshal(m_fInitDist);
	  oct.Marshal(m_fCurDist);
	  oct.Marshal(m_dwRandID);
	  oct.Marshal(m_wLeftChild);
	  oct.Marshal(m_wRightChild);
	  return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{  COctetsStream oct = (COctetsStream)os;
	  oct.UnMarshal(ref m_dwWeight);
	  oct.UnMarshal(ref m_fInitDist);
	  oct.UnMarshal(ref m_fCurDist);
	  oct.UnMarshal(ref m_dwRandID);
	  oct.UnMarshal(ref m_wLeftChild);
	  oct.UnMarshal(ref m_wRightChild);
	  return os;
	}
};
/// <summary>
/// Record of a ulong ID, a uint time value and an ordered list of RandData. The list is written
/// after the two scalars.
/// </summary>
public class UniformRandData : OBBENOR.CData

{
    public ulong m_qwID;											// 唯一ID
    public uint m_dwLastUseTime;									// 最后使用这次奖励的时间
    /// <summary>
    /// The list order is part of the data. The list is serialized and cloned in sequence, and Clear
    /// empties it without replacing the instance.
    /// </summary>
    public System.Collections.Generic.List<RandData>	m_oVecRandData = new System.Collections.Generic.List<RandData>();			// 随机结果数组，数组中的第一个结果就是剩余的结果

	public UniformRandData()
	{
	  m_qwID = 0;
	  m_dwLastUseTime = 0;
	}

	public override void Clear()
	{
	  m_qwID = 0;
	  m_dwLastUseTime = 0;
	  m_oVecRandData.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
	  return new UniformRandData();
	}

	public override OBBENOR.CData Clone()
	{
	  COctetsStream   octets    = new COctetsStream();
	  OBBENOR.CData	  datacopy  = CreateData();

	  octets.Marshal((OBBENOR.CData)this);
	  octets.UnMarshal(datacopy);
	  return datacopy;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
	  COctetsStream oct = (COctetsStream)os; 
	  oct.Marshal(m_qwID);
	  oct.Marshal(m_dwLastUseTime);
	  // Written after the ID and time, so a reader of a nested UniformRandData inside
	  // AccountUniformRandData must consume the two scalars first.
	  oct.Marshal(m_oVecRandData);
	  return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{  COctetsStream oct = (COctetsStream)os;
	  oct.UnMarshal(ref m_qwID);
	  oct.UnMarshal(ref m_dwLastUseTime);
	  // Filled in place into the list created by the initializer.
	  oct.UnMarshal(m_oVecRandData);
	  return os;
	}
};
/// <summary>
/// Flat record of 17 fields of mixed width: one byte, ushorts, uints and one string at the end. The
/// fields are serialized in declaration order, not grouped by type.
/// </summary>
public class VipTableCfg : OBBENOR.CData

{		        
    /// <summary>
    /// Stored as a byte, so the level field ranges from 0 to 255.
    /// </summary>
    public byte m_btVipLevel;     					  // VIP等级
    public ushort m_wBuyTiLiLimit;					  // 最大购买体力量
    public ushort m_wBuyArenaFightTimesLimit;		  // 最大购买竞技场挑战量
    public ushort m_wBuyZhengbaTimesLimit;		      // 最大征霸购买量
    public ushort m_wBuySkillPointLimit;		      // 最大购买技能点量
    public ushort m_wResetArenaFightCD;				  // 重置竞技场CD减免数量
    public uint m_dwDianJinCount;					  // 点金次数
    /// <summary>
    /// The existing comment labels this in fen; the code only stores and serializes the uint.
    /// </summary>
    public uint m_dwNeedChargeFen;					  // 累计充值分额度
    public uint m_dwResetSaoDangCount;				  // 掩踞清理提升限度
    public uint m_dwVipPackageDropID;				  // VIP礼包奖励掉落ID
    public uint m_dwOriginalVipPackagePrice;		  // VIP礼包原始价格(RMB)
    public uint m_dwVipPackagePrice;				  // VIP礼包销售价格(RMB)
    public uint m_dwFreeSwordTombTimes;				  // 免费挑战铜雀台次数
    public ushort m_wNeedSkillPoint;				  // 符文重置所需技能点
    public ushort m_wGiveSaoDangTicketCount;		  // 赠送掩踞清理券数量
    public ushort m_wRefreshThemeShopCount;			  // 钱庄重置次数
    public string m_strIconName;					  // 图标名称

	public VipTableCfg()
	{
	  m_btVipLevel = 0;
	  m_wBuyTiLiLimit = 0;
	  m_wBuyArenaFightTimesLimit = 0;
	  m_wBuyZhengbaTimesLimit = 0;
	  m_wBuySkillPointLimit = 0;
	  m_wResetArenaFightCD = 0;
	  m_dwDianJinCount = 0;
	  m_dwNeedChargeFen = 0;
	  m_dwResetSaoDangCount = 0;
	  m_dwVipPackageDropID = 0;
	  m_dwOriginalVipPackagePrice = 0;
	  m_dwVipPackagePrice = 0;
	  m_dwFreeSwordTombTimes = 0;
	  m_wNeedSkillPoint = 0;
	  m_wGiveSaoDangTicketCount = 0;
	  m_wRefreshThemeShopCount = 0;
	  // Set to string.Empty rather than null, so a newly built or cleared record always has a
	  // non-null icon name to marshal.
	  m_strIconName = string.Empty;
	}

	public override void Clear()
	{
	  m_btVipLevel = 0;
	  m_wBuyTiLiLimit = 0;
	  m_wBuyArenaFightTimesLimit = 0;
	  m_wBuyZhengbaTimesLimit = 0;
	  m_wBuySkillPointLimit = 0;
	  m_wResetArenaFightCD = 0;
	  m_dwDianJinCount = 0;
	  m_dwNeedChargeFen = 0;
	  m_dwResetSaoDangCount = 0;
	  m_dwVipPackageDropID = 0;
	  m_dwOriginalVipPackagePrice = 0;
	  m_dwVipPackagePrice = 0;
	  m_dwFreeSwordTombTimes = 0;
	  m_wNeedSkillPoint = 0;
	  m_wGiveSaoDangTicketCount = 0;
	  m_wRefreshThemeShopCount = 0;
	  // Clear restores the same empty-string default as the constructor.
	  m_strIconName = string.Empty;
	}

	public override OBBENOR.CData CreateData()
	{
	  return new VipTableCfg();
	}

	public override OBBENOR.CData Clone()
	{
	  COctetsStream   octets    = new COctetsStream();
	  OBBENOR.CData	  datacopy  = CreateData();

	  octets.Marshal((OBBENOR.CData)this);
	  octets.UnMarshal(datacopy);
	  return datacopy;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
	  COctetsStream oct = (COctetsStream)os; 
	  oct.Marshal(m_btVipLevel);
	  oct.Marshal(m_wBuyTiLiLimit);
	  oct.Marshal(m_wBuyArenaFightTimesLimit);
	  oct.Marshal(m_wBuyZhengbaTimesLimit);
	  oct.Marshal(m_wBuySkillPointLimit);
	  oct.Marshal(m_wResetArenaFightCD);
	  oct.Marshal(m_dwDianJinCount);
	  oct.Marshal(m_dwNeedChargeFen);
	  oct.Marshal(m_dwResetSaoDangCount);
	  oct.Marshal(m_dwVipPackageDropID);
	  oct.Marshal(m_dwOriginalVipPackagePrice);
	  oct.Marshal(m_dwVipPackagePrice);
	  oct.Marshal(m_dwFreeSwordTombTimes);
	  oct.Marshal(m_wNeedSkillPoint);
	  oct.Marshal(m_wGiveSaoDangTicketCount);
	  oct.Marshal(m_wRefreshThemeShopCount);
	  // The string is the last value written, after the three trailing ushorts.
	  oct.Marshal(m_strIconName);
	  return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{  COctetsStream oct = (COctetsStream)os;
	  oct.UnMarshal(ref m_btVipLevel);
	  oct.UnMarshal(ref m_wBuyTiLiLimit);
	  oct.UnMarshal(ref m_wBuyArenaFightTimesLimit);
	  oct.UnMarshal(ref m_wBuyZhengbaTimesLimit);
	  oct.UnMarshal(ref m_wBuySkillPointLimit);
	  oct.UnMarshal(ref m_wResetArenaFightCD);
	  oct.UnMarshal(ref m_dwDianJinCount);
	  oct.UnMarshal(ref m_dwNeedChargeFen);
	  oct.UnMarshal(ref m_dwResetSaoDangCount);
	  oct.UnMarshal(ref m_dwVipPackageDropID);
	  oct.UnMarshal(ref m_dwOriginalVipPackagePrice);
	  oct.UnMarshal(ref m_dwVipPackagePrice);
	  oct.UnMarshal(ref m_dwFreeSwordTombTimes);
	  oct.UnMarshal(ref m_wNeedSkillPoint);
	  oct.UnMarshal(ref m_wGiveSaoDangTicketCount);
	  oct.UnMarshal(ref m_wRefreshThemeShopCount);
	  // The ref overload replaces the field with the string read from the stream.
	  oct.UnMarshal(ref m_strIconName);
	  return os;
	}
};
/// <summary>
/// Record of 19 fields. It mixes scalars, a string, one nested HeroTeamInfo object and four lists
/// (robbers, robbed counts, events and hero infos), all serialized in declaration order.
/// </summary>
public class BiaoChe : OBBENOR.CData

{
    public ulong m_qwID;			//	镖车ID
    public ulong m_qwOwnerID;		//	镖车所属者
    public byte m_btSlot;			//	镖车所属者槽位
    public uint m_dwStartTime;		//	开始运镖时间
    public byte m_btBiaoCheLevel;	//	镖车等级{万里镖车，...，超级镖车}
    public byte m_btRobbedTimes;	//	被抓次数
    /// <summary>
    /// This field has no initializer; the constructor creates it, and both Clear and UnMarshal act
    /// on that instance rather than replacing it.
    /// </summary>
    public HeroTeamInfo m_oYaBiaoTeam;		//	运镖英雄队伍信息
    public System.Collections.Generic.List<RobberBriefInfo>	m_oRobber = new System.Collections.Generic.List<RobberBriefInfo>();	//	劫镖者
    public System.Collections.Generic.List<uint>	m_oRobbedCount = new System.Collections.Generic.List<uint>();		//	被抢劫的次数
    /// <summary>
    /// Stored and serialized as a byte, not as a bool.
    /// </summary>
    public byte m_btSelectGold;		//	是否选择黄金运镖
    public ushort m_wStartLevel;	//	开始运镖等级
    public System.Collections.Generic.List<HuBiaoEvent>	m_oHuBiaoEvents = new System.Collections.Generic.List<HuBiaoEvent>();	//	劫镖事件
    /// <summary>
    /// Unlike most counters here, the two amounts are signed int fields.
    /// </summary>
    public int m_nGoldJieBiao;		//	黄金劫镖金额
    public int m_nItemJieBiao;		//	道具劫镖数量
    public ushort m_wOwnerLevel;	//	镖车主人等级
    public string m_strOwnerName;	//	镖车主人姓名
    public uint m_dwOwnerHead;		//	镖车主人头像
    public int m_nTotalGrade;		//	镖车最终评分
    public System.Collections.Generic.List<HeroInfo>	m_oHuBiaoTeamInfo = new System.Collections.Generic.List<HeroInfo>();	//	护镖列表信息

	public BiaoChe()
	{
	  m_qwID = 0;
	  m_qwOwnerID = 0;
	  m_btSlot = 0;
	  m_dwStartTime = 0;
	  m_btBiaoCheLevel = 0;
	  m_btRobbedTimes = 0;
	  // Must be created here because Clear calls m_oYaBiaoTeam.Clear() and UnMarshal fills it in
	  // place; both would fail on null.
	  m_oYaBiaoTeam = new HeroTeamInfo();
	  m_btSelectGold = 0;
	  m_wStartLevel = 0;
	  m_nGoldJieBiao = 0;
	  m_nItemJieBiao = 0;
	  m_wOwnerLevel = 0;
	  m_strOwnerName = string.Empty;
	  m_dwOwnerHead = 0;
	  m_nTotalGrade = 0;
	}

	public override void Clear()
	{
	  m_qwID = 0;
	  m_qwOwnerID = 0;
	  m_btSlot = 0;
	  m_dwStartTime = 0;
	  m_btBiaoCheLevel = 0;
	  m_btRobbedTimes = 0;
	  // Resets the nested team in place. The lists below are emptied without being reallocated.
	  m_oYaBiaoTeam.Clear();
	  m_oRobber.Clear();
	  m_oRobbedCount.Clear();
	  m_btSelectGold = 0;
	  m_wStartLevel = 0;
	  m_oHuBiaoEvents.Clear();
	  m_nGoldJieBiao = 0;
	  m_nItemJieBiao = 0;
	  m_wOwnerLevel = 0;
	  m_strOwnerName = string.Empty;
	  m_dwOwnerHead = 0;
	  m_nTotalGrade = 0;
	  m_oHuBiaoTeamInfo.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
	  return new BiaoChe();
	}

	public override OBBENOR.CData Clone()
	{
	  COctetsStream   octets    = new COctetsStream();
	  OBBENOR.CData	  datacopy  = CreateData();

	  octets.Marshal((OBBENOR.CData)this);
	  octets.UnMarshal(datacopy);
	  return datacopy;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
	  COctetsStream oct = (COctetsStream)os; 
	  oct.Marshal(m_qwID);
	  oct.Marshal(m_qwOwnerID);
	  oct.Marshal(m_btSlot);
	  oct.Marshal(m_dwStartTime);
	  oct.Marshal(m_btBiaoCheLevel);
	  oct.Marshal(m_btRobbedTimes);
	  // The nested team's own serialized layout is embedded at this position, between the
	  // robbed-times byte and the robber list.
	  oct.Marshal(m_oYaBiaoTeam);
	  oct.Marshal(m_oRobber);
	  oct.Marshal(m_oRobbedCount);
	  oct.Marshal(m_btSelectGold);
	  oct.Marshal(m_wStartLevel);
	  oct.Marshal(m_oHuBiaoEvents);
	  oct.Marshal(m_nGoldJieBiao);
	  oct.Marshal(m_nItemJieBiao);
	  oct.Marshal(m_wOwnerLevel);
	  oct.Marshal(m_strOwnerName);
	  oct.Marshal(m_dwOwnerHead);
	  oct.Marshal(m_nTotalGrade);
	  oct.Marshal(m_oHuBiaoTeamInfo);
	  return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{  COctetsStream oct = (COctetsStream)os;
	  oct.UnMarshal(ref m_qwID);
	  oct.UnMarshal(ref m_qwOwnerID);
	  oct.UnMarshal(ref m_btSlot);
	  oct.UnMarshal(ref m_dwStartTime);
	  oct.UnMarshal(ref m_btBiaoCheLevel);
	  oct.UnMarshal(ref m_btRobbedTimes);
	  // The nested team is passed without ref and filled in place, matching its position in
	  // Marshal.
	  oct.UnMarshal(m_oYaBiaoTeam);
	  oct.UnMarshal(m_oRobber);
	  oct.UnMarshal(m_oRobbedCount);
	  oct.UnMarshal(ref m_btSelectGold);
	  oct.UnMarshal(ref m_wStartLevel);
	  // Events are read into the existing list. Each element is a HuBiaoEvent, whose layout
	  // includes its own nested objects.
	  oct.UnMarshal(m_oHuBiaoEvents);
	  oct.UnMarshal(ref m_nGoldJieBiao);
	  oct.UnMarshal(ref m_nItemJieBiao);
	  oct.UnMarshal(ref m_wOwnerLevel);
	  oct.UnMarshal(ref m_strOwnerName);
	  oct.UnMarshal(ref m_dwOwnerHead);
	  oct.UnMarshal(ref m_nTotalGrade);
	  // The hero-info list is the last item, so anything appended to the record after it must be
	  // added at the end of both methods.
	  oct.UnMarshal(m_oHuBiaoTeamInfo);
	  return os;
	}
};
/// <summary>
/// Flat configuration record of 12 fields. It mixes uint, int, byte, float and ushort fields,
/// serialized in declaration order.
/// </summary>
public class BiaoCheCfg : OBBENOR.CData

{
    public uint m_dwID;				//	配置ID
    public uint m_dwBiaoCheLevel;	//	镖车等级
    public uint m_dwHeroLevel;		//	英雄等级
    public uint m_dwYaBiaoTime;		//	运镖用时
    public int m_nGoldCount;		//	黄金奖励数量
    public uint m_dwItemID;			//	道具ID
    public int m_nItemCount;		//	道具奖励数量
    public byte m_btCanRobTimes;	//	可被劫镖次数
    public float m_fJieBiaoBouns;	//	劫镖奖励分成
    public float m_fYaBiaoLost;		//	运镖损失分成
    /// <summary>
    /// Unlike the other ID fields in this record, which are uint, this one is a ushort (0 to
    /// 65535).
    /// </summary>
    public ushort m_wDropBagID;		//	掉落包AnyID
    public uint m_dwYuanBaoBouns;	//	元宝奖励数

	public BiaoCheCfg()
	{
	  m_dwID = 0;
	  m_dwBiaoCheLevel = 0;
	  m_dwHeroLevel = 0;
	  m_dwYaBiaoTime = 0;
	  m_nGoldCount = 0;
	  m_dwItemID = 0;
	  m_nItemCount = 0;
	  m_btCanRobTimes = 0;
	  // Both float fields get 0 via implicit integer-to-float conversion.
	  m_fJieBiaoBouns = 0;
	  m_fYaBiaoLost = 0;
	  m_wDropBagID = 0;
	  m_dwYuanBaoBouns = 0;
	}

	public override void Clear()
	{
	  m_dwID = 0;
	  m_dwBiaoCheLevel = 0;
	  m_dwHeroLevel = 0;
	  m_dwYaBiaoTime = 0;
	  m_nGoldCount = 0;
	  m_dwItemID = 0;
	  m_nItemCount = 0;
	  m_btCanRobTimes = 0;
	  m_fJieBiaoBouns = 0;
	  m_fYaBiaoLost = 0;
	  m_wDropBagID = 0;
	  m_dwYuanBaoBouns = 0;
	}

	public override OBBENOR.CData CreateData()
	{
	  return new BiaoCheCfg();
	}

	public override OBBENOR.CData Clone()
	{
	  COctetsStream   octets    = new COctetsStream();
	  OBBENOR.CData	  datacopy  = CreateData();

	  octets.Marshal((OBBENOR.CData)this);
	  octets.UnMarshal(datacopy);
	  return datacopy;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
	  COctetsStream oct = (COctetsStream)os; 
	  oct.Marshal(m_dwID);
	  oct.Marshal(m_dwBiaoCheLevel);
	  oct.Marshal(m_dwHeroLevel);
	  oct.Marshal(m_dwYaBiaoTime);
	  oct.Marshal(m_nGoldCount);
	  oct.Marshal(m_dwItemID);
	  oct.Marshal(m_nItemCount);
	  oct.Marshal(m_btCanRobTimes);
	  // The two floats are written together here, between the byte and the ushort; the read order
	  // in UnMarshal must match.
	  oct.Marshal(m_fJieBiaoBouns);
	  oct.Marshal(m_fYaBiaoLost);
	  oct.Marshal(m_wDropBagID);
	  oct.Marshal(m_dwYuanBaoBouns);
	  return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{  COctetsStream oct = (COctetsStream)os;
	  oct.UnMarshal(ref m_dwID);
	  oct.UnMarshal(ref m_dwBiaoCheLevel);
	  oct.UnMarshal(ref m_dwHeroLevel);
	  oct.UnMarshal(ref m_dwYaBiaoTime);
	  oct.UnMarshal(ref m_nGoldCount);
	  oct.UnMarshal(ref m_dwItemID);
	  oct.UnMarshal(ref m_nItemCount);
	  oct.UnMarshal(ref m_btCanRobTimes);
	  oct.UnMarshal(ref m_fJieBiaoBouns);
	  oct.UnMarshal(ref m_fYaBiaoLost);
	  oct.UnMarshal(ref m_wDropBagID);
	  oct.UnMarshal(ref m_dwYuanBaoBouns);
	  return os;
	}
}
/// <summary>
/// Event record with scalar fields, an EYaBiaoEvent type, two nested payload objects and a checked
/// flag.
/// </summary>
public class HuBiaoEvent : OBBENOR.CData

{
    public ulong m_qwID;			//  事件ID
    public int m_nEventIndex;		//  事件索引
    public EYaBiaoEvent m_eEventType;		// 	事件类型
    public int m_nEventID;			//  特殊事件ID
    public uint m_dwOccurTime;		//  发生时间
    public YaBiaoSold m_oEventSold;			//  事件——奖励
    public YaBiaoFight m_oEventSFight;		//  事件——战斗
    public bool m_bHasChecked;		//  是否已读取事件

	public HuBiaoEvent()
	{
	  m_qwID = 0;
	  m_nEventIndex = 0;
	  // EYBE_PICK is the default type in both the constructor and Clear, so a new event and a
	  // cleared event start the same.
	  m_eEventType = EYaBiaoEvent.EYBE_PICK;
	  m_nEventID = 0;
	  m_dwOccurTime = 0;
	  // Both payload objects are created for every event whatever its type. Marshal writes both,
	  // so each serialized event carries both payloads.
	  m_oEventSold = new YaBiaoSold();
	  m_oEventSFight = new YaBiaoFight();
	  m_bHasChecked = false;
	}

	public override void Clear()
	{
	  m_qwID = 0;
	  m_nEventIndex = 0;
	  m_eEventType = EYaBiaoEvent.EYBE_PICK;
	  m_nEventID = 0;
	  m_dwOccurTime = 0;
	  // Clear resets both nested payloads in place, which UnMarshal relies on when it refills
	  // them.
	  m_oEventSold.Clear();
	  m_oEventSFight.Clear();
	  m_bHasChecked = false;
	}

	public override OBBENOR.CData CreateData()
	{
	  return new HuBiaoEvent();
	}

	public override OBBENOR.CData Clone()
	{
	  COctetsStream   octets    = new COctetsStream();
	  OBBENOR.CData	  datacopy  = CreateData();

	  octets.Marshal((OBBENOR.CData)this);
	  octets.UnMarshal(datacopy);
	  return datacopy;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
	  COctetsStream oct = (COctetsStream)os; 
	  oct.Marshal(m_qwID);
	  oct.Marshal(m_nEventIndex);
	  // The enum goes through its own stream overload, and UnMarshal reads it back by ref at the
	  // same position.
	  oct.Marshal(m_eEventType);
	  oct.Marshal(m_nEventID);
	  oct.Marshal(m_dwOccurTime);
	  oct.Marshal(m_oEventSold);
	  oct.Marshal(m_oEventSFight);
	  oct.Marshal(m_bHasChecked);
	  return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{  COctetsStream oct = (COctetsStream)os;
	  oct.UnMarshal(ref m_qwID);
	  oct.UnMarshal(ref m_nEventIndex);
	  oct.UnMarshal(ref m_eEventType);
	  oct.UnMarshal(ref m_nEventID);
	  oct.UnMarshal(ref m_dwOccurTime);
	  // Both payloads are filled in place, in the same order Marshal wrote them, before the
	  // trailing bool.
	  oct.UnMarshal(m_oEventSold);
	  oct.UnMarshal(m_oEventSFight);
	  oct.UnMarshal(ref m_bHasChecked);
	  return os;
	}
};
