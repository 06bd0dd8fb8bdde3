/*
 * Carries the EnterSceneInfo data: a hero-ID list, a rank, an enemy account ID with a list of
 * enemy HeroInfo, a faction ID, a TaoHua index, a nested AccountUniformRandData and a bool flag.
 * All of it travels through a COctetsStream in declaration order, and Clone copies by a round
 * trip.
 */
using System.Collections.Generic;
using OBBENOR;

public class EnterSceneInfo : CData
{
	public List<uint> m_oVecHeroID;
	public uint m_dwRank;
	public ulong m_qwEnemyAccountID;
	public List<HeroInfo> m_oEnemyHeros;
	public uint m_dwFactionID;
	public int m_nTaoHuaIndex;
	public AccountUniformRandData m_oAccountUniformRandData;
	public bool m_bIsGameServerClose;

	public EnterSceneInfo ()
	{
		m_oVecHeroID = new List<uint> ( ) ;
		m_dwRank = 0 ;
		m_qwEnemyAccountID = 0 ;
		m_oEnemyHeros = new List<HeroInfo> ( ) ;
		m_dwFactionID = 0 ;
		m_nTaoHuaIndex = 0 ;
		// The nested object is created here so that Clear and UnMarshal always have an instance to
		// work on.
		m_oAccountUniformRandData = new AccountUniformRandData ( );
		m_bIsGameServerClose = false ;
	}

	public override void Clear ()
	{
		m_oVecHeroID . Clear ( );
		m_dwRank = 0 ;
		m_qwEnemyAccountID = 0 ;
		m_oEnemyHeros . Clear ( );
		m_dwFactionID = 0 ;
		m_nTaoHuaIndex = 0 ;
		// Clear delegates to the nested object's own Clear and does not replace it.
		m_oAccountUniformRandData . Clear ( );
		m_bIsGameServerClose = false ;
	}

	public override CData CreateData ()
	{
		return new EnterSceneInfo ( ) ;
	}

	public override CData Clone ()
	{
		COctetsStream temp = new COctetsStream ( );
		CData clone = CreateData ( );
		temp.Marshal ( this );
		temp.UnMarshal ( clone );
		return clone ;
	}

	public override IOctetsStream Marshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		temp . Marshal ( m_oVecHeroID );
		temp.Marshal ( m_dwRank );
		temp.Marshal ( m_qwEnemyAccountID );
		temp . Marshal ( m_oEnemyHeros );
		temp.Marshal ( m_dwFactionID );
		temp.Marshal ( m_nTaoHuaIndex );
		// The nested CData is passed to the stream as one value between the TaoHua index and the
		// bool flag.
		temp.Marshal ( m_oAccountUniformRandData );
		temp.Marshal ( m_bIsGameServerClose );
		return os ;
	}

	public override IOctetsStream UnMarshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		// The read order must match Marshal: list, rank, enemy ID, enemy heroes, faction, index,
		// nested data, flag.
		temp . UnMarshal ( m_oVecHeroID );
		temp.UnMarshal ( ref m_dwRank );
		temp.UnMarshal ( ref m_qwEnemyAccountID );
		temp . UnMarshal ( m_oEnemyHeros );
		temp.UnMarshal ( ref m_dwFactionID );
		temp.UnMarshal ( ref m_nTaoHuaIndex );
		temp.UnMarshal ( m_oAccountUniformRandData );
		temp.UnMarshal ( ref m_bIsGameServerClose );
		return os ;
	}
}
