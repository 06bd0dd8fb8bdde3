/*
 * Holds one configuration record of twenty-one fields: an ID, three strings, and a mix of ushort
 * and uint settings for daily counts, hours, update time, reward items and counts, buff IDs and
 * levels, and a participation limit. Every field travels through Marshal and UnMarshal in
 * declaration order. Clone depends on that round trip. The constructor and Clear set the same
 * defaults: empty strings and zero numbers.
 */
using System.Runtime.InteropServices;

public class ZhengBaConf : OBBENOR.CData
{
	public uint m_dwZhengBaID; //征霸ID
	/// <summary>
	/// The three schedule values are stored as raw strings, and nothing in this class parses or
	/// validates them.
	/// </summary>
	public string m_strZhengBaBegin; //征霸开始
	public string m_strZhengBaEnd; //征霸结束
	public string m_strZhengBaReset; //征霸次数重置
	public ushort m_wZhengBaDayTimes; //每日次数
	/// <summary>
	/// The start and end hours are plain ushorts, and no range check is made here. A value of 0 is
	/// what an unfilled record holds after Clear.
	/// </summary>
	public ushort m_wBeginHour; //早上几点开始
	public ushort m_wEndHour; //晚上几点结束
	public uint m_dwZhengBaUpdateTime; //征霸刷新时间
	public uint m_dwBossDiedBonusItemID; //boss死亡奖励物品编号
	public ushort m_wBossDiedBonusItemCount; //boss死亡奖励物品数量
	public uint m_dwKillBossExtraBonus; //终结boss额外奖励
	public uint m_dwBossBaseHP; //boss基础生命值
	public uint m_dwAttackBossBonusItemID; //击杀boss个人奖励物品编号
	public ushort m_wAttackBossBonusItemCount; //击杀boss个人奖励物品数量
	public ushort m_wHeroBuffID; //卡牌BUFFID
	public ushort m_wHeroBuffLevel; //卡牌BUFF等级
	public ushort m_wBossBuffID; //BOSSBUFFID
	public ushort m_wBossBuffLevel; //BOSSBUFF等级
	public ushort m_wBonusAttackLimit; //参与限制
	public uint m_dwBossBonusItemID; //boss奖励物品编号
	public ushort m_wBossBonusItemCount; //boss奖励物品数量
	
	public ZhengBaConf()
	{
		m_dwZhengBaID = 0;
		// The strings start as string.Empty rather than null, so Marshal never receives a null
		// string for a fresh or cleared record.
		m_strZhengBaBegin = string.Empty;
		m_strZhengBaEnd = string.Empty;
		m_strZhengBaReset = string.Empty;
		m_wZhengBaDayTimes = 0;
		m_wBeginHour = 0;
		m_wEndHour = 0;
		m_dwZhengBaUpdateTime = 0;
		m_dwBossDiedBonusItemID = 0;
		m_wBossDiedBonusItemCount = 0;
		m_dwKillBossExtraBonus = 0;
		m_dwBossBaseHP = 0;
		m_dwAttackBossBonusItemID = 0;
		m_wAttackBossBonusItemCount = 0;
		m_wHeroBuffID = 0;
		m_wHeroBuffLevel = 0;
		m_wBossBuffID = 0;
		m_wBossBuffLevel = 0;
		m_wBonusAttackLimit = 0;
		m_dwBossBonusItemID = 0;
		m_wBossBonusItemCount = 0;
	}
	
