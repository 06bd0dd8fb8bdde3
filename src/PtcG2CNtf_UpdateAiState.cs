/*
 * Receives the auto-battle state table, keyed by map type, and installs it in the account's main
 * data.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OBBENOR;
using core;
using GameCore;

//AI开关信息
public class PtcG2CNtf_UpdateAiState : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 452;

	//自动战斗状态
	public SortedDictionary<EMapType, byte> m_oMapAiState = new SortedDictionary<EMapType, byte>();

	public PtcG2CNtf_UpdateAiState() : base( PROTOCOL_TYPE ) {
	}

	public override void Clear()
	{
		m_oMapAiState.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateAiState();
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
	
		aOs.Marshal( m_oMapAiState );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
		
		// UnMarshal fills the dictionary object already held in this field, and the
		// SortedDictionary keeps its entries ordered by EMapType.
		aOs.UnMarshal( m_oMapAiState );

		return os;
	}

	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		CCore pCore = (CCore)pNetworkCallBack;
		// The account takes this message's dictionary object itself rather than a copy, so calling
		// Clear on this message afterwards also empties the account's table.
		pCore.Account.AccountInfo.m_oAccountMainData.m_oMapAiState = m_oMapAiState;
	}
}
//@PROTOCOL_END
