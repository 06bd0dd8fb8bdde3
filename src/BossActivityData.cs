using System.Collections.Generic;
using OBBENOR;
using GameCore;

/// <summary>
/// Boss attack record; the name string is written first, ahead of the five uint fields.
/// </summary>
public class AttackBoss : CData
{
	public string m_strName;
	public uint m_dwHeroID;
	public uint m_dwDamageValue;
	public uint m_dwCurBoss;
	public uint m_dwBossCurHP;
	public uint m_dwIndex;
	public AttackBoss()
	{
		m_strName = string.Empty;
		m_dwHeroID = (uint)0;
		m_dwDamageValue = (uint)0;
		m_dwCurBoss = (uint)0;
		m_dwBossCurHP = (uint)0;
		m_dwIndex = (uint)0;
	}

	public override void Clear()
	{
		m_strName = string.Empty;
		m_dwHeroID = (uint)0;
		m_dwDamageValue = (uint)0;
		m_dwCurBoss = (uint)0;
		m_dwBossCurHP = (uint)0;
		m_dwIndex = (uint)0;
	}

	public override CData CreateData()
	{
		return new AttackBoss();
	}

	/// <summary>
	/// Clone round-trips through a stream, so the copy's string and fields come only from what
	/// Marshal writes.
	/// </summary>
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

		o.Marshal(this.m_strName); // 用string类型
		os.Marshal(this.m_dwHeroID); // 用  unsigned 类型
		os.Marshal(this.m_dwDamageValue); // 用  unsigned 类型
		os.Marshal(this.m_dwCurBoss); // 用  unsigned 类型
		os.Marshal(this.m_dwBossCurHP); // 用  unsigned 类型
		os.Marshal(this.m_dwIndex); // 用  unsigned 类型
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.UnMarshal(ref this.m_strName); // 用string类型
		os.UnMarshal(ref this.m_dwHeroID); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwDamageValue); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwCurBoss); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwBossCurHP); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwIndex); // 用 unsigned 类型
		return os;
	}

}


// 显示Boss信息
public class BossSummaryInfo : CData
{
	// 帐号ID
	public ulong m_qwAccountID;
	// 头像ID
	public uint m_dwBossIconID;
	public ushort m_wBossLevel;
	public string m_strBossName;
	/// <summary>
	/// A single byte, so the VIP level can only hold 0 to 255.
	/// </summary>
	public byte m_btVipLevel;
	// 胜利次数
	public ushort m_wWinCount;
	// 战力
	public uint m_dwFightingGrade;
	public uint m_dwRank;
	public List<HeroRankInfo> m_oHeroInfo = new List<HeroRankInfo>();
	public BossSummaryInfo()
	{
		m_qwAccountID = (ulong)0;
		m_dwBossIconID = (uint)0;
		m_wBossLevel = (ushort)0;
		m_strBossName = string.Empty;
		m_btVipLevel = (byte)0;
		m_wWinCount = (ushort)0;
		m_dwFightingGrade = (uint)0;
		m_dwRank = (uint)0;
	}

	public override void Clear()
	{
		m_qwAccountID = (ulong)0;
		m_dwBossIconID = (uint)0;
		m_wBossLevel = (ushort)0;
		m_strBossName = string.Empty;
		m_btVipLevel = (byte)0;
		m_wWinCount = (ushort)0;
		m_dwFightingGrade = (uint)0;
		m_dwRank = (uint)0;
		m_oHeroInfo.Clear();
	}

	public override CData CreateData()
	{
		return new BossSummaryInfo();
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

		os.Marshal(this.m_qwAccountID); // 用  unsigned long long 类型
		os.Marshal(this.m_dwBossIconID); // 用  unsigned 类型
		os.Marshal(this.m_wBossLevel); // 用  unsigned short 类型

		o.Marshal(this.m_strBossName); // 用string类型
		os.Marshal(this.m_btVipLevel); // 用  unsigned char 类型
		os.Marshal(this.m_wWinCount); // 用  unsigned short 类型
		os.Marshal(this.m_dwFightingGrade); // 用  unsigned 类型
		os.Marshal(this.m_dwRank); // 用  unsigned 类型

		o.Marshal(this.m_oHeroInfo); // 用 HeroRankInfo 类型
		return os;
	}

	/// <summary>
	/// The order must match Marshal exactly; the string is read through the interface here while
	/// Marshal writes it through the concrete stream.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.UnMarshal(ref this.m_qwAccountID); // 用 unsigned long long 类型
		os.UnMarshal(ref this.m_dwBossIconID); // 用 unsigned 类型
		os.UnMarshal(ref this.m_wBossLevel); // 用 unsigned short 类型

		os.UnMarshal(ref this.m_strBossName); // 用string类型
		os.UnMarshal(ref this.m_btVipLevel); // 用 unsigned char 类型
		os.UnMarshal(ref this.m_wWinCount); // 用 unsigned short 类型
		os.UnMarshal(ref this.m_dwFightingGrade); // 用 unsigned 类型
		os.UnMarshal(ref this.m_dwRank); // 用 unsigned 类型

		o.UnMarshal(this.m_oHeroInfo); // 用 HeroRankInfo 类型
		return os;
	}

}
