/*
 * Holds one RankInfo row: an account ID, head image ID, name, level, current and last rank,
 * fighting grade, arena win count, a HeroRankInfo list, hero count, two damage values, tower stars
 * and a VIP level. All fourteen fields move through a COctetsStream in declaration order, and
 * Clone copies by a round trip.
 */
using System.Collections.Generic;
using OBBENOR;

public class RankInfo : CData
{
	public ulong m_qwAccountID;
	public uint m_dwHeadImageID;
	public string m_strName;
	public ushort m_wLevel;
	public uint m_dwRank;
	public uint m_dwLastRank;
	public uint m_dwFightingGrade;
	public uint m_dwArenaWinCount;
	public List<HeroRankInfo> m_oLastFightHeros;
	/// <summary>
	/// This count is serialized separately from m_oLastFightHeros; nothing here keeps it equal to
	/// the list's size.
	/// </summary>
	public uint m_dwHeroCount;
	public uint m_dwMaxDamageValue;
	public uint m_dwAllDamageValue;
	public uint m_dwTowersStars;
	public byte m_btVipLevel;

	public RankInfo ()
	{
		m_qwAccountID = 0 ;
		m_dwHeadImageID = 0 ;
		// The name starts as an empty string, not null, and Clear restores that same value.
		m_strName = string.Empty ;
		m_wLevel = (ushort)0 ;
		m_dwRank = 0 ;
		m_dwLastRank = 0 ;
		m_dwFightingGrade = 0 ;
		m_dwArenaWinCount = 0 ;
		m_oLastFightHeros = new List<HeroRankInfo>() ;
		m_dwHeroCount = 0 ;
		m_dwMaxDamageValue = 0 ;
		m_dwAllDamageValue = 0 ;
		m_dwTowersStars = 0 ;
		m_btVipLevel = (byte)0 ;
	}

	public override void Clear ()
	{
		m_qwAccountID = 0 ;
		m_dwHeadImageID = 0 ;
		m_strName = string.Empty ;
		m_wLevel = (ushort)0 ;
		m_dwRank = 0 ;
		m_dwLastRank = 0 ;
		m_dwFightingGrade = 0 ;
		m_dwArenaWinCount = 0 ;
		// The hero list is emptied in place rather than replaced, because UnMarshal fills this
		// same instance.
		m_oLastFightHeros . Clear ( );
		m_dwHeroCount = 0 ;
		m_dwMaxDamageValue = 0 ;
		m_dwAllDamageValue = 0 ;
		m_dwTowersStars = 0 ;
		m_btVipLevel = (byte)0 ;
	}

	public override CData CreateData ()
	{
		return new RankInfo () ;
	}

	public override CData Clone ()
	{
		// The copy holds exactly the fourteen serialized fields: this object is written into a new
		// stream and read back into a fresh instance.
		COctetsStream temp = new COctetsStream ( ) ;
		CData clone = CreateData ( );
		temp.Marshal ( this ) ;
		temp.UnMarshal ( clone );
		return clone ;
	}

	public override IOctetsStream Marshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		// The stream carries no field tags, so this sequence defines the format and must match
		// UnMarshal entry for entry.
		temp.Marshal ( m_qwAccountID );
		temp.Marshal ( m_dwHeadImageID );
		temp.Marshal ( m_strName );
		temp.Marshal ( m_wLevel );
		temp.Marshal ( m_dwRank );
		temp.Marshal ( m_dwLastRank );
		temp.Marshal ( m_dwFightingGrade );
		temp.Marshal ( m_dwArenaWinCount );
		temp.Marshal ( m_oLastFightHeros );
		temp.Marshal ( m_dwHeroCount );
		temp.Marshal ( m_dwMaxDamageValue );
		temp.Marshal ( m_dwAllDamageValue );
		temp.Marshal ( m_dwTowersStars );
		temp.Marshal ( m_btVipLevel );
		return os ;
	}

	public override IOctetsStream UnMarshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		// The string and all scalars are read through ref, and the hero list is filled in place at
		// the same position it was written.
		temp.UnMarshal ( ref m_qwAccountID );
		temp.UnMarshal ( ref m_dwHeadImageID );
		temp.UnMarshal ( ref m_strName );
		temp.UnMarshal ( ref m_wLevel );
		temp.UnMarshal ( ref m_dwRank );
		temp.UnMarshal ( ref m_dwLastRank );
		temp.UnMarshal ( ref m_dwFightingGrade );
		temp.UnMarshal ( ref m_dwArenaWinCount );
		temp.UnMarshal ( m_oLastFightHeros );
		temp.UnMarshal ( ref m_dwHeroCount );
		temp.UnMarshal ( ref m_dwMaxDamageValue );
		temp.UnMarshal ( ref m_dwAllDamageValue );
		temp.UnMarshal ( ref m_dwTowersStars );
		temp.UnMarshal ( ref m_btVipLevel );
		return os ;
	}
}
