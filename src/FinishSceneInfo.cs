/*
 * Holds the FinishSceneInfo result: a grade, an EMapType, a win flag, an AI state byte and four
 * uint-to-float maps for own and enemy HP and SP. All eight fields move through a COctetsStream in
 * one fixed order, and Clone copies by a round trip.
 */
using System.Collections.Generic;
using OBBENOR;

public class FinishSceneInfo : CData//: 结束场景的信息，给服务器用的在客户端结束场景的地方创建，并赋值再return 传给服务器的
{
	public uint m_dwGrade;
	public EMapType m_eMapType;
	public SortedDictionary<uint, float> m_oHpInfo;
	public bool m_bIsWin;
	public byte m_btAiState;
	public SortedDictionary<uint, float> m_oSpInfo;
	public SortedDictionary<uint, float> m_oEnemyHpInfo;
	public SortedDictionary<uint, float> m_oEnemySpInfo;

	public FinishSceneInfo ()
	{
		m_dwGrade = 0 ;
		// EMT_HOME is the default map type, used by both the constructor and Clear.
		m_eMapType = EMapType.EMT_HOME ;
		m_oHpInfo = new SortedDictionary<uint, float> ( ) ;
		m_bIsWin = false ;
		m_btAiState = 0 ;
		m_oSpInfo = new SortedDictionary<uint, float> ( ) ;
		m_oEnemyHpInfo = new SortedDictionary<uint, float> ( ) ;
		m_oEnemySpInfo = new SortedDictionary<uint, float> ( ) ;
	}

	public override void Clear ()
	{
		m_dwGrade = 0 ;
		m_eMapType = EMapType.EMT_HOME ;
		m_oHpInfo . Clear ( );
		m_bIsWin = false ;
		m_btAiState = 0 ;
		m_oSpInfo . Clear ( );
		m_oEnemyHpInfo . Clear ( );
		m_oEnemySpInfo . Clear ( );
	}

	public override CData CreateData ()
	{
		return new FinishSceneInfo ( ) ;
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
		
		// The win flag and AI state byte sit between the HP map and the SP map, so changing this
		// order means changing UnMarshal the same way.
		temp.Marshal ( m_dwGrade );
		temp.Marshal ( m_eMapType );
		temp.Marshal ( m_oHpInfo );
		temp.Marshal ( m_bIsWin );
		temp.Marshal ( m_btAiState );
		temp.Marshal ( m_oSpInfo );
		temp.Marshal ( m_oEnemyHpInfo );
		temp.Marshal ( m_oEnemySpInfo );
		return os ;
	}

	public override IOctetsStream UnMarshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		// Scalars are read through ref; the four maps are filled in place and must already be
		// allocated.
		temp.UnMarshal ( ref m_dwGrade );
		temp.UnMarshal ( ref m_eMapType );
		temp.UnMarshal ( m_oHpInfo );
		temp.UnMarshal ( ref m_bIsWin );
		temp.UnMarshal ( ref m_btAiState );
		temp.UnMarshal ( m_oSpInfo );
		temp.UnMarshal ( m_oEnemyHpInfo );
		temp.UnMarshal ( m_oEnemySpInfo );
		return os ;
	}
}
