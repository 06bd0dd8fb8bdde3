/*
 * Sends one changed hero team, tagged with its map type, to the account, which stores it through
 * UpdateHeroTeamInfo.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;

//更新HeroTeam通知
public class PtcG2CNtf_UpdateHeroTeam : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 120;

	//地图类型
	public EMapType m_eMapType = EMapType.EMT_HOME;
	//HeroTeamInfo
	public HeroTeamInfo m_oChangedHeroTeamInfo = new HeroTeamInfo();

	public PtcG2CNtf_UpdateHeroTeam() : base( PROTOCOL_TYPE ) {
	}

	public override void Clear()
	{
		// Resetting puts the map type back to EMT_HOME, the same default the field starts with.
		m_eMapType = EMapType.EMT_HOME;
	m_oChangedHeroTeamInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateHeroTeam();
	}

	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData tmpData = this.CreateData();
		tmpStream.Marshal( (CData)this );
		tmpStream.UnMarshal( tmpData );
		return tmpData;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
	
		// The map type is written before the team info and read back in the same order. On read,
		// the enum is passed by ref, while the team object is filled in place.
		aOs.Marshal( m_eMapType );
		aOs.Marshal( m_oChangedHeroTeamInfo );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
		
		aOs.UnMarshal( ref m_eMapType );
		aOs.UnMarshal( m_oChangedHeroTeamInfo );

		return os;
	}

	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		//UpdateHeroTeam
		CCore oCore = (CCore)pNetworkCallBack;
        oCore.Account.UpdateHeroTeamInfo(m_eMapType, m_oChangedHeroTeamInfo);
	}
}
//@PROTOCOL_END