	/// <summary>
	/// This must stay in step with the constructor. A field reset only in one place would leave a
	/// reused record differing from a new one.
	/// </summary>
	public override void Clear()
	{
		m_dwZhengBaID = 0;
		m_strZhengBaBegin = string.Empty;
		m_strZhengBaEnd = string.Empty;
		m_strZhengBaReset = string.Empty;
		m_wZhengBaDayTimes = 0;
		m_wBeginHour = 0;
		m_wEndHour = 0;
		m_dwZhengBaUpdateTime = 0;
		m_dwBossDiedBonusItemID = 0;
		m_wBossDiedBonusItemCount = 0;
		m_dwKillBossExtraBonus = 0;
		m_dwBossBaseHP = 0;
		m_dwAttackBossBonusItemID = 0;
		m_wAttackBossBonusItemCount = 0;
		m_wHeroBuffID = 0;
		m_wHeroBuffLevel = 0;
		m_wBossBuffID = 0;
		m_wBossBuffLevel = 0;
		m_wBonusAttackLimit = 0;
		m_dwBossBonusItemID = 0;
		m_wBossBonusItemCount = 0;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new ZhengBaConf();
	}
	
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	
	/// <summary>
	/// The write order must match UnMarshal exactly. ushort and uint fields alternate, so adding,
	/// removing or reordering one shifts every later value and corrupts the rest of the record,
	/// both for the peer and for Clone.
	/// </summary>
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.Marshal(m_dwZhengBaID);
		OctetStream.Marshal(m_strZhengBaBegin);
		OctetStream.Marshal(m_strZhengBaEnd);
		OctetStream.Marshal(m_strZhengBaReset);
		OctetStream.Marshal(m_wZhengBaDayTimes);
		OctetStream.Marshal(m_wBeginHour);
		OctetStream.Marshal(m_wEndHour);
		OctetStream.Marshal(m_dwZhengBaUpdateTime);
		OctetStream.Marshal(m_dwBossDiedBonusItemID);
		OctetStream.Marshal(m_wBossDiedBonusItemCount);
		OctetStream.Marshal(m_dwKillBossExtraBonus);
		OctetStream.Marshal(m_dwBossBaseHP);
		OctetStream.Marshal(m_dwAttackBossBonusItemID);
		OctetStream.Marshal(m_wAttackBossBonusItemCount);
		OctetStream.Marshal(m_wHeroBuffID);
		OctetStream.Marshal(m_wHeroBuffLevel);
		OctetStream.Marshal(m_wBossBuffID);
		OctetStream.Marshal(m_wBossBuffLevel);
		OctetStream.Marshal(m_wBonusAttackLimit);
		OctetStream.Marshal(m_dwBossBonusItemID);
		OctetStream.Marshal(m_wBossBonusItemCount);
		
		return os;
	}
	
	/// <summary>
	/// Strings are read by ref like the numbers, so the decoded text replaces the field's current
	/// string rather than being written into it.
	/// </summary>
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.UnMarshal(ref m_dwZhengBaID);
		OctetStream.UnMarshal(ref m_strZhengBaBegin);
		OctetStream.UnMarshal(ref m_strZhengBaEnd);
		OctetStream.UnMarshal(ref m_strZhengBaReset);
		OctetStream.UnMarshal(ref m_wZhengBaDayTimes);
		OctetStream.UnMarshal(ref m_wBeginHour);
		OctetStream.UnMarshal(ref m_wEndHour);
		OctetStream.UnMarshal(ref m_dwZhengBaUpdateTime);
		OctetStream.UnMarshal(ref m_dwBossDiedBonusItemID);
		OctetStream.UnMarshal(ref m_wBossDiedBonusItemCount);
		OctetStream.UnMarshal(ref m_dwKillBossExtraBonus);
		OctetStream.UnMarshal(ref m_dwBossBaseHP);
		OctetStream.UnMarshal(ref m_dwAttackBossBonusItemID);
		OctetStream.UnMarshal(ref m_wAttackBossBonusItemCount);
		OctetStream.UnMarshal(ref m_wHeroBuffID);
		OctetStream.UnMarshal(ref m_wHeroBuffLevel);
		OctetStream.UnMarshal(ref m_wBossBuffID);
		OctetStream.UnMarshal(ref m_wBossBuffLevel);
		OctetStream.UnMarshal(ref m_wBonusAttackLimit);
		OctetStream.UnMarshal(ref m_dwBossBonusItemID);
		OctetStream.UnMarshal(ref m_wBossBonusItemCount);
	
		return os;
	}
}
