/*
 * Passes a server-sent EnChouInfo to the core's EnChou processor, which updates its state and then
 * runs its debug routine. The message is dropped when the core returns no such processor.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;

//更新恩仇信息通知
public class PtcG2CNtf_UpdateEnChouInfo : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 395;

	//恩仇信息
	public EnChouInfo m_oEnChouInfo = new EnChouInfo();

	public PtcG2CNtf_UpdateEnChouInfo() : base( PROTOCOL_TYPE ) {
	}

	public override void Clear()
	{
	m_oEnChouInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateEnChouInfo();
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
	
		aOs.Marshal( m_oEnChouInfo );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
		
		// UnMarshal fills the EnChouInfo object created with this message rather than replacing
		// it, and Clone relies on that same path.
		aOs.UnMarshal( m_oEnChouInfo );

		return os;
	}

	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		CCore oCore = pNetworkCallBack as CCore;
		EnChouProcessor oEnChouProcessor = oCore.GetEnChou();
		if (oEnChouProcessor == null) 
		{
			return;
		}
		//更新恩仇信息
		oEnChouProcessor.UpdateEnChouInfo(m_oEnChouInfo);

		oEnChouProcessor.debug();
	}
}
//@PROTOCOL_END
